/*
 * Serializable enum of three direction-change choices, numbered 0 to 2.
 */
using UnityEngine;






[System.Serializable]
public enum ChangeDirectionTo : int{
    ChangeOpposite = 0,
    ChangeLeft = 1,
    ChangeRight = 2
}
