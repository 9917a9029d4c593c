/*
 * Each frame it casts a ray forward from the mushroom against layerMask, lifted by rayYOffset and
 * reaching rayDistance units, and reports the result to the MadMushroom_Controller_JS on the same
 * object. A first hit tagged as the player calls TargetSpot. Any other hit, no hit, raycastOn off
 * or mushSleep on starts a new TargetLost coroutine on that frame.
 */
using System;

[System.Serializable]
public class MadMush_Raycast_JS : UnityEngine.MonoBehaviour
{
	public float rayDistance;
	
	public float rayYOffset;
	
	public UnityEngine.LayerMask layerMask;
	
	[UnityEngine.HideInInspector]
	public bool raycastOn;
	
	[UnityEngine.HideInInspector]
	public bool mushSleep;
	
	private UnityEngine.Transform trans;
	
	private UnityEngine.Vector3 rayStartPos;
	
	private UnityEngine.Vector3 rayDir;
	
	private UnityEngine.RaycastHit rayHit;
	
	private MadMushroom_Controller_JS mushController;
	
	private bool isAlive;
	
	public MadMush_Raycast_JS()
	{
		rayDistance = 10;
		rayYOffset = 1;
	}
	
	public virtual void  Awake()
	{
		trans = transform;
		mushController = ((MadMushroom_Controller_JS)GetComponent(typeof(MadMushroom_Controller_JS)));
	}
	
	public virtual void  Update()
	{
		if (raycastOn && !mushSleep)
		{
			// With the defaults, the ray starts 1 unit above the pivot and reaches 10 units along
			// local forward.
			rayStartPos = trans.position + new UnityEngine.Vector3(0, rayYOffset, 0);
			rayDir = transform.TransformDirection(UnityEngine.Vector3.forward);
			if (UnityEngine.Physics.Raycast(rayStartPos, rayDir, out rayHit, rayDistance, layerMask.value))
			{
				if (rayHit.collider.gameObject.tag == Tags.player)
				{
					mushController.TargetSpot();
				}
				else
				{
					StartCoroutine_Auto(mushController.TargetLost());
				}
			}
			else
			{
				StartCoroutine_Auto(mushController.TargetLost());
			}
		}
		else
		{
			StartCoroutine_Auto(mushController.TargetLost());
		}
	}
	
	public virtual void  Main()
	{
	}
}
