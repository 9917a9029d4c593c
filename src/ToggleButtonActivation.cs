/*
 * Declares a static SetEnabled that takes a flag and has an empty body.
 */
using UnityEngine;

public class ToggleButtonActivation : MonoBehaviour 
{
	public static void SetEnabled(bool enable)
	{

	}
}
