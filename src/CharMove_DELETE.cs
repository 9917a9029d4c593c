/*
 * Moves a CharacterController sideways from the Horizontal axis, lets it jump while grounded, and
 * pulls it down by gravity every frame.
 */
using UnityEngine;

public class CharMove_DELETE : MonoBehaviour 
{		
	public float speed = 6;
	public float jumpSpeed = 8;
	public float gravity = 20;
	
	private Vector3 moveDirection = Vector3.zero;
	
	public void Update()
	{
		CharacterController controller = (CharacterController)GetComponent (typeof(CharacterController));
		
		if (controller.isGrounded) 
		{
			moveDirection = new Vector3 (Input.GetAxis ("Horizontal"), 0, 0);
			moveDirection = transform.TransformDirection (moveDirection);
			moveDirection *= speed;
			
			if (Input.GetButton ("Jump"))
				moveDirection.y = jumpSpeed;
		}
		
	// Gravity is subtracted even in the air, so the downward speed keeps growing until the
	// controller is grounded and y is rebuilt from 0.
	moveDirection.y -= gravity * Time.smoothDeltaTime;
	controller.Move (moveDirection * Time.smoothDeltaTime);
	}
}
