/*
 * Serializable enum choosing fullHd (0) or halfHd (1) resolution.
 */
using UnityEngine;






[System.Serializable]
public enum ScreenResolution : int{
    fullHd = 0,
    halfHd = 1
}
