using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Player controller. When gravity is true the player is upside down: jumps push downward and
/// ceilings count as ground.
/// </summary>
public class Movemento : MonoBehaviour
{

    Rigidbody2D rbPlayer;
    
    Animator animP;
    public AudioClip puloClip;
    AudioSource source;

    public bool gravity;
    public float speed;
    public float jump;

    //Janela de confirmação para o bom funcionamento do pulo;
    bool noChao;
    bool pulo;

    int andar;

    // Start is called before the first frame update
    void Start()
    {
        rbPlayer = GetComponent<Rigidbody2D>();
        animP = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        Jump();

        //Reset do level caso aconteça alguma falha ou bug;
        //Reset automatico sempre que o player sair do level;
        if (Input.GetKeyDown(KeyCode.R) || transform.position.y < -5.4f || transform.position.y > 5.4)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        animP.SetInteger("andar", andar);
        animP.SetBool("pulo", pulo);
    }

    //Método que fornece o movemento para o Player;
    void Move()
    {
        float moving = Input.GetAxisRaw("Horizontal");
        Vector3 movement = new Vector3(moving, 0);
        // Moves the transform directly, bypassing the Rigidbody. For example, speed 5 at 60 fps
        // moves about 0.083 units per frame.
        transform.position += movement * Time.deltaTime * speed;

        // GetAxisRaw returns -1, 0 or 1, so andar is the facing direction for the animator.
        andar = (int)moving;
    }

    //Método que fornece o pulo para o Player;
    void Jump()
    {
        //Codição para verificar se o player pode pular ou não
        if (Input.GetButtonDown("Jump") && noChao == true)
        {
            if(gravity == false)
            {
                rbPlayer.AddForce(new Vector2(0, jump), ForceMode2D.Impulse);
            }
            else if(gravity == true)
            {
                // With inverted gravity the impulse points down, away from the surface the player
                // stands under.
                rbPlayer.AddForce(new Vector2(0, -jump), ForceMode2D.Impulse);
            }
            
           
            //Efeito sonoro para o pulo;
            source.PlayOneShot(puloClip);
        }

    }

    //Método para chegar se o player está tocando o o chão.
    private void OnCollisionStay2D(Collision2D collision)
    {
        //Caso esteja tocando no chão, qualquer tipo de plataforma, ou "caixa", ele poderá pular;
        if (collision.transform.CompareTag("plataforma") && collision.transform.position.y <= transform.position.y)
        {
            //Permite que o player se torne filho do objeto, caso esteja em cima de alguma plataforma;
            transform.parent = collision.transform;
            // Parenting makes the player ride a moving platform. It only applies when the
            // platform's centre is at or below the player's.
            noChao = true;
            pulo = false;
        }

        //Condicional que verifica se o player está na sua posição natural, e se sim verifica se ele está tocando na parte inferior do objeto;
        if (collision.transform.CompareTag("plataforma") && collision.transform.position.y >= transform.position.y && gravity == true)
        {
            // With gravity flipped, a platform above the player is the one being stood on.
            transform.parent = collision.transform;
            noChao = true;
            pulo = false;
        }

        if (collision.transform.CompareTag("chao") || collision.transform.CompareTag("plataformaCai") || collision.transform.CompareTag("caixa"))
        {
            // These tags count as ground but do not parent the player, so the player does not move
            // with them.
            pulo = false;
            noChao = true;
        }

    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        //Caso o player esteja em contato com alguma plantaforma e saia dela, não ficará mais como filho do objeto.
        if (collision.transform.CompareTag("plataforma"))
        {
            // Leaving any one surface clears noChao, even while another is still touched, until
            // the next stay callback sets it again.
            transform.parent = null;
            noChao = false;
            pulo = true;
        }
        if (collision.transform.CompareTag("chao") || collision.transform.CompareTag("plataformaCai") || collision.transform.CompareTag("caixa"))
        {
            pulo = true;
            noChao = false;
        }
    }
}
