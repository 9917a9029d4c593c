/*
 * Serializable enum choosing an Open (0) or Close (1) start state.
 */
using UnityEngine;






[System.Serializable]
public enum StartState : int{
    Open = 0,
    Close = 1
}
