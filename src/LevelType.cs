/*
 * Serializable enum choosing a Player (0) or Chopper (1) level type.
 */
using UnityEngine;






[System.Serializable]
public enum LevelType : int{
    Player = 0,
    Chopper = 1
}
