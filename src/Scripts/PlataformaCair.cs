using UnityEngine;

/// <summary>
/// Falling platform: it stays put until the player touches it from above, or from below when
/// gravity is set.
/// </summary>
public class PlataformaCair : MonoBehaviour
{
    Rigidbody2D rbPlat;

    SpriteRenderer spPlat;
    public Sprite desligado;

    public bool gravity;

    // Start is called before the first frame update
    void Start()
    {
        rbPlat = GetComponent<Rigidbody2D>();
        spPlat = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Verificação para ver se o player está tocando na plataforma
        if (collision.transform.CompareTag("Player") && collision.transform.position.y > transform.position.y + 0.3f)
        {
            //Caso esteja tocando na plataforma, o objeto que estava indicando a plataforma firme mudará para o objeto indicando a plataforma desligada;
            spPlat.sprite = desligado;
            // The 0.3 margin means side bumps do not trigger the fall; only clear top or bottom
            // contact does.
            rbPlat.bodyType = RigidbodyType2D.Dynamic;
        }
        // An inverted player hitting it from below also drops it. Negating gravityScale makes it
        // fall upward, toward the flipped ground.
        if (collision.transform.CompareTag("Player") && collision.transform.position.y < transform.position.y - 0.3f && gravity == true)
        {
            spPlat.sprite = desligado;
            //Irá definir o estado da plataforma de Static para Dynamic, se tornando assim vítima da gravidade novamente;
            rbPlat.bodyType = RigidbodyType2D.Dynamic;

            //Irá inverter o valor do gravityScale, consequentemente a gravidade será invertida;
            rbPlat.gravityScale *= -1;
        }
    }
}
