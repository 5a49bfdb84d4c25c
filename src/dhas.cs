using UnityEngine;

public class dhas : MonoBehaviour
{
  public SpriteRenderer ashashash;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shifts the texture left each frame, so scroll speed depends on frame rate.
        ashashash.material.mainTextureOffset = new Vector2(ashashash.material.mainTextureOffset.x - 0.005f, 0);
        
    }
}
