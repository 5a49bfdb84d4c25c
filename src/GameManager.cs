/*
 * Keeps a running point total that TakeCoins raises, and each late frame shows it in the score
 * text padded with leading zeros to four digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
   public float Points;
   [SerializeField]
   Text score;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Only totals from 0 to 9999 update the text, so 42 shows as 0042, while a negative total
        // or one above 9999 leaves the previous text unchanged.
        if(score != null)
        {
            if(Points == 0)
            {
                score.text = "0000";

            }else
                if(Points > 0 && Points <= 9)
            {
                score.text = "000" + Points;
            }else
                
                if(Points > 9 && Points <= 99)
            {
                score.text = "00" + Points;
            }else
                if(Points > 99 && Points <= 999)
            {
                score.text = "0" + Points; 
            } else
                if (Points > 999 && Points <= 9999)
            {
                score.text = "" + Points;
            }
        }
    }
    public void TakeCoins(float p)
    {
        Points += p;
    }
}
