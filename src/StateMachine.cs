/*
 * Picks an animation state for the player ball each frame from its Rigidbody speed, wall hits and
 * the Popped flag on CollisionForwarder. Update runs one Do method for the current state, and
 * those methods call SwitchState, which clears every Animator bool before setting the new state's
 * one. Idle turns to Idle2 after about 4.9 s, motion above movementThreshold leads to Move, a Wall
 * collision forces Bump, and Pop hands off to PlayerController's fall and respawn before returning
 * to Move. Fall sets no bool, and nothing here switches to it.
 */
using UnityEngine;


public class StateMachine : MonoBehaviour
{
    private enum State
    {
        Idle,
        Idle2,
        Move,
        Fall,
        Pop,
        Bump

    }
    [SerializeField] private Animator playerAnim;

    private State currentState;
    public Rigidbody rb;
    public GameObject particletrail;
    public CollisionForwarder Ball;
    public PlayerController playerController;


    /// <summary>
    /// Each timer runs only while its state is active and goes back to this value when the state is
    /// left.
    /// </summary>
    private float idletimer = 5f;
    private float BumpTimer = 0.5f;

    [SerializeField] private float movementThreshold = 0.1f;
    public int AdditionNumberMovement = 8;

    private bool didpop = false;

    void Start()
    {
        SwitchState(State.Idle);
        // The trail starts hidden; DoMove shows it above speed 3.
        particletrail.SetActive(false);

    }

    void Update()
    {
        print(currentState);
        switch (currentState)
        {
            case State.Idle:
                DoIdle();
                break;

            case State.Idle2:
                DoIdle2();
                break;
         
            case State.Move:
                DoMove();
                break;

            case State.Pop:
                DoPop();
                break;

            case State.Bump:
                DoBump();
                break;
            case State.Fall:
                break; 

        }

    }

    void SwitchState(State newState)
    {
        // Clearing first leaves exactly one bool true after each switch, or none for Fall.
        ResetAllAnimationBools();

        switch (newState)
        {
            case State.Idle:
                playerAnim.SetBool("Idle", true);
                break;
            case State.Bump:
                playerAnim.SetBool("Bump", true);
                break;
            case State.Move:
                playerAnim.SetBool("Move", true);
                break;
            case State.Idle2:
                playerAnim.SetBool("Idle2", true);
                break;
            case State.Pop:
                playerAnim.SetBool("Pop", true);
                break;
        }
        currentState = newState; 
    }

    void ResetAllAnimationBools()
    {
        playerAnim.SetBool("Idle", false);
        playerAnim.SetBool("Bump", false);
        playerAnim.SetBool("Move", false);
        playerAnim.SetBool("Idle2", false);
        playerAnim.SetBool("Pop", false);
    }

    private void DoIdle()
    {
        // The guard stops the countdown once it reaches zero, so at most one subtraction takes it
        // below zero.
        if (idletimer > 0)
        {
            idletimer -= Time.deltaTime;
        }

        // Motion is checked before the timeout, so a moving ball goes to Move even on the frame
        // the timer runs out.
        if (rb.linearVelocity.magnitude > movementThreshold)
        {

            SwitchState(State.Move);
            
            idletimer = 5f;
            return;

        }

        // At 60 fps (deltaTime ≈ 0.0167), a timer starting at 5 reaches 0.1 after about 294
        // frames.
        if (idletimer <= 0.1f)
        {
            SwitchState(State.Idle2);

            idletimer = 5f;
        }

    }

    private void DoIdle2()
    {
        // Idle2 has no timer and holds until speed exceeds movementThreshold.
        if (rb.linearVelocity.magnitude > movementThreshold)
        {

            SwitchState(State.Move);

            idletimer = 5f;
        }
    }

    void DoMove()
    {
        // Speed 3 is a separate limit from movementThreshold (default 0.1), so between the two the
        // state is Move with no trail.
        if(rb.linearVelocity.magnitude > 3)
        {
            particletrail.SetActive(true);
        }
        else
        {
            particletrail.SetActive(false);
        }

        // Move ends at the same movementThreshold that starts it.
        if (rb.linearVelocity.magnitude <= movementThreshold)
        {
            SwitchState(State.Idle);
            particletrail.SetActive(false);
            return;
        }
        // Reached while still moving, because the slow-down check returns first.
        if (Ball.Popped)
        {
            // Once in Pop, DoMove no longer runs, so Popped isn't read again until Pop returns to
            // Move.
            SwitchState(State.Pop);
            
        }
    }

    void DoBump()
    {
        // The timer runs from 0.5 down to 0.1, so Bump holds for about 0.4 s whatever the speed.
        if (BumpTimer > 0)
        {
            BumpTimer -= Time.deltaTime;
        }

        // After that hold, these two checks cover every speed: at or below movementThreshold goes
        // to Idle, above it goes to Move.
        if (rb.linearVelocity.magnitude <= movementThreshold && BumpTimer <= 0.1f)
        {
            SwitchState(State.Idle);
            BumpTimer = 0.5f;
            return;

        }

        if (rb.linearVelocity.magnitude > movementThreshold && BumpTimer <= 0.1f)
        {
            SwitchState(State.Move);
            BumpTimer = 0.5f;
            
        }
    }
    void DoPop()
    {
        // didpop makes the fall request fire once. Set every frame, hasFallen would undo
        // PlayerController's clear at respawn, and Pop would never end.
        if (!didpop)
        {
            playerController.hasFallen = true;
            didpop = true;
        }


        // The state returns to Move, not Idle; if the ball is still, DoMove's slow-down check
        // sends it to Idle on the next frame.
        if (!playerController.hasFallen)
        {
            SwitchState(State.Move);
            didpop = false;
        }

    }

    /// <summary>
    /// Called from CollisionForwarder's collision event. A Wall hit switches to Bump from any
    /// state, Pop included, and clears didpop. Hitting a wall again during Bump doesn't restart
    /// BumpTimer.
    /// </summary>
    public void HandleCollision(Collision collision)
    {
        if (collision.gameObject.CompareTag("Wall"))
        {

            SwitchState(State.Bump);
            didpop = false;
        }
    }

}
