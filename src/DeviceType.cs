/*
 * Serializable enum of three device types, numbered 0 to 2.
 */
using UnityEngine;






[System.Serializable]
public enum DeviceType : int{
    Computer = 0,
    TouchDevice = 1,
    OUYA = 2
}
