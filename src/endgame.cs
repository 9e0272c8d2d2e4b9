/*
 * Loads sceneName when E is pressed while a collider tagged Player is inside this trigger, tracked
 * through the enter and exit events.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class endgame : MonoBehaviour
{
    [Header("Scene Settings")]
    public string sceneName = "End"; 

    private bool playerInTrigger = false;

    private void Update()
    {
        if (playerInTrigger && Input.GetKeyDown(KeyCode.E))
        {
            SceneManager.LoadScene(sceneName);
        }
    }

    
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInTrigger = true;
           
        }
        else
        {
           
            // A non-player collider only logs and leaves playerInTrigger unchanged.
            Debug.Log("Non-player object entered the trigger.");
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Leaving clears the flag, so E works only while the player is inside the trigger.
            playerInTrigger = false;
           
        }
    }
}
