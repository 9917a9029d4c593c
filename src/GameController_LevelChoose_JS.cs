/*
 * Starts the level-choose screen with time scale and volume at 1 and saves worldNumber as
 * "CurrentWorld". Going back shows the loading camera, disables the back button and loads
 * WorldChoose.
 */
using UnityEngine;

public class GameController_LevelChoose_JS : MonoBehaviour 
{

	public int worldNumber;
	public GameObject loadingCam;
	public EasyButton backBttn;

	public void Start () 
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		loadingCam.SetActive(false);
		PlayerPrefs.SetInt("CurrentWorld", worldNumber);
	}

	public void GoBackToWorld ()
	{
		LoadingScreen(true);
		Application.LoadLevel ("WorldChoose");
	}
	
	public void LoadingScreen (bool state) 
    {
		loadingCam.SetActive(state);
		backBttn.enable = false;
	}
}
