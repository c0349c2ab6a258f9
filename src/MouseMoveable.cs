/*
 * Empty marker component that the editor adds to objects to make them selectable and draggable.
 */
using UnityEngine;

public class MouseMoveable : MonoBehaviour 
{
}
