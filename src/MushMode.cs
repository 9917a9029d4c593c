/*
 * Serializable enum of two walking modes, numbered 1 and 2.
 */
using UnityEngine;






[System.Serializable]
public enum MushMode : int{
    WalkChase = 1,
    WalkShoot = 2
}
