/*
 * Builds each scene's objects when SceneManager raises sceneLoaded, then drives them by messages
 * in place of an engine loop. Build switches on the scene name and creates objects through At,
 * with their components and position. It then fills the game scripts' fields with named clips and
 * with references to other objects it built. Frame sends Start once to each object it has not seen
 * and Update to every live one, then clears Input.pressed, so a press added before a Frame reaches
 * that frame only. Build must be hooked to sceneLoaded before the first load.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part: builds each scene's objects, with the fields its scene file would set, and runs frames.
public static class Host
{
    /// <summary>
    /// Objects that have had Start. Nothing removes them, so an object is started at most once,
    /// even across scene loads.
    /// </summary>
    static readonly HashSet<GameObject> started = [];

    public static void Build(Scene scene)
    {
        Console.WriteLine($"Scene {scene.buildIndex} loaded: {scene.name}");
        // A scene with no case here, such as Fase2, is only announced and gets no objects; tests
        // build what they need themselves.
        switch (scene.name)
        {
            case "Menu":
                var menus = At("Menu", 0, 0, typeof(AudioSource)).AddComponent<Menus>();
                menus.som = Clip("click");
                menus.soundObject = At("SoundManager", 0, 0, typeof(AudioSource));
                break;
            case "Options":
                var options = At("Options", 0, 0, typeof(AudioSource)).AddComponent<Opções>();
                options.som = Clip("click");
                // The field volume is not public, so it is set by reflection; if it were renamed,
                // GetField would give null and this line would throw.
                typeof(Opções).GetField("volume", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(options, At("Slider", 0, 0).AddComponent<Slider>());
                break;
            case "Fase1":
                At("Chao", 0, -2).tag = "chao";
                var player = At("Player", 0, -1, typeof(Rigidbody2D), typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D));
                player.tag = "Player";
                var movemento = player.AddComponent<Movemento>();
                movemento.speed = 5;
                movemento.jump = 7;
                movemento.puloClip = Clip("pulo");
                var prompt = At("aperte", 3, 0);
                // The prompt starts hidden; the lever holds it in aperte and turns it on and off.
                prompt.SetActive(false);
                At("Alavanca", 3, -1, typeof(Animator)).AddComponent<Alavanca>().aperte = prompt;
                var porta = At("PortaFechada", 6, -1, typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D)).AddComponent<Porta>();
                porta.fechada = true;
                porta.abrir = Clip("abrir");
                var portaLateral = At("portaLateral", -4, -1, typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D)).AddComponent<PortaLateral>();
                portaLateral.abrir = Clip("abrir");
                portaLateral.trocar = Clip("trocar");
                At("SoundManager", 0, 0, typeof(AudioSource));
                break;
        }
    }

    // One frame: Start once on each new object, then Update on every live one; the presses end.
    public static void Frame()
    {
        // Snapshots, because Start may create or destroy objects. Objects made during this loop
        // get no Start until the next frame, yet they are in the fresh snapshot below, so they get
        // one Update first.
        foreach (var g in GameObject.all.ToArray())
            if (started.Add(g)) g.SendMessage("Start");
        foreach (var g in GameObject.all.ToArray())
            if (g) g.SendMessage("Update");
        // Axes are not cleared: they hold until the caller changes them.
        Input.pressed.Clear();
    }

    /// <summary>
    /// The new object gets a Transform first and then the given components, and is placed at (x, y)
    /// with z 0.
    /// </summary>
    static GameObject At(string name, float x, float y, params Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// A clip is only a name: playing it prints that name.
    /// </summary>
    static AudioClip Clip(string name) => new() { name = name };
}
