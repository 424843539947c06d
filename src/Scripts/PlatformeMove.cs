using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Platform that bounces between limiteA (upper/right) and limiteB (lower/left) once started, along
/// x or y as set by horizontal.
/// </summary>
public class PlatformeMove : MonoBehaviour
{
    public bool gravity;
    public bool startPlus;

    bool mover;
    public bool movendo;

    public float veloPlat;

    public bool horizontal;

    public Transform limiteA;
    public Transform limiteB;

    // Start is called before the first frame update
    void Start()
    {
        mover = false;

        // When startPlus is false a positive speed is negated, so the platform first heads toward
        // limiteB.
        if(startPlus == false && veloPlat > 0)
        {
            veloPlat *= -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Condição para o player conseguir movimentar a plataforma
        if(movendo)
        {
            // movendo starts the platform at once; otherwise player contact starts it. mover is
            // never cleared.
            mover = true;
        }

        //Efeito de movimento para plataforma vertical
        if (mover)
        {
            if (horizontal == false)
            {
                transform.position = new Vector2(transform.position.x, transform.position.y + veloPlat * Time.deltaTime);

                if (transform.position.y > limiteA.position.y)
                {
                    // Only the sign flips, so the platform can overshoot a limit by one frame's
                    // step. For example, veloPlat 2 at 0.02 s overshoots by 0.04 units.
                    veloPlat *= -1;   
                }

                else if(transform.position.y < limiteB.position.y)
                {
                    veloPlat *= -1;
                }
            }

            else if(horizontal)
            {
                transform.position = new Vector2(transform.position.x + veloPlat * Time.deltaTime, transform.position.y);

                if (transform.position.x > limiteA.position.x)
                {
                    veloPlat *= -1;
                }

                else if (transform.position.x < limiteB.position.x)
                {
                    veloPlat *= -1;
                }
            }
            
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Condição para verificar se o player está tocando na plataforma de cima para baixo
        if (collision.transform.CompareTag("Player") & collision.transform.position.y > transform.position.y + 0.3f)
        {
            // The 0.3 margin ignores side contact; only a player clearly on top starts it.
            mover = true;
        }

        //Condição para verificar se o player está em baixo da plataforma
        if (collision.transform.CompareTag("Player") & collision.transform.position.y < transform.position.y - 0.3f && gravity == true)
        {
            // Contact from below only counts when this platform is meant for inverted gravity.
            mover = true;
        }
    }
}
