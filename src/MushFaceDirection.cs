/*
 * Serializable enum of two facing directions, numbered 1 and 2.
 */
using UnityEngine;






[System.Serializable]
public enum MushFaceDirection : int{
    FaceLeft = 1,
    FaceRight = 2
}
