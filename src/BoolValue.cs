/*
 * Wraps one bool in a ScriptableObject so scripts can share it, as with isDay.
 */
using UnityEngine;

public class BoolValue : ScriptableObject
{
    public bool RuntimeValue;
}
