/*
 * Pressing Space loads the scene named in sceneToLoad and logs it; an empty or null name logs an
 * error and loads nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class StoryScript : MonoBehaviour
{

    public string sceneToLoad;

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (!string.IsNullOrEmpty(sceneToLoad))
            {
                LoadGameScene();
            }
            else
            {
                Debug.LogError("Scene to load is not set in the Inspector!");
            }
        }
    }


    /// <summary>
    /// Reached only through the non-empty check in Update.
    /// </summary>
    void LoadGameScene()
    {
        SceneManager.LoadScene(sceneToLoad);
        Debug.Log("Loading scene: " + sceneToLoad);
    }
}
