using UnityEngine;

public class Coins : MonoBehaviour
{
    // Points that BubbleMovement hands to GameManager.TakeCoins when the coin is taken.
    public float Value;
}
