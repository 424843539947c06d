/*
 * Runs the game's scripts through a fixed sequence and prints what happens. The menu and options
 * buttons are pressed by SendMessage and the volume slider is moved. In Fase1 the player's
 * contacts, with no physics behind them, are reported by hand before keys and axes are set and
 * frames are run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// A player's walk-through, from the menu to the second level.
SceneManager.sceneLoaded += Host.Build;
// Each frame counts as 0.1: with speed 5 and the axis at 1, a frame moves the player 0.5. So one
// Walk of six frames goes from x 0 to 3.0 at the lever, and the second from 3.0 to 6.0 at the
// door.
Time.deltaTime = 0.1f;
SceneManager.LoadScene(0);
Host.Frame();
MenuMusic();
GameObject.Find("Menu").SendMessage("Options");
Host.Frame();
MenuMusic();
GameObject.Find("Slider").GetComponent<Slider>().value = 0.4f;
GameObject.Find("Options").SendMessage("ChangeVolume");
Console.WriteLine($"AudioListener.volume: {AudioListener.volume}; musicVolume saved: {PlayerPrefs.GetFloat("musicVolume")}");
GameObject.Find("Options").SendMessage("Voltar");
Host.Frame();
MenuMusic();
GameObject.Find("Menu").SendMessage("Play");
Host.Frame();
MenuMusic();

var player = GameObject.Find("Player");
var floor = new Collision2D(GameObject.Find("Chao"));
// The floor contact is what lets the jump happen.
player.SendMessage("OnCollisionStay2D", floor);
Walk();
Input.pressed.Add("Jump");
Host.Frame();
Console.WriteLine($"Player's velocity y: {player.GetComponent<Rigidbody2D>().velocity.y}");
player.SendMessage("OnCollisionExit2D", floor);
// The exit and a new stay land the player again after the jump.
player.SendMessage("OnCollisionStay2D", floor);
var lever = GameObject.Find("Alavanca");
// The player is now in the lever's trigger, so the E pressed for the next frame pulls it.
lever.SendMessage("OnTriggerStay2D", player.GetComponent<BoxCollider2D>());
Console.WriteLine($"Lever prompt shown: {lever.GetComponent<Alavanca>().aperte.activeSelf}");
Input.pressed.Add("E");
Host.Frame();
var door = GameObject.Find("PortaFechada");
Console.WriteLine($"Door aberta: {door.GetComponent<Porta>().aberta}");
Walk();
// With the door open, entering it loads the next level.
door.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
Console.WriteLine($"Level music SoundManager kept: {(bool)GameObject.Find("SoundManager")}");

// Counts the copies of SoundManager the menu has made, printed after each scene change.
void MenuMusic() => Console.WriteLine($"SoundManager(Clone): {GameObject.all.Count(g => g.name == "SoundManager(Clone)")}");

void Walk()
{
    Input.axes["Horizontal"] = 1;
    for (var i = 0; i < 6; i++)
    {
        Host.Frame();
        Console.WriteLine($"Player's x: {player.transform.position.x:0.0}");
    }
    Input.axes["Horizontal"] = 0;
}
