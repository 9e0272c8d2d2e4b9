/*
 * Pressing Space loads the scene named in sceneToload and logs the name.
 */
using UnityEngine; 
using UnityEngine.SceneManagement;


public class ContextScriptts : MonoBehaviour
{
    
    public string sceneToload; 

    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // An empty or null name logs an error instead, so LoadScene is never called without a
            // target.
            if (!string.IsNullOrEmpty(sceneToload))
            {
                loadGameScene();
            }
            else
            {
                Debug.LogError("Scene to load is not set in the Inspector!");
            }
        }
    }

    
    void loadGameScene()
    {
        SceneManager.LoadScene(sceneToload); 
        Debug.Log("Loading scene: " + sceneToload);
    }
}
