/*
 * When a touch on this object ends, shows the loading camera object and then loads the named scene
 * by its name.
 */
using UnityEngine;

[System.Serializable]
public class LoadingScreenTips_JS : UnityEngine.MonoBehaviour
{
    public string levelToLoad;
    public UnityEngine.GameObject loadingCam;
    public LoadingScreenTips_JS()
    {
    }

    public virtual void OnTouchEnd()
    {
        this.loadingCam.SetActive(true);
        UnityEngine.Application.LoadLevel(this.levelToLoad);
    }

    public virtual void Main()
    {
    }
}
