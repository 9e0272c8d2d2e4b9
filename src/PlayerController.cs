/*
 * Drives a rolling player body. FixedUpdate pushes the child Rigidbody with camera-relative input
 * force, while Update orbits the camera around the child sprite by mouse yaw and eases its height
 * with forward or back input. A Fall trigger, the R key, or StateMachine's Pop state sets
 * hasFallen, which stops movement and mouse control and leaves the camera only looking at this
 * transform. Once respawntimer runs down, velocity is cleared and the body is placed 0.5 units
 * above the highest-numbered checkpoint whose flag is set, each flag being raised by touching a
 * trigger with the matching tag.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 10f;
    public Transform cameraTransform;
    /// <summary>
    /// This offset is in yaw-rotated space around the sprite; the default puts the camera 1 up and
    /// 2.5 behind, and UpdateCameraOffsetY rewrites its y every frame.
    /// </summary>
    public Vector3 cameraOffset = new Vector3(0f, 1f, -2.5f);
    public float forwardOffset = -0.3f;
    public float backwardOffset = 1.7f;
    public float lerpSpeed = 5f;
    public float mouseSensitivity = 100f;
    /// <summary>
    /// Seconds between a fall and the respawn; after each respawn it is reset to 5, whatever the
    /// Inspector set.
    /// </summary>
    public float respawntimer = 5f;
    private Rigidbody rb;
    private SpriteRenderer spriteRenderer;
    private float cameraYaw;
    public bool hasFallen = false;
    private Vector3 fixedCameraPosition;
    public Transform player;


    public Transform Checkpoint1;
    public Transform Checkpoint2;
    public Transform Checkpoint3;
    public Transform Checkpoint4;
    public Transform Checkpoint5;
    public Transform Checkpoint6;
    /// <summary>
    /// Checkpoint1 starts true so a respawn always has a target; this class only ever sets these
    /// flags, never clears them.
    /// </summary>
    private bool checkpoint1 = true;
    private bool checkpoint2 = false;
    private bool checkpoint3 = false;
    private bool checkpoint4 = false;
    private bool checkpoint5 = false;
    private bool checkpoint6 = false;

    void Start()
    {
      
        // Both components are looked up on this object or its children; Update and FixedUpdate use
        // rb without a null check.
        rb = GetComponentInChildren<Rigidbody>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>(); 
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void Update()
    {
        // The number-key teleports are checked every frame, even while fallen.
        DebugCheckpoints();
        if (Input.GetKeyDown(KeyCode.R))
        {
            hasFallen = true;
        }


        if (!hasFallen)
        {
            RotateCameraWithMouse(); 
            UpdateCameraOffsetY(); 
        }
        else
        {
            // While fallen, the camera stays where it is and only turns to keep this transform in
            // view.
            cameraTransform.LookAt(transform.position);
        }

      

        if (hasFallen)
        {
            // Starting from 5, the respawn below fires when the timer reaches 0.1, so after about
            // 4.9 s of accumulated frame time.
            respawntimer -= Time.deltaTime;

            if (respawntimer <= 0.1f)
            {
                rb.linearVelocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;
                // The rotation always comes from Checkpoint1, whichever checkpoint supplies the
                // position.
                player.rotation = Checkpoint1.rotation;

                hasFallen = false;
                respawntimer = 5f;

                // The flags are checked from 6 down, so the highest one set wins; for example,
                // with flags 1, 2 and 4 set, the body respawns at Checkpoint4.
                if (checkpoint6)
                {
                    rb.position = Checkpoint6.position + new Vector3(0, 0.5f, 0);

                }else if (checkpoint5)
                {
                    rb.position = Checkpoint5.position + new Vector3(0, 0.5f, 0);
                }else if (checkpoint4)
                {
                    rb.position = Checkpoint4.position + new Vector3(0, 0.5f, 0);
                }
                else if (checkpoint3)
                {
                    rb.position = Checkpoint3.position + new Vector3(0, 0.5f, 0);
                } else if (checkpoint2)
                {
                    rb.position = Checkpoint2.position + new Vector3(0, 0.5f, 0);
                }
                else if (checkpoint1)
                {
                    rb.position = Checkpoint1.position + new Vector3(0, 0.5f, 0);
                }


            }
        }
    }

    void FixedUpdate()
    {
        if (!hasFallen)
        {
            MovePlayer();
        }
    }

    void RotateCameraWithMouse() 
    {
        // Example: a mouse axis of 0.5 at sensitivity 100 and a 0.016 s frame adds about 0.8
        // degrees of yaw.
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;

        cameraYaw += mouseX; 
        cameraTransform.rotation = Quaternion.Euler(0f, cameraYaw, 0f); 

        // Without a SpriteRenderer, only the camera's rotation changes and its position stays put.
        if (spriteRenderer != null)
        {
            
            Vector3 spriteCenter = spriteRenderer.bounds.center;

            
            // The offset is turned by yaw only; for example, at yaw 90 the offset (0, 1, -2.5)
            // becomes about (-2.5, 1, 0) from the sprite center.
            cameraTransform.position = spriteCenter + (cameraTransform.rotation * cameraOffset);

            
            cameraTransform.LookAt(spriteCenter);
        }
    }
    void UpdateCameraOffsetY() 
    {
        float targetOffsetY;

        // Forward input lowers the target to forwardOffset, backward input raises it to
        // backwardOffset, and no input settles it at 1.
        if (Input.GetAxis("Vertical") > 0) 
        {
            targetOffsetY = forwardOffset; 
        }
        else if (Input.GetAxis("Vertical") < 0) 
        {
            targetOffsetY = backwardOffset; 
        }
        else 
        {
            targetOffsetY = 1f;
        }

        // Each frame covers a fraction of the gap: at 60 fps the factor is 5/60 ≈ 0.083, so moving
        // from 1 toward -0.3 the first step lands near 0.89.
        cameraOffset.y = Mathf.Lerp(cameraOffset.y, targetOffsetY, Time.deltaTime * lerpSpeed);
    }

    void MovePlayer()
    {
        float horizontal = Input.GetAxis("Horizontal"); 
        float vertical = Input.GetAxis("Vertical");

        // The camera axes are flattened onto the ground plane and renormalized, so camera pitch
        // doesn't tilt the force.
        Vector3 forward = cameraTransform.forward;
        forward.y = 0; 
        forward.Normalize();

        
        Vector3 right = cameraTransform.right;
        right.y = 0; 
        right.Normalize();

       
        // Normalizing gives diagonal input the same strength as straight input, and any nonzero
        // input gives full strength; zero input stays zero.
        Vector3 movement = (forward * vertical + right * horizontal).normalized;

        // This uses the default ForceMode.Force on every physics step, so speed acts as a force
        // and not as a velocity limit.
        rb.AddForce(movement * speed);
    }

  
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Fall")) 
        {
            hasFallen = true;

         
            LockCameraPosition();
        }

        // Touching an earlier checkpoint later doesn't lower the later flags, so respawn keeps
        // using the highest one reached.
        if (other.CompareTag("Checkpoint1"))
        {
            checkpoint1 = true;
        }

        if (other.CompareTag("Checkpoint2"))
        {
            checkpoint2 = true;
        }

        if (other.CompareTag("Checkpoint3"))
        {
            checkpoint3 = true;
        }

        if (other.CompareTag("Checkpoint4"))
        {
            checkpoint4 = true;
        }

        if (other.CompareTag("Checkpoint5"))
        {
            checkpoint5 = true;
        }

        if (other.CompareTag("Checkpoint6"))
        {
            checkpoint6 = true;
        }
    }

    void LockCameraPosition()
    {
        fixedCameraPosition = cameraTransform.position;
        cameraTransform.position = fixedCameraPosition;
    }
   

    void DebugCheckpoints()
    {

        // The else-if chain allows one teleport per frame; setting rb.position doesn't change
        // velocity, so the body keeps its motion.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            rb.position = Checkpoint1.position + new Vector3(0, 0.5f, 0);

        }

        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            rb.position = Checkpoint2.position + new Vector3(0, 0.5f, 0);

        }

        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            rb.position = Checkpoint3.position + new Vector3(0, 0.5f, 0);

        }

        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            rb.position = Checkpoint4.position + new Vector3(0, 0.5f, 0);

        }

        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            rb.position = Checkpoint5.position + new Vector3(0, 0.5f, 0);

        }

        else if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            rb.position = Checkpoint6.position + new Vector3(0, 0.5f, 0);

        }

            

    }




}
