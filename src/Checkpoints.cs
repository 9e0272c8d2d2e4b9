using UnityEngine;


/// <summary>
/// Empty behaviour. Checkpoint progress is tracked by PlayerController through trigger tags
/// instead.
/// </summary>
public class Checkpoints : MonoBehaviour
{
    // Start is called before the first frame update
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
