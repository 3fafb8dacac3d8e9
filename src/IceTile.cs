/*
 * Turns a trigger area into ice. A collider tagged Player is put into the sliding state on
 * entering, and is set back to walking on leaving.
 */
using UnityEngine;

public class IceTile : MonoBehaviour
{
    private Rigidbody2D myRigidBody;
    private Vector3 change;

    private void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<PlayerController>().currentState = PlayerState.sliding;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<PlayerController>().currentState = PlayerState.walk;
            // Zeroing the velocity stops the player from carrying leftover sliding momentum off
            // the ice.
            other.attachedRigidbody.velocity = Vector3.zero;
        }
    }

  
}
