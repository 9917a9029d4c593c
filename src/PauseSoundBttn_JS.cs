/*
 * Sound toggle that calls the manager's SoundSwitch on release and then mirrors its soundLoadPref:
 * 0 shows textureOff, 1 shows textureOn, and any other value leaves the icon unchanged.
 */
using UnityEngine;

public class PauseSoundBttn_JS : MonoBehaviour 
{
	public Texture2D textureOff;
	public Texture2D textureOn;
	
	private Renderer transRender;
	private GameManager_Levels_JS gameManager;
	
	private int soundVolume;
		
	public void Awake () 
	{
		transRender = (Renderer)transform.GetComponent(typeof(Renderer));
		gameManager = (GameManager_Levels_JS)GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
	}

	public void Start () 
	{
	   // textureOff is set first so the icon is defined even when soundLoadPref is neither 0 nor
	   // 1.
	   transRender.material.mainTexture = textureOff;
	   SwitchIcon();
	}
	
	public void OnTouchEnd () 
	{
		gameManager.SoundSwitch();
		SwitchIcon();
	}
	
	public void SwitchIcon()
	{
		soundVolume = gameManager.soundLoadPref;
		
		switch (soundVolume)
		{
			case 0: 
			{
				transRender.material.mainTexture = textureOff;
				break;
			}
			
			case 1: 
			{
				transRender.material.mainTexture = textureOn;
				break;
			}
		}
	}
}
