using UnityEngine;

public class ColBox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<BoxCollider2D>().size = GetComponent<SpriteRenderer>().size;
        // Lower objects draw on top: y 2.5 gives order -3, y -3.5 gives 3.
        GetComponent<SpriteRenderer>().sortingOrder = Mathf.FloorToInt(-transform.position.y);
    }
}
