/*
 * Prepares the title scene by restoring time scale and volume and hiding the play button. It shows
 * the button once the scene camera drops below y 7.5.
 */
using System;
using UnityEngine;

[Serializable]
public class IndexSceneManager_JS : MonoBehaviour
{
    public GameObject playButton;
    public Transform sceneCamera;

    public virtual void Start()
    {
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        if (playButton)
            playButton.SetActive(false);
    }

    public virtual void Update()
    {
        // Checked every frame, and nothing here hides the button again once it is shown.
        if (sceneCamera)
            if (!(sceneCamera.position.y >= 7.5f))
                playButton.SetActive(true);
    }
}
