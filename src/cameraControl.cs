/*
 * Makes the camera follow target in LateUpdate, so it moves after objects are moved in Update. It
 * eases toward the target's x and y while keeping its own z, and it cannot rise above limit.
 * ResetLevel is an Input System callback.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class cameraControl : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private float limit;
    // Start is called before the first frame update
    void Start()
    {

    }

    void LateUpdate()
    {
        if (target != null)
        {
            // At 60 fps, t is about 0.083, so the camera closes about 8% of the remaining gap each
            // frame.
            transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x, target.position.y, transform.position.z), 5 * Time.deltaTime);
            if (transform.position.y > limit)
            {
                transform.position = new Vector3(transform.position.x, limit, transform.position.z);
            }
        }
    }
    public void ResetLevel(InputAction.CallbackContext context)
    {
        // Only the performed phase reloads the active scene.
        if (context.performed)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            Debug.Log(SceneManager.GetActiveScene().name);
        }
    }

}
