/*
 * Only BackHome does anything: it loads WorldChoose. Start and Update are empty.
 */
using UnityEngine;

public class GameController_Settings_JS : MonoBehaviour 
{

	public void Start () 
	{
		
	}
	
	public void Update () 
	{
		
	}
	
	public void BackHome ()
	{
		Application.LoadLevel("WorldChoose");
	}
}
