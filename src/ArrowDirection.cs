/*
 * Serializable enum of six arrow directions, numbered 1 to 6.
 */
using UnityEngine;






[System.Serializable]
public enum ArrowDirection : int{
    RightDwn = 1,
    Right = 2,
    RightUp = 3,
    LeftDwn = 4,
    Left = 5,
    LeftUp = 6
}
