/*
 * Plays this object's AudioSource when a player-tagged collider enters, unless the sound is
 * already playing, so re-entering does not restart it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class IndividualSound_Action_JS : MonoBehaviour
{
    public IndividualSound_Action_JS()
    {
    }
    public void OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.player)
        {
            if(!audio.isPlaying)
            audio.Play();
        }
    }
}
