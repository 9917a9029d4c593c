/*
 * Forwards MakeHappy to the door controller assigned in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class char_DoorFace_Trigger_JS : MonoBehaviour
{
	public char_DoorFace_Controller_JS parentScript;

	public char_DoorFace_Trigger_JS()
	{

	}

	public virtual void MakeHappy()
	{
		this.parentScript.MakeHappy();
	}

	public virtual void Main()
	{

	}
}
