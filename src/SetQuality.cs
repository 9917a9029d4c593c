/*
 * Serializable enum of four quality levels, numbered 1 to 4.
 */
using UnityEngine;






[System.Serializable]
public enum SetQuality : int{
    NotBad = 1,
    Good = 2,
    Perfect = 3,
    Insane = 4
}
