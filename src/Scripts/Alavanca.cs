/*
 * A lever used with E while something stands in its trigger. The prompt aperte shows during that
 * stay until first use, and its active state gates the key. A press animates the lever, hides the
 * prompt for good and opens the main door, or the side door when lateral is set.
 */
using UnityEngine;

public class Alavanca : MonoBehaviour
{
    Porta porta;
    PortaLateral portaL;
    Animator animLever;
    public GameObject aperte;
    bool apertou;
    public bool lateral;

    // Start is called before the first frame update
    void Start()
    {
        animLever = GetComponent<Animator>();
        // Both lookups run whatever lateral is, so any scene with this lever needs both named
        // objects and their components.
        porta = GameObject.Find("PortaFechada").GetComponent<Porta>();
        portaL = GameObject.Find("portaLateral").GetComponent<PortaLateral>();
        apertou = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && aperte.activeSelf)
        {
            animLever.SetBool("apertou", true);
            apertou = true;
            aperte.SetActive(false);

            if (lateral == false)
            {
                porta.abrindo = true;
            }
            else if (lateral)
            {
                portaL.abriu = true;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (apertou == false)
        {
            aperte.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        aperte.SetActive(false);       
    }
}
