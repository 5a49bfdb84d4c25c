/*
 * Cronometro advances a caller-held timer by the frame time, and once it passes condicion it
 * zeroes the timer and returns true.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour
{
    public static bool Cronometro(out float T, float t, float condicion)
    {
        T = t + Time.deltaTime;
        if (T > condicion)
        {
            T = 0;
            return true;
        }
        return false;

    }

    private void Start()
    {

    }

}
