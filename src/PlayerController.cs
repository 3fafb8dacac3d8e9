/*
 * Holds only the walker's state, which the tests expect the ice's trigger handlers to change.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PlayerState currentState;
}
