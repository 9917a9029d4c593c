/*
 * At start, puts textureToApply on the background plane's material if one is assigned; otherwise
 * the plane keeps its current texture.
 */
using System;
using UnityEngine;

[Serializable]
public class Camera_Background_JS : MonoBehaviour
{
    public Renderer backgroundPlane;
    public Texture2D textureToApply;

    public virtual void Start()
    {
        if (this.textureToApply)
            this.backgroundPlane.material.mainTexture = this.textureToApply;
    }
}
