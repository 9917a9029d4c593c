/*
 * Clicking this object's collider loads the scene at build index leveToLoad.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelButton_JS : MonoBehaviour
{
    public int leveToLoad;

    public virtual void OnMouseDown()
    {
        Application.LoadLevel(this.leveToLoad);
    }
}
