/*
 * Shows the horizontal speed of a CameraSpeedShow as text: Update reads its velocity x each frame,
 * and FixedUpdate writes that value to the GUIText with two decimals.
 */
using UnityEngine;

[System.Serializable]
public class CameraDisplaySpeed : MonoBehaviour
{
    

    public CameraSpeedShow cam;
    
    private float velocity;
    public CameraDisplaySpeed() {
        cam = null;
        velocity = 0;
    }
    
    public virtual void Update() {
        velocity = cam.velocity.x;
    }
    
    public virtual void FixedUpdate() {
        guiText.text = velocity.ToString("f2");
    }
}
