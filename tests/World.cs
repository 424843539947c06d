using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in's world is static: each test empties it, then loads its scene as the game does, with
// the example's scene builder, and reads the sounds that the scripts play.
public abstract class World
{
    static World() => SceneManager.sceneLoaded += Host.Build;

    protected readonly StringWriter sounds = new();

    protected World() => Console.SetOut(sounds);

    protected static string Active => SceneManager.GetActiveScene().name;

    protected static void Load(string scene)
    {
        foreach (var g in GameObject.all.ToArray()) UnityEngine.Object.Destroy(g);
        Input.axes.Clear();
        SceneManager.LoadScene(scene);
        Host.Frame();
    }
}
