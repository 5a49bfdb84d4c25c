/*
 * Fires projectiles on a timer that is kept in step with an Animator. timeShoot counts up to
 * ShootDelay, then sets the "Attack" trigger and starts again from zero. While the "Shoot" state
 * plays, one proPrefab is spawned here after half the clip length, and shooted blocks repeats
 * until that state ends.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
    [SerializeField]
    private GameObject proPrefab;

    [SerializeField]
    private float ShootDelay;
    public float timeShoot;

    [SerializeField]
    private Animator anim;
    private bool shooted;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (timeShoot < ShootDelay)
        {
            timeShoot += Time.deltaTime;
        }

        if (timeShoot >= ShootDelay)
        {
            anim.SetTrigger("Attack");
            // From here on, timeShoot also measures the time since the trigger, which the
            // half-clip check depends on.
            timeShoot = 0;
        }

        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot"))
        {
            if (timeShoot > anim.GetCurrentAnimatorStateInfo(0).length / 2 && shooted == false)
            {
                 Instantiate(proPrefab,transform.position,Quaternion.identity);
                shooted = true;
            }
        }
        else
        {
            shooted = false;
        }
    }
}
