using UnityEngine;
using UnityEngine.SceneManagement;

public class Menus : MonoBehaviour
{
    public GameObject soundObject;
    GameObject soundMan;
    public AudioClip som;
    AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();

        //Codição para verificar se o sound Manager existe ou não.
        if (GameObject.Find("SoundManager(Clone)") == false)
        {
            //Instanciar o sound manager
            Instantiate(soundObject);
            // Instantiate names the copy "SoundManager(Clone)", so this lookup finds the copy made
            // just above.
            soundMan = GameObject.Find("SoundManager(Clone)");
        }
        else
        {
            soundMan = GameObject.Find("SoundManager(Clone)");
        }

    }

    // Update is called once per frame
    void Update()
    {
   
    }

    //Método que inicia o jogo;
    public void Play()
    {
        source.PlayOneShot(som);
        // The menu music object is destroyed before loading Fase1, so the level does not inherit
        // it.
        Destroy(soundMan);
        SceneManager.LoadScene("Fase1");
    }

    //Método que indica a página das opções
    public void Options()
    {
        source.PlayOneShot(som);
        // Keeping it alive keeps the music playing in Options. Coming back finds the existing
        // clone instead of creating a second one.
        DontDestroyOnLoad(soundMan);
        SceneManager.LoadScene("Options");
    }

    //Método que fecha o jogo;
    public void Exit()
    {
        source.PlayOneShot(som);
        Application.Quit();
    }
}
