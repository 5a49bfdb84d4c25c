using UnityEngine;

/// <summary>
/// Empty behaviour that adds nothing beyond being attached.
/// </summary>
public class pressAny : MonoBehaviour
{
    // Start is called before the first frame update
  
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
