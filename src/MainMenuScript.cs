/*
 * Maps menu keys to scenes: Space loads sceneToLoad, C loads sceneToLoad2 and T loads
 * sceneToLoad3, and each load logs the chosen name.
 */
using UnityEngine;

using UnityEngine.SceneManagement; 

public class MainMenuScript : MonoBehaviour
{
    // Name of the scene to load
    public string sceneToLoad = "Blockout";
    /// <summary>
    /// These defaults apply only until the Inspector gives the component other values.
    /// </summary>
    public string sceneToLoad2 = "Credits";
    public string sceneToLoad3 = "Story";


    // Update is called once per frame
    void Update()
    {
        // Check if the spacebar is pressed
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // The three checks are separate ifs rather than else-ifs, so if several of these keys
            // go down in one frame, each matching LoadScene call is made in turn.
            LoadGameScene();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            LoadGameScene2();
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            LoadGameScene3();
        }
    }

    
    void LoadGameScene()
    {
        SceneManager.LoadScene(sceneToLoad); 
        Debug.Log("Loading scene: " + sceneToLoad);
    }

    void LoadGameScene2()
    {
        SceneManager.LoadScene(sceneToLoad2);
        Debug.Log("Loading scene: " + sceneToLoad2);
    }

    void LoadGameScene3()
    {
        SceneManager.LoadScene(sceneToLoad3);
        Debug.Log("Loading scene: " + sceneToLoad3);
    }
}
