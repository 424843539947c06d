using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test empties the stand-in's static world, loads its scene with the example's builder and reads the sounds.
public abstract class World
{
    /// <summary>
    /// Static, so Host.Build is added once, not once per test.
    /// </summary>
    static World() => SceneManager.sceneLoaded += Host.Build;

    protected readonly StringWriter sounds = new();

    protected World() => Console.SetOut(sounds);

    protected static string Active => SceneManager.GetActiveScene().name;

    protected static void Load(string scene)
    {
        // Kept objects are destroyed too, so no music carries from one test into the next.
        foreach (var g in GameObject.all.ToArray()) UnityEngine.Object.Destroy(g);
        Input.axes.Clear();
        SceneManager.LoadScene(scene);
        Host.Frame();
    }
}
