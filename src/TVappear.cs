/*
 * Hides both UI images at start and shows them once the key object is gone or inactive in the
 * hierarchy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TVappear : MonoBehaviour
{
    [Header("References")]
    public GameObject key;
    public Image image1;
    public Image image2;

   

    void Start()
    {
        //Visibility of both TV screens
        if (image1 != null)
        {
            image1.gameObject.SetActive(false); 
        }

        if (image2 != null)
        {
            image2.gameObject.SetActive(false); 
        }
    }

    void Update()
    {

        
        // Unity treats a destroyed object as equal to null, so this covers removal as well as
        // deactivation; nothing hides the images again.
        if (key == null || !key.activeInHierarchy)
        {
            
            if (image1 != null)
            {
                image1.gameObject.SetActive(true);
            }

            
            if (image2 != null)
            {
                image2.gameObject.SetActive(true);
            }

            
        }

        

    }
}
