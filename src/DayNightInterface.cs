/*
 * Lets a component gather its parts once, then react to a time value.
 */
using UnityEngine;

[ExecuteInEditMode]
public interface DayNightInterface 
{
    void GetComponent();
    void SetParameter(float time);
}
