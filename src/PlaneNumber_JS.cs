/*
 * Sets this renderer's texture once in Start to leafNumberTextures[numberToDisplay], so
 * numberToDisplay must be a valid index.
 */
using UnityEngine;

public class PlaneNumber_JS : MonoBehaviour 
{

	public int numberToDisplay;
	public Texture2D[] leafNumberTextures;
	
	private Renderer render;
	
	public void Awake ()
	{
		render = (Renderer)transform.GetComponent(typeof(Renderer));
	}
	
	public void Start () 
	{
		render.material.mainTexture = leafNumberTextures[numberToDisplay];
	}
}
