/*
 * At Start, sets the material's main texture tiling to (xTile, yTile) and its offset to (xOffset,
 * yOffset).
 */
using System;
using UnityEngine;

[System.Serializable]
public class TextureOffset_JS : MonoBehaviour
{
    public float xTile;
    public float yTile;
    public float xOffset;
    public float yOffset;
    public TextureOffset_JS()
    {
    }
    public void Start()
    {
        // renderer.material gives this renderer its own material instance, so other objects
        // sharing the material are unchanged.
        renderer.material.mainTextureScale = new Vector2(xTile,yTile);
        renderer.material.mainTextureOffset = new Vector2(xOffset,yOffset);
    }
}
