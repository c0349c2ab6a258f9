/*
 * Switches its GameObject and all children off as soon as it wakes.
 */
using UnityEngine;

public class DeactivateOnAwake : MonoBehaviour 
{
    void Awake()
    {
        gameObject.SetActiveRecursively(false);
    }
}
