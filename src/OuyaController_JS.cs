/*
 * Sets a full-screen resolution at Start and switches between 1920x1080 and 1280x720 each time the
 * "Switch Resolution" button is pressed. SwitchResolutionEnum flips the setting, and
 * AdjustResolution turns it into a size and applies it, so the two must run in that order.
 */
using System;
using UnityEngine;

[Serializable]
public class OuyaController_JS : MonoBehaviour
{
    public ScreenResolution screenResolution;
    public float targetFPS;
    private float screenWidth;
    private float screenHeight;

    public OuyaController_JS()
    {
        this.targetFPS = 50;
        // Defaults to full HD, so any value of screenResolution other than the two handled keeps
        // the last size.
        this.screenWidth = 1920;
        this.screenHeight = 1080;
    }

    public virtual void Start()
    {
        this.AdjustResolution();
    }

    public virtual void Update()
    {
        if (Input.GetButtonDown("Switch Resolution"))
        {
            this.SwitchResolutionEnum();
            this.AdjustResolution();
        }
    }

    public virtual void SwitchResolutionEnum()
    {
        // Any other value is left unchanged.
        if (this.screenResolution == ScreenResolution.fullHd)
            this.screenResolution = ScreenResolution.halfHd;
        else if (this.screenResolution == ScreenResolution.halfHd)
            this.screenResolution = ScreenResolution.fullHd;
    }

    public virtual void AdjustResolution()
    {
        if (this.screenResolution == ScreenResolution.fullHd)
        {
            this.screenWidth = 1920;
            this.screenHeight = 1080;
        }
        else if (this.screenResolution == ScreenResolution.halfHd)
        {
            this.screenWidth = 1280;
            this.screenHeight = 720;
        }
        this.ChangeScreenRes(this.screenWidth, this.screenHeight);
    }

    public virtual void ChangeScreenRes(float w, float h)
    {
        // The floats are truncated to int, and targetFPS is passed as the preferred refresh rate.
        Screen.SetResolution((int)w, (int)h, true, (int)this.targetFPS);
    }
}
