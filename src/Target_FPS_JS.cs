/*
 * At start, asks Unity to run at targetFPS frames per second, 60 unless changed.
 */
using System;
using UnityEngine;

[Serializable]
public class Target_FPS_JS : MonoBehaviour
{
    public int targetFPS;

    public Target_FPS_JS()
    {
        this.targetFPS = 60;
    }

    public virtual void Start()
    {
        Application.targetFrameRate = this.targetFPS;
    }
}
