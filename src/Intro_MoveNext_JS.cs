/*
 * A touch button that shows textureON while pressed. On release it restores textureOFF and loads
 * the scene named levelToLoad.
 */
using System;
using UnityEngine;

[Serializable]
public class Intro_MoveNext_JS : MonoBehaviour
{
    public Texture2D textureON;
    public Texture2D textureOFF;
    public string levelToLoad;
    private Renderer render;

    public virtual void Awake()
    {
        this.render = (Renderer) this.transform.GetComponent(typeof(Renderer));
    }

    public virtual void Start()
    {
        this.render.material.mainTexture = this.textureOFF;
    }

    public virtual void OnTouchBegin()
    {
        this.render.material.mainTexture = this.textureON;
    }

    public virtual void OnTouchEnd()
    {
        this.render.material.mainTexture = this.textureOFF;
        // levelToLoad must name a scene included in the build.
        Application.LoadLevel(this.levelToLoad);
    }
}
