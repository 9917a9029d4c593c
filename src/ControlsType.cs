/*
 * Serializable enum choosing joystick (0) or buttons (1) as the control type.
 */
using UnityEngine;






[System.Serializable]
public enum ControlsType : int{
    joystick = 0,
    buttons = 1
}
