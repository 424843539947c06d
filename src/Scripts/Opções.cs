using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Opções : MonoBehaviour
{
    [SerializeField] Slider volume;

    GameObject soundManager;
    AudioSource source;

    public AudioClip som;

    private void Start()
    {
        source = GetComponent<AudioSource>();
        
        // The menu music copy, found by its clone name; Voltar keeps it through the return to the
        // menu.
        soundManager = GameObject.Find("SoundManager(Clone)");

        if (!PlayerPrefs.HasKey("musicVolume"))
        {
            // With nothing saved, the listener's current volume is saved first, so the slider
            // shows it: 1 on a fresh start.
            PlayerPrefs.SetFloat("musicVolume", AudioListener.volume);
            Load();
        }
        else
        {
            Load();
        }
    }

    //Método para chamar os métodos Load e Save dentro do Sliderbar
    public void ChangeVolume()
    {
        AudioListener.volume = volume.value;
        Save();
    }

    //Método resopnsavel por carregar os dados da Sliderbar.
    private void Load()
    {
        volume.value = PlayerPrefs.GetFloat("musicVolume");
    }

    //Método responsavel por salvar os dados da Sliderbar
    private void Save()
    {
        PlayerPrefs.SetFloat("musicVolume", volume.value);
    }

    //Método para voltar pro menu.
    public void Voltar()
    {
        source.PlayOneShot(som);
        // Marked before LoadScene, which destroys every object not kept.
        DontDestroyOnLoad(soundManager);
        SceneManager.LoadScene("Menu");
    }
}
