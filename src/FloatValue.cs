/*
 * Wraps one float in a ScriptableObject; time and numberofDays are shared this way.
 */
using UnityEngine;

public class FloatValue : ScriptableObject
{
    public float RuntimeValue;
}
