/*
 * Moves a Rigidbody2D through the targets points in a loop, waiting at each one for the matching
 * delay. Start moves the target transforms onto this object's parent so they stop following the
 * patroller. Update steers toward targets[point], flips the x scale to face the direction of
 * travel, and advances the index once the wait has passed. delay must have at least as many
 * entries as targets.
 */
using UnityEngine;
public class Patrol : MonoBehaviour
{
    //punto de inicio y de llegada
    public Transform[] targets;
    public float[] delay;
    [SerializeField] private int orientation=-1;
    [SerializeField] private float speed;//velocidad
    private int point = 0;//indice de targets
    private int pointMax = 0;//tamano del array
    private Rigidbody2D rb2d;

    float size;
    float timer = 0;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        // If there are no targets, pointMax stays 0 and Update does nothing.
        pointMax = targets.Length;
        size = transform.localScale.x;  
        if (targets.Length != 0)
        {
            foreach (var item in targets)
            {
                if (transform.parent != null)
                {
                    // If a target were a child of this object it would move along with it and
                    // could never be reached.
                    item.parent=transform.parent;
                }
                else
                {
                    item.parent = null;
                }
            }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (pointMax > 0)
        {
            // Within 0.15 units the patroller counts as arrived and starts waiting.
            if (Vector3.Distance(transform.position, targets[point].position) > .15f)
            {
                Vector3 dir = new Vector3(targets[point].position.x - transform.position.x, targets[point].position.y - transform.position.y);
                rb2d.MovePosition(transform.position + dir.normalized * speed * Time.deltaTime);
                // For example, a target to the right gives a sign of +1, and with orientation -1
                // the x scale becomes -size.
                transform.localScale = new Vector3(size * Mathf.Sign(dir.x)*orientation, size, 1);
            }
            else
            {
                // A timer of 0 marks the first frame of arrival; both blocks run on that frame, so
                // deltaTime is added twice.
                if(timer == 0)
                {
                    timer += Time.deltaTime;
                }
                if (timer > 0)
                {
                    timer += Time.deltaTime;
                    if(timer>= delay[point])
                    {
                        point++;
                        // With three targets, index 2 wraps back to 0.
                        if (point > pointMax-1)
                        {
                            point = 0;
                        }
                        timer = 0;
                    }
                }
            }
        }
    }
}
