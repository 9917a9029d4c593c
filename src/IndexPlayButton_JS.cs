/*
 * A title-screen touch button. Pressing shows textureOn; releasing restores textureOff, shows the
 * loading screen and loads the WorldChoose scene.
 */
using System;
using UnityEngine;

[Serializable]
public class IndexPlayButton_JS : MonoBehaviour
{
    public Texture2D textureOn;
    public Texture2D textureOff;
    public GameObject loadingScreen;
    private Renderer render;

    public virtual void Awake()
    {
        this.render = (Renderer) this.transform.GetComponent(typeof(Renderer));
    }

    public virtual void Start()
    {
        // The loading screen is hidden at Start so it appears only after release. The white color
        // shows the texture without tint.
        this.loadingScreen.SetActive(false);
        this.render.material.color = Color.white;
        this.render.material.mainTexture = this.textureOff;
    }

    public virtual void OnTouchBegin()
    {
        this.render.material.mainTexture = this.textureOn;
    }

    public virtual void OnTouchEnd()
    {
        this.render.material.mainTexture = this.textureOff;
        this.loadingScreen.SetActive(true);
        // Loading starts on release, not on press, so sliding off without releasing does not start
        // it.
        Application.LoadLevel("WorldChoose");
    }
}
