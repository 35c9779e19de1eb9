/*
 * Lists the axis modes a joystick can be set to.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum JoystickMode
{
    AllAxis, 
    Horizontal,
    Vertical
}
