/*
 * Forwards collisions on this object to the assigned StateMachine. It also holds Popped true while
 * a collider tagged Spike is inside its trigger, which StateMachine reads during Move.
 */
using UnityEngine;

public class CollisionForwarder : MonoBehaviour
{
    public StateMachine stateMachine;
    public bool Popped;
    private void OnCollisionEnter(Collision collision)
    {
        stateMachine.HandleCollision(collision);
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Spike"))
        {
            Popped = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {

        if (other.gameObject.CompareTag("Spike"))
        {
            Popped = false;

        }
    }
}
