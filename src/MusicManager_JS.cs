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
/// Scene-local settings read by the persistent music player when a level loads.
/// </summary>
[Serializable]
public class MusicManager_JS : MonoBehaviour
{
    public bool playIndexMusic;
    public AudioClip musicToPlay;

    public MusicManager_JS()
    {
        playIndexMusic = true;
    }

    public virtual void Main()
    {
    }
}
