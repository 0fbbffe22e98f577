using System;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the engine: builds the game's scenes, loads Intro and runs the loop on the
/// player's commands, one a line, until the input ends or quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Intro");
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line))
        {
        }
    }
}
