using UnityEngine;

public class Olas : MonoBehaviour
{
    public float speed;
    public Vector2 dir;
    // Start is called before the first frame update
    void Start()
    {
        // The collider is sized to the sprite's drawn size once, at start only.
        GetComponent<BoxCollider2D>().size = GetComponent<SpriteRenderer>().size;
    }
}
