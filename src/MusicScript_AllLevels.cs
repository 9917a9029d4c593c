/*
 * Plays background music from one object that survives scene loads, taking its orders from a
 * MusicManager object in each scene. Start applies the first scene's play flag and fades in. On
 * each later load, CheckMusicManager swaps in that scene's clip if it differs, restarts the fade
 * from silence, then plays or stops. Update records the playback position every frame, so a reload
 * that keeps the same clip resumes where it was.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicScript_AllLevels : MonoBehaviour
{
    protected float currentMusicTime;
    protected bool shouldPlayMusic;
    protected bool isPlaying;
    protected GameObject musicManager;
    protected MusicManager_JS musicManagerScr;
    protected AudioClip musicManagerSound;
    protected bool increaseVolume;

    public MusicScript_AllLevels()
    {
    }

    public virtual void Awake()
    {
        musicManager = GameObject.Find("MusicManager");
        if (musicManager)
        {
            musicManagerScr = (MusicManager_JS)musicManager.GetComponent(typeof(MusicManager_JS));
        }
        isPlaying = true;
    }

    public virtual void Start()
    {
        // Keeps this object and its AudioSource across scene loads so the music is not cut off.
        DontDestroyOnLoad(gameObject);
        if (musicManager)
        {
            // shouldPlayMusic starts false, so without a MusicManager in the first scene the music
            // stays stopped.
            shouldPlayMusic = musicManagerScr.playIndexMusic;
        }
        if (shouldPlayMusic)
        {
            PlayMusic();
            IncreaseVolume();
        }
        else
        {
            if (!shouldPlayMusic)
            {
                StopMusic();
            }
        }
    }

    public virtual void Update()
    {
        currentMusicTime = audio.time;
        if (increaseVolume)
        {
            // At 0.25 per second, the fade from silence to full volume takes about four seconds.
            audio.volume += Time.deltaTime * 0.25f;
        }
        // AudioSource clamps volume to 1, so the sum lands exactly on 1 and ends the fade.
        if (audio.volume == 1)
        {
            increaseVolume = false;
        }
    }

    public virtual void OnLevelWasLoaded(int lvl)
    {
        CheckMusicManager();
        // Restores the playback time saved in the last Update before the load (0 for a new clip),
        // since Play() below starts again from the beginning.
        audio.time = currentMusicTime;
    }

    public virtual void CheckMusicManager()
    {
        musicManager = GameObject.Find("MusicManager");
        if (musicManager)
        {
            musicManagerScr = (MusicManager_JS)musicManager.GetComponent(typeof(MusicManager_JS));
            musicManagerSound = musicManagerScr.musicToPlay;
            if (musicManagerSound && musicManagerSound != audio.clip)
            {
                audio.clip = musicManagerSound;
                // A new clip starts from its beginning, not at the old clip's time.
                currentMusicTime = 0;
                IncreaseVolume();
            }
        }
        // With no MusicManager in this scene, the choice made for an earlier level stands.
        if (musicManagerScr)
        {
            shouldPlayMusic = musicManagerScr.playIndexMusic;
        }
        if (shouldPlayMusic)
        {
            PlayMusic();
        }
        else
        {
            if (!shouldPlayMusic)
            {
                StopMusic();
            }
        }
    }

    public virtual void IncreaseVolume()
    {
        // Starts each fade from silence; Update then raises the volume until it reaches 1.
        audio.volume = 0;
        increaseVolume = true;
    }

    public virtual void PlayMusic()
    {
        isPlaying = true;
        audio.Play();
    }

    public virtual void StopMusic()
    {
        isPlaying = false;
        audio.Stop();
    }

    public virtual void Main()
    {
    }
}
