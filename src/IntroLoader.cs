using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroLoader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Loads the scene every frame it runs, so this object only exists to leave for that scene.
        SceneManager.LoadScene("intro");
    }
}
