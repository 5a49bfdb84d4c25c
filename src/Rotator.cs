using UnityEngine;

public class Rotator : MonoBehaviour
{
    private GameObject m_Target;
    public float m_Speed;
    public bool m_ReverseRotation;

    // Start is called before the first frame update
    void Start()
    {
        // Requires a parent, which it orbits about the world up axis.
        m_Target = transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // m_Speed is in degrees per second.
        if (m_ReverseRotation)
            transform.RotateAround(m_Target.transform.position, Vector3.up, m_Speed * Time.deltaTime);
        else
            transform.RotateAround(m_Target.transform.position, -Vector3.up, m_Speed * Time.deltaTime);
    }
}
