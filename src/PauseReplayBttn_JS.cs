/*
 * Button with press and release textures; on release it shows the manager's loading screen and
 * reloads the running scene.
 */
using UnityEngine;

public class PauseReplayBttn_JS : MonoBehaviour 
{
	public Texture2D textureOff;
	public Texture2D textureOn;
	public GameManager_Levels_JS gameManager;
	
	private Renderer transRender;

	public void Awake ()
	{
		transRender = (Renderer)transform.GetComponent(typeof(Renderer));
	}
	
	public void Start () 
	{
	   transRender.material.mainTexture = textureOff;
	}
	
	public void OnTouchBegin () 
	{
		transRender.material.mainTexture = textureOn;
	}
	
	public void OnTouchEnd () 
	{
		transRender.material.mainTexture = textureOff;
		gameManager.LoadingScreen(true);
		// Application.loadedLevel is the index of the running scene, so loading it restarts that
		// scene.
		Application.LoadLevel(Application.loadedLevel);
	}
}
