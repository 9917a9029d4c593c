using System;
#pragma warning disable 219
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable 108
#pragma warning disable 162
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Wipes all PlayerPrefs data on a touch or a mouse click; there is no confirmation step.
/// </summary>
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
