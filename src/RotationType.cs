/*
 * Serializable enum of four rotation kinds, half or full, side or front.
 */
using UnityEngine;






[System.Serializable]
public enum RotationType : int{
    HalfRotation_Side = 1,
    FullRotation_Side = 2,
    HalfRotation_Front = 3,
    FullRotation_Front = 4
}
