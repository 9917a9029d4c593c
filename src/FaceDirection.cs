/*
 * Serializable enum of three facing directions, numbered 0 to 2.
 */
using UnityEngine;






[System.Serializable]
public enum FaceDirection : int{
    FaceLeft = 0,
    FaceRight = 1,
    FaceFront = 2
}
