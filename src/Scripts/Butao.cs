using UnityEngine;

public class Butao : MonoBehaviour
{
    Porta porta;
    Animator animButton;
    public BoxCollider2D cButton;

    // Start is called before the first frame update
    void Start()
    {
        animButton = GetComponent<Animator>();
        porta = GameObject.Find("PortaFechada").GetComponent<Porta>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only an object tagged "caixa" presses the button; the player touching it does nothing.
        if (collision.gameObject.CompareTag("caixa"))
        {
            animButton.SetBool("ativado", true);
            // Destroying cButton stops a later box contact from pressing it again.
            Destroy(cButton);
            porta.abrindo = true;
        }
    }
}
