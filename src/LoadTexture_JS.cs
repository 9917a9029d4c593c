/*
 * Puts the assigned texture on this object's material at startup. Awake caches the Renderer, and
 * Start, which runs after every Awake, sets the texture on that renderer's material.
 */
using UnityEngine;

[System.Serializable]
public class LoadTexture_JS : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D textureToLoad;
    private UnityEngine.Renderer render;
    public LoadTexture_JS()
    {
    }

    public virtual void Awake()
    {
        this.render = (UnityEngine.Renderer)this.transform.GetComponent(typeof(Renderer));
    }

    public virtual void Start()
    {
        this.render.material.mainTexture = this.textureToLoad;
    }

    public virtual void Main()
    {
    }
}
