/*
 * Checks the level scripts: the lever, the button, the exit door and its scene changes, the side
 * doors, and the falling and moving platforms. Each test loads a scene through World, which first
 * empties the static world. It then either uses what Host built for Fase1 or makes its own objects
 * and runs one Host.Frame, so their Start has run. Contacts are sent by hand as messages carrying
 * a Collision2D or the player's collider, and sounds are read from the console text in sounds.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.GameObject;

public class LevelTests : World
{
    // The Player touching the object from the height y; the object stands at 0.
    static void Touch(Component target, float y)
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, y);
        target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player));
    }

    // An open door, with music kept from the levels before; the Player enters it.
    static GameObject EnterOpenDoor()
    {
        // Kept by DontDestroyOnLoad, so a scene load alone does not remove it; a false result
        // means a script destroyed it.
        var music = new GameObject("SoundManager");
        UnityEngine.Object.DontDestroyOnLoad(music);
        var door = new GameObject("PortaFechada");
        door.AddComponent<Porta>().aberta = true;
        // Runs Porta's Start before the player enters.
        Host.Frame();
        door.SendMessage("OnTriggerEnter2D", new GameObject("Player") { tag = "Player" }.AddComponent<BoxCollider2D>());
        return music;
    }

    static PlataformaCair FallingPlatform(bool gravity)
    {
        // Starts Static, so a fall shows as the change to Dynamic.
        var platform = new GameObject("PlataformaCai", typeof(Rigidbody2D), typeof(SpriteRenderer));
        platform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        var script = platform.AddComponent<PlataformaCair>();
        script.gravity = gravity;
        script.desligado = new Sprite();
        Host.Frame();
        return script;
    }

    static PlatformeMove MovingPlatform(bool horizontal, bool startPlus)
    {
        var script = new GameObject("Plataforma").AddComponent<PlatformeMove>();
        script.horizontal = horizontal;
        script.startPlus = startPlus;
        script.veloPlat = 1;
        // The limits sit at 1.5 and -1.5 on both axes. With veloPlat 1 and Time.deltaTime 1 the
        // platform steps exactly 1 per frame, so it passes a limit at 2 or -2 and then turns.
        // Time.deltaTime is static and Load does not reset it, so it stays 1 for later tests that
        // leave it alone.
        script.limiteA = new GameObject("limiteA").transform;
        script.limiteA.position = new Vector3(1.5f, 1.5f);
        script.limiteB = new GameObject("limiteB").transform;
        script.limiteB.position = new Vector3(-1.5f, -1.5f);
        Time.deltaTime = 1;
        Host.Frame();
        return script;
    }

    [Fact]
    public void LeverShowsItsPromptUntilPulledAndOpensTheExitDoor()
    {
        Load("Fase1");
        var lever = Find("Alavanca");
        var prompt = lever.GetComponent<Alavanca>().aperte;
        var player = Find("Player").GetComponent<BoxCollider2D>();
        lever.SendMessage("OnTriggerStay2D", player);
        Assert.True(prompt.activeSelf);
        lever.SendMessage("OnTriggerExit2D", player);
        Assert.False(prompt.activeSelf);
        var porta = Find("PortaFechada").GetComponent<Porta>();
        Input.pressed.Add("E");
        Host.Frame();
        Assert.False(porta.abrindo); // away from the lever
        lever.SendMessage("OnTriggerStay2D", player);
        Input.pressed.Add("E");
        // One pull sets apertou, hides the prompt and starts the exit door, while the side door
        // stays shut because lateral was left unset.
        Host.Frame();
        Assert.True(lever.GetComponent<Animator>().GetBool("apertou"));
        Assert.False(prompt.activeSelf);
        Assert.True(porta.abrindo);
        Assert.False(Find("portaLateral").GetComponent<PortaLateral>().abriu);
        lever.SendMessage("OnTriggerStay2D", player);
        Assert.False(prompt.activeSelf);
    }

    [Fact]
    public void LateralLeverOpensTheSideDoor()
    {
        Load("Fase1");
        var lever = Find("Alavanca");
        // With lateral set, the same pull opens portaLateral instead of PortaFechada.
        lever.GetComponent<Alavanca>().lateral = true;
        lever.SendMessage("OnTriggerStay2D", Find("Player").GetComponent<BoxCollider2D>());
        Input.pressed.Add("E");
        Host.Frame();
        Assert.True(Find("portaLateral").GetComponent<PortaLateral>().abriu);
        Assert.False(Find("PortaFechada").GetComponent<Porta>().abrindo);
    }

    [Fact]
    public void ButtonOpensTheDoorUnderACaixaOnly()
    {
        Load("Fase1");
        // Fase1 has no button, so one is made here; the frame runs Butao's Start.
        var button = new GameObject("Botao", typeof(Animator), typeof(BoxCollider2D));
        button.AddComponent<Butao>().cButton = button.GetComponent<BoxCollider2D>();
        Host.Frame();
        var porta = Find("PortaFechada").GetComponent<Porta>();
        // A touch by the Player does not press it. An object tagged caixa does, which sets
        // ativado, removes the button's collider and starts the door.
        button.SendMessage("OnCollisionEnter2D", new Collision2D(Find("Player")));
        Assert.False(porta.abrindo);
        button.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Caixa") { tag = "caixa" }));
        Assert.True(button.GetComponent<Animator>().GetBool("ativado"));
        // The stub removes a destroyed component at once, so GetComponent already gives null here.
        Assert.Null(button.GetComponent<BoxCollider2D>());
        Assert.True(porta.abrindo);
    }

    [Fact]
    public void ExitDoorOpensOnceAndLeadsToTheNextLevelWithTheMusic()
    {
        Load("Fase1");
        var door = Find("PortaFechada");
        var player = Find("Player").GetComponent<BoxCollider2D>();
        var music = Find("SoundManager");
        door.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal("Fase1", Active); // closed
        door.GetComponent<Porta>().abrindo = true;
        // Two frames with abrindo set. Splitting the console text on the sound line gives 2 parts
        // only if abrir played once, not once per frame.
        Host.Frame();
        Host.Frame();
        Assert.Equal(2, sounds.ToString().Split("PortaFechada plays abrir").Length); // once
        Assert.True(door.GetComponent<Animator>().GetBool("abrindo"));
        // The same entry now loads Fase2, and the SoundManager that Host built for Fase1 is still
        // alive.
        door.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal("Fase2", Active);
        Assert.True(music);
    }

    [Fact]
    public void LastLevelDropsTheMusicAndFinalLeadsToMenu()
    {
        // Host builds nothing for Fase9 or Final, so EnterOpenDoor makes the door and the kept
        // music each time. Both times the music ends destroyed, while the scene goes from Fase9 to
        // Final and then to Menu.
        Load("Fase9");
        Assert.False(EnterOpenDoor());
        Assert.Equal("Final", Active);
        Assert.False(EnterOpenDoor());
        Assert.Equal("Menu", Active);
    }

    [Fact]
    public void SideDoorTurnsTriggerWithGravityElseLosesItsCollider()
    {
        // Without gravity, opening the side door removes its collider; with gravity, the collider
        // stays as a trigger.
        Load("Fase1");
        var side = Find("portaLateral");
        side.GetComponent<PortaLateral>().abriu = true;
        Host.Frame();
        Assert.True(side.GetComponent<Animator>().GetBool("abrindo"));
        Assert.Null(side.GetComponent<BoxCollider2D>());
        // Reloading replaces every object, so the side door is looked up again.
        Load("Fase1");
        side = Find("portaLateral");
        side.GetComponent<PortaLateral>().gravity = true;
        side.GetComponent<PortaLateral>().abriu = true;
        Host.Frame();
        Assert.True(side.GetComponent<BoxCollider2D>().isTrigger);
    }

    [Fact]
    public void LeavingTheSideDoorOnTheRightFlipsThePlayer()
    {
        Load("Fase1");
        var side = Find("portaLateral");
        var player = Find("Player");
        var body = player.GetComponent<Rigidbody2D>();
        var collider = player.GetComponent<BoxCollider2D>();
        // The side door stands at x -4. Leaving at -5 is its left side and changes nothing;
        // leaving at -3 is its right side and turns the player's gravity.
        player.transform.position = new Vector3(-5, -1);
        side.SendMessage("OnTriggerExit2D", collider);
        Assert.Equal(1, body.gravityScale); // on the left
        player.transform.position = new Vector3(-3, -1);
        side.SendMessage("OnTriggerExit2D", collider);
        Assert.Contains("portaLateral plays trocar", sounds.ToString());
        Assert.Equal(-1, body.gravityScale);
        Assert.Equal(180, player.transform.rotation.z);
        Assert.True(player.GetComponent<Movemento>().gravity);
        side.SendMessage("OnTriggerExit2D", collider);
        Assert.Equal(-1, body.gravityScale); // a second time
    }

    [Fact]
    public void SecondSideDoorOpensAndLosesItsCollider()
    {
        // Fase2 gets no objects from Host, so the second side door is made here, already opened
        // before its first frame.
        Load("Fase2");
        var door = new GameObject("portaLateral2", typeof(Animator), typeof(BoxCollider2D));
        door.AddComponent<PortaLateral2>().abriu = true;
        Host.Frame();
        Assert.True(door.GetComponent<Animator>().GetBool("abrindo"));
        Assert.Null(door.GetComponent<BoxCollider2D>());
    }

    [Fact]
    public void FallingPlatformFallsUnderThePlayerOnTopOrFromBelowWithGravity()
    {
        Load("Fase2");
        var platform = FallingPlatform(gravity: false);
        var body = platform.GetComponent<Rigidbody2D>();
        // Without gravity, only a touch from above drops the platform: it turns Dynamic, shows the
        // desligado sprite and falls with gravityScale 1.
        Touch(platform, 0); // from the side
        Touch(platform, -1); // from below, with gravity as usual
        Assert.Equal(RigidbodyType2D.Static, body.bodyType);
        Touch(platform, 1);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Assert.Same(platform.desligado, platform.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1, body.gravityScale);
        // With gravity, the touch from below drops it instead, with gravityScale -1.
        platform = FallingPlatform(gravity: true);
        body = platform.GetComponent<Rigidbody2D>();
        Touch(platform, -1);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Assert.Equal(-1, body.gravityScale);
    }

    [Fact]
    public void MovingPlatformStartsUnderThePlayerOnTopAndTurnsAtItsLimits()
    {
        Load("Fase2");
        var platform = MovingPlatform(horizontal: false, startPlus: true);
        // A touch from the side or below does not start it, so a frame leaves y at 0; a touch from
        // above does start it.
        Touch(platform, 0); // from the side
        Touch(platform, -1); // from below, with gravity as usual
        Host.Frame();
        Assert.Equal(0, platform.transform.position.y);
        Touch(platform, 1);
        // At 1 per frame, y goes 1, 2, then down through 1, 0, -1, -2, then up to -1 after the
        // seventh frame.
        for (var i = 0; i < 7; i++) Host.Frame(); // up to 2, back down to -2, and up
        Assert.Equal(-1, platform.transform.position.y);
    }

    [Fact]
    public void MovingPlatformWithGravityStartsUnderThePlayerFromBelow()
    {
        Load("Fase2");
        var platform = MovingPlatform(horizontal: false, startPlus: true);
        platform.gravity = true;
        // With gravity, the touch from below starts it, and one frame moves it from 0 to 1, the
        // startPlus way.
        Touch(platform, -1);
        Host.Frame();
        Assert.Equal(1, platform.transform.position.y);
    }

    [Fact]
    public void HorizontalPlatformSetMovendoStartsTheNegativeWay()
    {
        Load("Fase2");
        var platform = MovingPlatform(horizontal: true, startPlus: false);
        // Setting movendo starts it without a touch. With startPlus false, x goes -1, -2, then
        // back through -1, 0, 1, 2, then to 1, while y stays 0.
        platform.movendo = true;
        for (var i = 0; i < 7; i++) Host.Frame(); // down to -2, back up to 2, and down
        Assert.Equal(1, platform.transform.position.x);
        Assert.Equal(0, platform.transform.position.y);
    }
}
