/*
 * Holds one scene's music settings, read by the persistent music player: whether to play, and
 * which clip.
 */
using System;
using UnityEngine;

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
