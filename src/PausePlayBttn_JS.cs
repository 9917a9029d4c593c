/*
 * Button that finds the manager by the gameController tag in Awake. Pressing shows textureOn.
 * Release restores textureOff, hides the parent object and calls the manager's PauseSwitch.
 */
using UnityEngine;

public class PausePlayBttn_JS : MonoBehaviour 
{
	public Texture2D textureOff;
	public Texture2D textureOn;
	
	private Transform trans;
	private Renderer transRender;
	private GameObject transParent;
	
	private GameManager_Levels_JS gameManager;
	
	public void Awake ()
	{
		trans = transform;
		transRender = (Renderer)trans.GetComponent(typeof(Renderer));
		transParent = trans.parent.gameObject;
		gameManager = (GameManager_Levels_JS)GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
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
		UnpauseGame();
	}
	
	public void UnpauseGame () 
	{
		// Hiding the parent deactivates this child button along with it; the PauseSwitch call
		// below still runs in this method.
		transParent.SetActive(false);
		gameManager.PauseSwitch();
	}
}
