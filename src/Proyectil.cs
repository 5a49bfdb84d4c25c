using UnityEngine;

public class Proyectil : MonoBehaviour
{
    Vector2 dir = Vector2.down;
    private Rigidbody2D rb2d;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(transform.tag);
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
       
        // Only vertical velocity is set each frame; horizontal velocity is left to physics.
        rb2d.linearVelocityY = dir.y * speed;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Destroyed on touching any untagged collider.
        if (collision.tag == "Untagged")//muere
        {
            Destroy(gameObject);
        }
    }
}
