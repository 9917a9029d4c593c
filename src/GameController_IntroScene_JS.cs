/*
 * Fades the intro scene's audio in from silence at 0.25 per second, so it reaches full volume
 * after about four seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class GameController_IntroScene_JS : MonoBehaviour
{
    private bool increaseVolume;

    public virtual void Start()
    {
        this.audio.volume = 0f;
        this.increaseVolume = true;
    }

    public virtual void Update()
    {
        if (this.increaseVolume && !(this.audio.volume > 1f))
            this.audio.volume = this.audio.volume + Time.deltaTime*0.25f;
    }
}
