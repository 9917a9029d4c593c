/*
 * Shows the seconds since this object started, to two decimal places, in its GUIText, refreshed
 * every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Timer_For_Intro : MonoBehaviour
{
    protected float timer;

    public Timer_For_Intro()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        timer += Time.deltaTime;
        guiText.text = timer.ToString("f2");
    }

    public virtual void Main()
    {
    }
}
