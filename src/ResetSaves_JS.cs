/*
 * Erases every PlayerPrefs key when this object is clicked or a touch on it ends.
 */
using System;
using UnityEngine;

[Serializable]
public class ResetSaves_JS : MonoBehaviour
{
    public ResetSaves_JS()
    {
    }

    public virtual void OnTouchEnd()
    {
        PlayerPrefs.DeleteAll();
    }

    public virtual void OnMouseDown()
    {
        PlayerPrefs.DeleteAll();
    }

    public virtual void Main()
    {
    }
}
