/*
 * Serializable enum choosing all icons (0) or carrot icon (1).
 */
using UnityEngine;






[System.Serializable]
public enum CheckIcons : int{
    AllIcons = 0,
    CarrotIcon = 1
}
