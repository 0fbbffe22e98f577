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
        while ((line = Console.ReadLine()) != null && Host.Execute(line))
        {
        }
    }
}
