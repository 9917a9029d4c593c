/*
 * Loads the scene named levelToLoad loadDelay seconds after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevel_JS : MonoBehaviour
{
    public float loadDelay;
    public string levelToLoad;

    public virtual void Start()
    {
        this.StartCoroutine(this.LoadNewScene());
    }

    public virtual System.Collections.IEnumerator LoadNewScene()
    {
        // The wait uses scaled time, and a delay of 0 still waits until the next frame.
        yield return new WaitForSeconds(this.loadDelay);
        Application.LoadLevel(this.levelToLoad);
    }
}
