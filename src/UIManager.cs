/*
 * Other code reaches this through a static instance to show or hide a level score panel, fill it
 * from ScoreManager, and set the result texts. openLvlScore reads the level's stored scores,
 * writes the first three into the panel's Scores texts, and points the panel's button at that
 * level's scene.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    [Header("Objetos Score")]
    [SerializeField]
    private GameObject PantallaScoreLv;

    [SerializeField]
    private ScoreManager score;

    [SerializeField]
    private TextMeshProUGUI PuntajeMasAlto;

    [SerializeField]
    private TextMeshProUGUI PuntajeMasActual;

    [SerializeField]
    private TextMeshProUGUI Calificacion;
    private void Awake()
    {
        // Only the first instance to wake is kept, and later ones leave Instance pointing at it.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void setPantallaScoreLv(bool mostrar = false)
    {
        PantallaScoreLv.SetActive(mostrar);
    }
    public void openLvlScore(int lvl)
    {
        // lvl counts from 1 but ScoreManager's list counts from 0, so level 1 reads entry 0.
        SC NivelP = score.Consultar(lvl - 1);
        // Llenar datos en el panel de Scores
        TextMeshProUGUI[] textos = PantallaScoreLv
            .transform.Find("Scores").gameObject
            .GetComponentsInChildren<TextMeshProUGUI>();
        List<int>conSc = NivelP.getConMatriz();
        int i = 0;
        foreach (var score in conSc)
        {
            // Only the first three entries are written, so the Scores object needs at least three
            // texts, and rank 1 is whatever entry comes first in the stored list.
            if (i < 3)
            {
                textos[i].text = (i + 1) + ": " + score;
                i++;
            }

        }

        // Replaces the listener of the previous open, so the button loads only this level.
        PantallaScoreLv.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        PantallaScoreLv.GetComponentInChildren<Button>()
            .onClick.AddListener(() =>
            {  //carga la escena del nivel de acuerdo con el lvl
                // Level 2, for example, loads the scene at "Scenes/Level 2".
                SceneManager.LoadScene("Scenes/Level " + lvl);
            });

    }

    /// <summary>
    /// The arguments map in order to the current score, best score and grade texts.
    /// </summary>
    public void setScore(string puntaje, string puntajeMasAltom, string calificacion)
    {
        PuntajeMasAlto.text = puntajeMasAltom;
        Calificacion.text = calificacion;
        PuntajeMasActual.text = puntaje;
    }
}
