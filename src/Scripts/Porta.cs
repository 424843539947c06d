using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Exit door: it opens once fechada and abrindo are both true, and touching it while open leaves
/// the scene.
/// </summary>
public class Porta : MonoBehaviour
{
    Animator animDoor;

    GameObject soundManager;
    AudioSource source;

    public AudioClip abrir;

    //Janela de verificação para o estado da porta
    public bool fechada;
    public bool abrindo;

    public bool aberta;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();

        animDoor = GetComponent<Animator>();

        soundManager = GameObject.Find("SoundManager");
        
    }

    // Update is called once per frame
    void Update()
    {
        //Caso esteja fechada, e abrindo a porta será movida automaticamente para o seu lugar;
        if (fechada && abrindo)
        {
            source.PlayOneShot(abrir);
            animDoor.SetBool("abrindo", true);
            aberta = true;
            // Clearing fechada makes the sound and animation start only once.
            fechada = false;
        }
    }

    //Método para mudar de fase quando o player tocar na porta;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Codição de verificação;
        if (collision.gameObject.CompareTag("Player") && aberta)
        {
            if(SceneManager.GetActiveScene().name == "Final")
            {
                Destroy(soundManager);
                // From the scene "Final" the music object is destroyed and the game returns to
                // Menu.
                SceneManager.LoadScene("Menu");
            }
            else
            {
                if(SceneManager.GetActiveScene().name == "Fase9")
                {
                    Destroy(soundManager);
                }
                DontDestroyOnLoad(soundManager);
                // Levels must sit in consecutive build indices, since the next one is loaded by
                // buildIndex + 1.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
            
        }
    }
}
