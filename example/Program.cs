using System;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the engine: builds the game's scenes, loads Intro and runs the loop on the
/// player's commands, one a line, until the input ends or quit.
/// </summary>
public static class Program
{
    /// <summary>
    /// Optional arguments: the screen's width and height in pixels.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length == 2)
        {
            UnityEngine.Screen.width = int.Parse(args[0]);
            UnityEngine.Screen.height = int.Parse(args[1]);
        }
        Scenes.Register();
        SceneManager.LoadScene("Intro");
        string line;
        bool running = true;
        while (running && (line = Console.ReadLine()) != null)
        {
            // A tap or a send that finds no active object or enabled button is refused.
            try
            {
                running = Host.Execute(line);
            }
            catch (ArgumentException e) when (e.TargetSite.DeclaringType == typeof(Host))
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
