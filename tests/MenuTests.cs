/*
 * Checks the menu and options scripts in the scenes Host builds. It tests that the menu makes its
 * music copy only when none exists, and what Play, Options, Exit and Voltar do with that music and
 * the scene. It also checks how the volume slider is shown and saved. Sounds are read from the
 * console text captured by World.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.GameObject;

public class MenuTests : World
{
    /// <summary>
    /// Instantiate names a copy after its original plus (Clone), so this counts the menu's music
    /// copies.
    /// </summary>
    static int Clones => all.Count(g => g.name == "SoundManager(Clone)");

    [Fact]
    public void MenuMakesItsMusicOnlyWhenNoneExists()
    {
        Load("Menu");
        Assert.Equal(1, Clones);
        // A second Start, with a copy already there, makes none.
        Find("Menu").SendMessage("Start");
        Assert.Equal(1, Clones);
    }

    [Fact]
    public void PlayDropsTheMenuMusicAndLoadsFase1()
    {
        Load("Menu");
        var music = Find("SoundManager(Clone)");
        UnityEngine.Object.DontDestroyOnLoad(music); // kept, as after a visit to the options
        Find("Menu").SendMessage("Play");
        Assert.Contains("Menu plays click", sounds.ToString());
        // The kept copy would survive the load, so Play itself destroyed it.
        Assert.False(music);
        Assert.Equal("Fase1", Active);
    }

    [Fact]
    public void OptionsKeepsTheMusic()
    {
        Load("Menu");
        var music = Find("SoundManager(Clone)");
        Find("Menu").SendMessage("Options");
        Assert.Contains("Menu plays click", sounds.ToString());
        Assert.True(music);
        Assert.Equal("Options", Active);
    }

    [Fact]
    public void ExitQuits()
    {
        Load("Menu");
        var quit = false;
        Application.quitting += () => quit = true;
        Find("Menu").SendMessage("Exit");
        Assert.Contains("Menu plays click", sounds.ToString());
        Assert.True(quit);
    }

    [Fact]
    public void VolumeIsShownChangedAndSaved()
    {
        Load("Options");
        var slider = Find("Slider").GetComponent<Slider>();
        slider.value = 0.5f;
        // PlayerPrefs and AudioListener.volume are static and Load does not reset them, so what
        // one test saves stays for the next.
        Find("Options").SendMessage("Start");
        Assert.Equal(1, slider.value); // nothing saved yet: the listener's
        slider.value = 0.3f;
        Find("Options").SendMessage("ChangeVolume");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("musicVolume"));
        AudioListener.volume = 0.8f;
        // The listener now differs from the saved 0.3, so the slider shows which of the two Start
        // reads.
        Find("Options").SendMessage("Start");
        Assert.Equal(0.3f, slider.value); // the saved value
    }

    [Fact]
    public void BackKeepsTheMusicAndLoadsMenu()
    {
        Load("Options");
        // The Options scene has no music, so a copy is made for Voltar to keep.
        var music = new GameObject("SoundManager(Clone)");
        Find("Options").SendMessage("Start");
        Find("Options").SendMessage("Voltar");
        Assert.Contains("Options plays click", sounds.ToString());
        Assert.True(music);
        Assert.Equal("Menu", Active);
    }
}
