/*
 * When a trigger tagged Key is entered, destroys that key object and also the door object if one
 * is assigned.
 */
using UnityEngine;

public class KeyCollect : MonoBehaviour

{
    [Header("References")]
    public GameObject door;


    private void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Key"))
        {
            // Destroy the key
            Destroy(other.gameObject);

            
            if (door != null)
            {
                Destroy(door);

            }
        }
    }
  }
