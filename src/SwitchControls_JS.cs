/*
 * Two of these are paired through otherCtrlOption, one for each ControlsType. Start reads the
 * saved "ControlsState" (0 for joystick, 1 for buttons, 0 when missing), and the matching option
 * activates: its alpha becomes 1, the other option's becomes 0.3, the iOS_Controller_JS switches
 * mode, and the state is saved again. Touching an option does the same.
 */
using UnityEngine;

public class SwitchControls_JS : MonoBehaviour 
{
	public Texture2D textureToLoad;
	public SwitchControls_JS otherCtrlOption;
	public ControlsType controlsType;

	public iOS_Controller_JS iOSController;
	private Renderer render;
	private int ctrlsType;
	
	public void Awake ()
	{
		render = (Renderer)transform.GetComponent(typeof(Renderer));
		render.material.mainTexture = textureToLoad;
	}
	
	public void Start () 
	{
		if (PlayerPrefs.HasKey("ControlsState"))
			ctrlsType = PlayerPrefs.GetInt("ControlsState");
		else
			ctrlsType = 0;
			
		// If neither case matches, for example a saved value of 2, neither option changes its
		// alpha or the controller.
		if (controlsType == ControlsType.joystick && ctrlsType == 0)
			ActivateCurrent();
		else if (controlsType == ControlsType.buttons && ctrlsType == 1)
			ActivateCurrent();
	}
	
	public void ActivateCurrent ()
	{
		float desaturateAmount = 1 ;
			
			Color tempColor = render.material.color;
			tempColor.a = desaturateAmount;
			render.material.color = tempColor;
			otherCtrlOption.DeactivateCurrent();
			
			if (controlsType == ControlsType.joystick)
			{
				iOSController.ActivateJoystick();
				PlayerPrefs.SetInt("ControlsState", 0);
			}
			
			else if (controlsType == ControlsType.buttons)
			{
				iOSController.ActivateBttns();
				PlayerPrefs.SetInt("ControlsState", 1);
			}
	}
	
	
	public void DeactivateCurrent ()
	{
		float desaturateAmount = 0.3f ;
			
			Color tempColor = render.material.color;
			tempColor.a = desaturateAmount;
			render.material.color = tempColor;
	}
	
	public void OnTouchBegin ()
	{
		ActivateCurrent();
	}
}
