/*
 * Runs the intro sequence. Once StaticVariables.Cronometro returns true for Timer and aEsperar,
 * the press object is shown. The first key press after that plays "entrarmenu" and activates Menu
 * two seconds later, and nomas prevents repeats. In parallel, the next coroutine schedules menu
 * music through mm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class preActive : MonoBehaviour
{
    public GameObject press;
    public float Timer;
    public float TimeMus;
    public PlayMusic mm;
    public float aEsperar;
    public GameObject Menu;
    public Animator ani;
    public bool nomas;
    // Start is called before the first frame update
    void Start()
    {
        // The coroutine is started by its name string, which must match the method name.
        StartCoroutine("next");
    }

    // Update is called once per frame
    void Update()
    {
        if (press.activeSelf == false)
        {
            if (StaticVariables.Cronometro(out Timer, Timer, aEsperar) == true)
            {
                press.SetActive(true);
            }
        }
        if (press.activeSelf == true && nomas == false)
        {
            if (Input.anyKey == true)
            {
                nomas = true;
                Invoke("Activar", 2);
                ani.Play("entrarmenu");
            }
        }
    }
    public void Activar()
    {
        Menu.SetActive(true);
    }

    IEnumerator next()
    {
        yield return null;
        // For example, an aEsperar of 5 starts the menu music about 4 seconds after the first
        // frame.
        Invoke("SegundoPlano", aEsperar-1);
        yield return null;
    }
    public void SegundoPlano()
    {
        mm.PlayMusica(PlayMusic.Musica.Musica_menu);
    }
}
