/*
 * Moves a bubble driven by a Rigidbody2D using Input System callbacks. MoveDirection stores a
 * horizontal direction and Bubble builds up an upward kick, and Update uses both each frame to set
 * the velocity. Update also keeps a gauge, BforceCurrent, that rises with each kick and drains
 * over time, and it scales the transform from that gauge. Trigger contacts, chosen by tag, reload
 * the scene, collect coins through the GameManager on the main camera, or record a score through
 * ScoreManager and load another scene one second later. Start must run first because it fetches
 * the Rigidbody2D, PlayerInput and ScoreManager from this same GameObject.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class BubbleMovement : MonoBehaviour
{
    [SerializeField]
    private float Xspeed =5;
    [SerializeField]
    private float Yspeed = 5;
    [SerializeField]
    private float Bforce;
    [SerializeField]
    private float BforceCurrent;
    [SerializeField]
    private float BforceMax;
    [SerializeField]
    private float BforceAcc;
    [SerializeField]
    private float size;
    [SerializeField]
    private float Maxsize;
    private Rigidbody2D rb2d;
    private PlayerInput player;
    private float xDir;
    public ScoreManager score;
    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        player = GetComponent<PlayerInput>();
        player.ActivateInput();
        xDir = 0;
        // This replaces any Inspector assignment with the ScoreManager on this same GameObject.
        score = GetComponent<ScoreManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (xDir != 0)
        {
            // Both branches below assign the same value, so the final speed is xDir * Xspeed; for
            // example xDir 1 and Xspeed 5 give 5.
            rb2d.linearVelocityX = xDir * Xspeed + rb2d.linearVelocityY;
            if (rb2d.linearVelocityY > 0)
            {
                rb2d.linearVelocityX = xDir * Xspeed;
            }
            else
            {
                rb2d.linearVelocityX = xDir * Xspeed;
            }
        }
        else
        {
            // Mathf.Lerp clamps t to 0..1, so a t of 5 returns the target 0 and horizontal motion
            // stops in a single frame.
            rb2d.linearVelocityX =Mathf.Lerp(rb2d.linearVelocityX, 0, 5);
        }

        // A kick stored by Bubble is used once here: it is added to the upward velocity and to the
        // gauge, then cleared.
        if (Bforce > 0)
        {
            BforceCurrent += Bforce;
            if (BforceCurrent > BforceMax)
            {
                BforceCurrent = BforceMax;
            }
            rb2d.linearVelocityY += Bforce;
            Bforce = 0;
        }
        else
        {
            // With no kick pending the bubble sinks, losing BforceAcc/2 of velocity per second,
            // with the fall speed capped at 7.
            rb2d.linearVelocityY -= BforceAcc * .5f * Time.deltaTime;
            if (rb2d.linearVelocityY < -7)
            {
                rb2d.linearVelocityY = -7;
            }
        }
        // The gauge drains at 1.3 * BforceAcc per second, so BforceAcc 10 removes 13 per second,
        // and it stops at 0.
        BforceCurrent -= BforceAcc*1.3f*Time.deltaTime;
        if (BforceCurrent < 0)
        {
            BforceCurrent = 0;
        }
        // A gauge of 0 gives a scale of 0.32, and a gauge of 7 gives size 2, which is a scale of
        // 0.64.
        size = 1 + BforceCurrent / 7;
        transform.localScale = new Vector3(size*.32f, size*.32f, 1);
    }

    public void MoveDirection(InputAction.CallbackContext context)
    {
        // Every phase other than performed, including canceled on release, clears the direction.
        if (context.performed)
        {
            Vector2 dir = context.ReadValue<Vector2>();
            xDir = dir.x;
            
        }
        else
        {
            xDir = 0;
        }
    }
    public void Bubble(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            float newBforce = context.ReadValue<float>();
            // For example, a value of 1 with BforceAcc 3 adds 3. Presses that arrive before Update
            // uses the kick add up, up to the BforceMax cap.
            Bforce += newBforce * BforceAcc;
            if (Bforce > BforceMax)
            {
                Bforce = BforceMax;
            }
        }
        if (context.canceled)
        {
            // Releasing the button drops any kick that Update has not yet used.
            Bforce = 0;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "puas")
        {
            // The reload is scheduled before the bubble is hidden, and the object itself is
            // destroyed after one second.
            Invoke("ResetLevel", 1);
            gameObject.SetActive(false);
            Destroy(gameObject,1);
        }
        if (collision.tag == "Proyectil")
        {
            Invoke("ResetLevel", 1);
            gameObject.SetActive(false);
            // The projectile is destroyed here, while the bubble is only hidden.
            Destroy(collision.gameObject);
            Debug.Log("col");
        }
        if (collision.tag == "coins")
        {
            // A coin with no Coins component awards nothing but is still destroyed.
            if (collision.GetComponent<Coins>()!=null)
            {
                Camera.main.GetComponent<GameManager>().TakeCoins(collision.GetComponent<Coins>().Value);
            }
            Destroy(collision.gameObject);
        }
        if (collision.tag == "nivel1")
        {
            // Points are floored to an int and saved with level number 1.
            score.NewScore(Mathf.FloorToInt(Camera.main.GetComponent<GameManager>().Points),1);
            Invoke("next", 1);
        }
        if (collision.tag == "nivel2")
        {
            score.NewScore(Mathf.FloorToInt(Camera.main.GetComponent<GameManager>().Points), 2);
            Invoke("nextintro", 1);
        }
    }

    /// <summary>
    /// next, nextintro and ResetLevel are called by name through Invoke, so renaming any of them
    /// breaks those calls.
    /// </summary>
    public void next()
    {
        SceneManager.LoadScene("Level 2");
    }
    public void nextintro()
    {
        SceneManager.LoadScene("intro");
    }
    public void ResetLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Debug.Log(SceneManager.GetActiveScene().name);
    }


}
