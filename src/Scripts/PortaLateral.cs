/*
 * Side door opened once abriu is set, for example by a lever. Each frame while abriu holds, it
 * sets the animator flag and then turns its collider into a trigger when gravity is true,
 * otherwise destroys it. Anything leaving the trigger to the door's right gets inverted gravity, a
 * rotation and Movemento.gravity set.
 */
using UnityEngine;

public class PortaLateral : MonoBehaviour
{
    AudioSource source;

    public AudioClip abrir;
    public AudioClip trocar;

    Animator animPortaL;
    BoxCollider2D box;

    public bool abriu;

    public bool gravity;

    // Start is called before the first frame update
    void Start()
    {
        animPortaL = GetComponent<Animator>();
        box = GetComponent<BoxCollider2D>();

        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (abriu)
        {
            animPortaL.SetBool("abrindo", true);
            if(gravity)
            {
                box.isTrigger = true;
            }
            else
            {
                Destroy(box);
            }
           
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.transform.position.x > transform.position.x)
        {
            source.PlayOneShot(trocar);
            // Negating the absolute value keeps the scale negative on repeat exits instead of
            // flipping it back.
            collision.GetComponent<Rigidbody2D>().gravityScale = -Mathf.Abs(collision.GetComponent<Rigidbody2D>().gravityScale);
            collision.transform.rotation = new Quaternion(collision.transform.rotation.x, collision.transform.rotation.y, 180, collision.transform.rotation.w);
            collision.GetComponent<Movemento>().gravity = true;
        }
    }
}
