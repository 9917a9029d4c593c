/*
 * Moves the object's CharacterController each frame using the horizontal and vertical input axes,
 * turned into world space and scaled by speed, with a jump button and gravity.
 */
using UnityEngine;

[System.Serializable]
public class ChopperManual_JS : MonoBehaviour {
	
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	
	void Update() {
	    CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
	        //Feed moveDirection with input.
	        moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
	        moveDirection = transform.TransformDirection(moveDirection);
	        //Multiply it by speed.
	        moveDirection *= speed;
	        //Jumping
	        if (Input.GetButton("Jump")) {
	            // Because y is reset to 0 every frame, a held Jump at a 0.02 s frame gives 8 - 20
	            // * 0.02 = 7.6, and otherwise y is -0.4.
	            moveDirection.y = jumpSpeed;
	        }
	    //Applying gravity
	    moveDirection.y -= gravity * Time.deltaTime;
	    //Making the character move
	    controller.Move(moveDirection * Time.deltaTime);
	}
}
