using UnityEngine;

public class PortaLateral2 : MonoBehaviour
{
    Animator animPortaL;
    BoxCollider2D box;

    public bool abriu;

    // Start is called before the first frame update
    void Start()
    {
        animPortaL = GetComponent<Animator>();
        box = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (abriu)
        {
            animPortaL.SetBool("abrindo", true);
            // abriu is never cleared, so this runs every frame after opening; the collider is
            // removed so the doorway becomes passable.
            Destroy(box);
        }
    }
}
