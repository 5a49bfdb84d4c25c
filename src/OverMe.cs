/*
 * Sets a menu button's icon and hover animation according to the enum value este. Start calls
 * ColocarIcon, which picks a sprite from icons by fixed index. Pointer hover, through either the
 * UI pointer events or OnMouseOver and OnMouseExit, calls Animar to play the matching Animator
 * state, and leaving plays the "none" state. The none value matches no case, so the sprite and
 * animation are left as they were.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OverMe : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler
{
    public enum animado
    {
        Play,
        Sonido,
        Tutorial,
        Creditos,
        none
    }

    public animado este;
    public Image icono;
    public Animator misAni;
    /// <summary>
    /// This list needs at least four sprites in enum order, because indexes 0 to 3 are hard-coded:
    /// Play 0, Sonido 1, Tutorial 2, Creditos 3.
    /// </summary>
    public List<Sprite> icons;
    // Start is called before the first frame update
    void Start()
    {
        ColocarIcon();
    }

    public void ColocarIcon()
    {
        switch (este)
        {
            case animado.Play:
                icono.sprite = icons[0];
                break;
            case animado.Sonido:
                icono.sprite = icons[1];
                break;
            case animado.Tutorial:
                icono.sprite = icons[2];
                break;
            case animado.Creditos:
                icono.sprite = icons[3];
                break;
        }
    }

    public void Animar()
    {
        switch (este)
        {
            case animado.Play:
                // These strings must match the Animator's state names exactly.
                misAni.Play("Play_Boton");
                break;
            case animado.Sonido:
                misAni.Play("Sonic_Boton");
                break;
            case animado.Tutorial:
                misAni.Play("Tutorial");
                break;
            case animado.Creditos:
                misAni.Play("Creditos_Boton");
                break;
        }
    }

    /// <summary>
    /// Unity calls this every frame the mouse stays over this object's collider, so Animar runs
    /// repeatedly.
    /// </summary>
    private void OnMouseOver()
    {
        Animar();
        Debug.Log("Mouse is over GameObject.");
    }

    private void OnMouseExit()
    {
        misAni.Play("none");
        Debug.Log("Mouse is not over GameObject.");
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// This UI path needs an EventSystem in the scene and a raycast target on this object.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        Animar();
        Debug.Log("Mouse is over GameObject.");
    }

    // Do this when the mouse is no longer hovering over this GameObject.
    public void OnPointerExit(PointerEventData eventData)
    {
        misAni.Play("none");
        Debug.Log("Mouse is not over GameObject.");
    }
}
