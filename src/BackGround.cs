/*
 * Each late frame, the object follows the main camera and slides its layers down in proportion to
 * the camera's height between the two limits; layers later in sibling order move farther.
 */
using UnityEngine;

public class BackGround : MonoBehaviour
{
    [SerializeField] private Transform[] Capas;

    public float topLimit;
    public float bottomLimit;
    public float maxParallax;
    public float limit;

    public float altura; 


    void Start()
    {
        limit = topLimit - bottomLimit;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        transform.position = Camera.main.transform.position;
        altura = (transform.position.y - bottomLimit) / limit;

        foreach(var c in Capas)
        {
            // altura is 0 at bottomLimit and 1 at topLimit, so with altura 0.5 the layer at
            // sibling index 2 sits at y = -1.5.
            c.localPosition = new Vector3(-4.4f, c.GetSiblingIndex() * 1.5f * -altura, 10);
        }
    }
}
