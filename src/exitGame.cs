using UnityEngine;

public class exitGame : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.F))
        {
            QuitGame();
        }
    }
    
    void QuitGame()
    {
        Debug.Log("Quitting the game...");
        // Application.Quit does nothing in the editor, so only the log shows there.
        Application.Quit();
    }
}
