/*
 * Pause-menu button that shows textureOn while pressed. On release it restores textureOff, asks
 * the manager to show its loading screen, and loads "World_0" plus the manager's worldNumber,
 * which is read once in Start.
 */
using UnityEngine;

public class PauseBackBttn_JS : MonoBehaviour 
{
	public Texture2D textureOff;
	public Texture2D textureOn;
	public GameManager_Levels_JS gameManager;
	private Renderer transRender;
	private int worldNumber;
	
	public void Awake ()
	{
		transRender = (Renderer)transform.GetComponent(typeof(Renderer));
	}
	
	public void Start () 
	{
	   transRender.material.mainTexture = textureOff;
	   worldNumber = gameManager.worldNumber;
	}
	
	public void OnTouchBegin () 
	{
		transRender.material.mainTexture = textureOn;
	}
	
	public void OnTouchEnd () 
	{
		transRender.material.mainTexture = textureOff;
		gameManager.LoadingScreen(true);
		Application.LoadLevel("World_0" + worldNumber);
	}
}
