using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
  public SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shifts the texture left each frame, so scroll speed depends on frame rate.
        spriteRenderer.material.mainTextureOffset = new Vector2(spriteRenderer.material.mainTextureOffset.x - 0.005f, 0);
        
    }
}
