/*
 * Serializable enum choosing a start (0) or end (1) level flower.
 */
using UnityEngine;






[System.Serializable]
public enum FlowerType : int{
    StartLevel = 0,
    EndLevel = 1
}
