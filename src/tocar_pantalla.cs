/*
 * Moves a character toward the held mouse. Each frame, the pointer position, recentred on the
 * screen middle, gives an angle from the character; AddImpulso turns that angle into a direction,
 * and AddMover adds Fuerzas along it to a persisting velocity, capped per axis. When the button is
 * up, Reset clears the input and acceleration, and AddMover bleeds velocity toward zero by
 * friction. Update then shifts the local position by velocity times frame time.
 */
using UnityEngine;

public class tocar_pantalla : MonoBehaviour
{
    #region Controlles 
    
    public bool Click1
    {
        // GetKey is true on every frame the button is held, unlike the GetKeyDown properties
        // below, which are true only on the frame of the press.
        get { return Input.GetKey(KeyCode.Mouse0); }
    }

    public bool B
    {
        get { return Input.GetKeyDown(KeyCode.B); }
    }

    public bool C
    {
        get { return Input.GetKeyDown(KeyCode.C); }
    }


    public bool D
    {
        get { return Input.GetKeyDown(KeyCode.D); }
    }

    public bool E
    {
        get { return Input.GetKeyDown(KeyCode.E); }
    }


    public bool F
    {
        get { return Input.GetKeyDown(KeyCode.F); }
    }

    #endregion
    //movimiento de nave
    #region Movimiento de Nave
    public GameObject Personaje;
    /// <summary>
    /// This holds the pointer offset from screen centre, and AddMover reads zero as no press,
    /// including a press exactly at the centre.
    /// </summary>
    public Vector2 Touch_mouses;
    public float Fuerzas;
    public Vector2 aceleracion;
    public Vector2 Velocidad;
    public Vector2 Limites;
    public float angulo;
    /// <summary>
    /// Speed lost per second on each axis while coasting.
    /// </summary>
    public float friccion;

    #endregion

    void Start()
    {

        Debug.Log("");
    }

    /// <summary>
    /// Clamps vel into [-limite, limite], so with limite 5, 7 gives 5 and -7 gives -5.
    /// </summary>
    public float limite(float vel,float limite)
    {
        if(vel>limite)
        {
            return limite;
        }else
            if(vel<-limite)
        {
            return -limite;
        }

        return vel;
    }
    
    /// <summary>
    /// Maps degrees to a direction whose absolute components sum to 1, using straight-line
    /// interpolation rather than sine and cosine, so 45 gives (0.5, 0.5). A negative angle is
    /// mirrored by flipping y, so -45 gives (0.5, -0.5).
    /// </summary>
    public Vector2 AddImpulso(float impulsoMax, float angle)
    {
        bool angleNegative = false;
        if (angle < 0)
        {
            angleNegative = true;
            angle *= -1;
        }

        // Rounding lets the exact-angle cases match, so 89.6 becomes 90, while angles above 360
        // match no case and return zero.
        angle = Mathf.Round(angle);
        //0-90-180-270-360

        Vector2 newSpeed = Vector2.zero;

        switch (angle)
        {
            case 0:
                newSpeed.x = 1;
                break;
            case float n when (n > 0 && n < 90):
                newSpeed.x = 1 - (angle / 90);
                newSpeed.y = (angle / 90);
                if (angleNegative)
                    newSpeed.y *= -1;
                break;
            case 90:
                newSpeed.y = 1;
                if (angleNegative)
                    newSpeed.y = -1;
                break;
            case float n when (n > 90 && n < 180):
                // In the second quadrant, 135 gives (-0.5, 0.5), and 120 gives (-0.33, 0.67).
                newSpeed.y = 1 - ((angle % 90) / 90) ;
                newSpeed.x = ((angle % 90) / 90);
                newSpeed.x *= -1;
                if (angleNegative)
                    newSpeed.y *= -1;
                break;
            case 180:
                newSpeed.x = -1;
                break;
            case float n when (n > 180 && n < 270):
                newSpeed.y = 1 - ((angle % 90) / 90);
                newSpeed.x = ((angle % 90) / 90);
                newSpeed.x *= -1;
                newSpeed.y *= -1;
                break;
            case 270:
                newSpeed.y = -1;
                break;
            case float n when (n > 270 && n < 360):
                newSpeed.x = 1 - ((angle % 90) / 90);
                newSpeed.y = ((angle % 90) / 90);
                newSpeed.y *= -1;
                break;
            case 360:
                newSpeed.x = 1;
                break;
        }
        return newSpeed;
     
    }

