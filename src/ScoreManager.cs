using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// la lista se hace aqui en el codigo que encuentra el mayor puntaje

/*la clase Score guarda el la variable puntaje(una lista) y el numero del nivel, para ver el nivel que se esta jugando*/




public class ScoreManager : MonoBehaviour
{
    public List<SC> Score_p; // se guarda en ScoreManager
    public int numero_de_niveles = 3;
    void Start()
    {
        LlenarScores();
    }
    public SC Consultar(int a)
    {
        return Score_p[a];
    }
    public void NewScore(int a, int ni)
    {
        // Compares against the last slot, which is the lowest while the list stays sorted
        // descending; ni is 1-based.
        if (a > Score_p[ni-1].Score_point[Score_p[ni-1].Score_point.Count - 1])
        {
            // Overwrites the lowest score, then the list is resorted so the new one moves to its
            // place.
            Score_p[ni-1].Score_point[Score_p[ni-1].Score_point.Count - 1] = a; // agrega uno a la lista en la casilla correspondiente
            List<int> OrdenA = new List<int>();
            foreach (int valor in Score_p[ni - 1].Score_point.OrderByDescending(n => n).ToList())
            {
                OrdenA.Add(valor);
            }
            Debug.Log("--" + OrdenA);
            Score_p[ni - 1].SetScore(OrdenA);
            for (int i = 0; i < numero_de_niveles; i++)
            {
                // Saves every level, not just the changed one; each list must hold at least ten
                // values.
                GuardarLista(Score_p[i]);
            }
           
        }
    }

    public void GuardarLista(SC a) // guardar en lista

    {
        for (int i = 0; i < 10; i++)
        {

            // Key shape is "Nivel{level}Score{slot}", e.g. Nivel2Score0 for level 2's best.
            PlayerPrefs.SetInt("Nivel" + (a.Lv) + "Score" + (i), a.Score_point[i]);
        }
    }
    public void LlenarScores()
    {
        List<int> Score = new List<int>();
        SC Scoro;
        for (int i = 0; i < numero_de_niveles; i++)
        {
            Score = new List<int>();
            for (int j = 0; j < 10; j++)
            {
                // Missing keys read as 0, so a fresh install starts with ten zeros per level.
                Score.Add(PlayerPrefs.GetInt("Nivel" + (i + 1) + "Score" + (j), 0));
            }
            Scoro = new SC();
            Scoro.SetLv(i + 1);
            Scoro.SetScore(Score);
            Score_p.Add(Scoro);

        }
    }
    public List<int> OrdenarScore(List<int> a, int Le)
    {
        int Valor = 0;
        List<int> b = new List<int>();
        // Returns the first ten values of a, highest first, from a copy; Le is not read.
        a = new List<int>(a);
        for (int i = 0; i < 10; i++)
        {
            Valor = int.MinValue;
            int k = 0;
            for (int j = 0; j < 10; j++)
            {
                if (Valor < a[j])
                {
                    Valor = a[j];
                    k = j;
                }
            }
            a[k] = int.MinValue;
            Debug.Log("valor final" + Valor);
            b.Add(Valor);
        }
        return b;
    }
    public void ResetPrefs()
    {
        Score_p.Clear();
        for (int i = 0; i < numero_de_niveles; i++)
        {
            List<int> Score = new List<int>();
            SC Scoro;
            for (int j = 0; j < 10; j++)
            {
                PlayerPrefs.SetInt("Nivel" + (i + 1) + "Score" + j, 0); // esto pone en 0 lo que esta en la lista
                Score.Add(0);
            }
            Scoro = new SC();
            Scoro.SetLv(i + 1);
            Scoro.SetScore(Score);
            Score_p.Add(Scoro);
        }
    }

}

[System.Serializable]
public class SC
{
    public int Lv;
    public List<int> Score_point;
    public void SetLv(int a)
    {
        Lv = a;
    }
    public int getScore(int a)
    {
        return Score_point[a];
    }
    public List<int> getConMatriz()
    {
        return Score_point;
    }

    public void SetScore(List<int> a)
    {
        Score_point = a;
        Debug.Log(string.Join(",", a));
        Debug.Log(string.Join(",", Score_point));

    }
}
