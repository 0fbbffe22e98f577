using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a test as the host starts the game: a clean engine, an empty save folder, a fixed seed,
/// and the scene built by the example's scene code.
/// </summary>
public static class Fresh
{
    public static void Start(string scene)
    {
        PlayerLoop.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Random.InitState(7);
        Application.systemLanguage = SystemLanguage.English;
        Social.authenticateFails = false;
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Execute(line);
    }
}