    /// <summary>
    /// Moves ac toward zero by Vd, and values within 1.2 × Vd snap to 0, so the step never
    /// overshoots past zero; with Vd 0.01, 0.5 becomes 0.49 and 0.011 becomes 0.
    /// </summary>
    public void reducir(out float acc, float ac, float Vd = 0.01f)
    {
        acc = ac;
        Debug.Log(Mathf.Abs(acc));
        if (Mathf.Abs(acc) < Vd + Vd * 0.2f)
        {
            acc = 0;
        }
        else if (ac != 0)
        {
            if (ac > 0)
                acc = ac - Vd;
            else
                acc = ac + Vd;
        }
    }

    public void AddMover()
    {
        Vector2 newAngleNormalized = Vector2.zero; //angulo normalizado

            if (Touch_mouses != Vector2.zero) //Cuando el mouse esta presionado
            {
                newAngleNormalized = AddImpulso(Fuerzas, angulo);
                aceleracion = new Vector2(Fuerzas * newAngleNormalized.x, Fuerzas * newAngleNormalized.y);
            }
            else
            {
                // Scaling by the frame time makes friccion a per-second rate.
                reducir(out Velocidad.x,Velocidad.x, friccion * Time.deltaTime);
                reducir(out Velocidad.y, Velocidad.y, friccion * Time.deltaTime);
                if (Velocidad.x == 0 && Velocidad.y==0)
                {
                    Velocidad = Vector2.zero;
                }
            }
            // Reset zeroes aceleracion on every released frame, so velocity grows by Fuerzas each
            // frame only while the button is held.
            if (aceleracion != Vector2.zero)
            {
                Velocidad += aceleracion; //aumento velocidad
            }

            // Caps apply only on pressed frames, each axis getting its share of Limites; at 45°
            // with Limites (10, 10) each axis caps at 5, and an axis with no share is forced to 0.
            if (newAngleNormalized != Vector2.zero)
            {
                Velocidad.x = limite(Velocidad.x, Limites.x * Mathf.Abs(newAngleNormalized.x));
                Velocidad.y = limite(Velocidad.y, Limites.y * Mathf.Abs(newAngleNormalized.y));
            }
        }
    /// <summary>
    /// Unity also calls a method with this name when the component is reset in the editor.
    /// </summary>
    public void Reset()
    {
        aceleracion = Vector2.zero;
        Touch_mouses = Vector2.zero;//para el moviemiento
        angulo = 0;  
    }
   

    /// <summary>
    /// Returns degrees from -180 to 180, counterclockwise from +x, so (0,0) to (0,1) gives 90.
    /// </summary>
    public float Angulo(Vector2 Pinit, Vector2 Pend)
    {
        Vector2 vector = new Vector2(Pend.x - Pinit.x, Pend.y - Pinit.y);
        float angle = Mathf.Atan2(vector.y, vector.x) * 180 / Mathf.PI;
        return angle;
    }
    // Update is called once per frame
    void Update()
    {

        #region Mecanica Movimiento
        if (Click1)
        {
            Touch_mouses = Input.mousePosition;
            // Mouse coordinates start at the bottom-left, so subtracting half the screen size,
            // using integer division, centres them before they are compared with the character's
            // local position.
            Touch_mouses.y -= (Screen.height / 2);
            Touch_mouses.x -= (Screen.width / 2);

            angulo = Angulo(Personaje.transform.localPosition, Touch_mouses);
        }
        else
        {
            Reset();
        }
        AddMover();
        // z is forced to 0 on every frame.
        Personaje.transform.localPosition = new Vector3(Personaje.transform.localPosition.x + Velocidad.x * Time.deltaTime,
                Personaje.transform.localPosition.y + Velocidad.y * Time.deltaTime, 0);


        #endregion
    }

}
