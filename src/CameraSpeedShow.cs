/*
 * Estimates this object's velocity each frame as the change in position since the previous frame
 * divided by the frame time, exposes it publicly, and prints it to the console.
 */
using UnityEngine;

[System.Serializable]
public class CameraSpeedShow : MonoBehaviour
{
    [UnityEngine.HideInInspector]
    public Vector3 velocity;

    private Transform trans;
    private Vector3 newPos;
    private Vector3 oldPos;

    public virtual void Awake() {
        trans = transform;
        oldPos = trans.position;
    }
    
    public virtual void Update() {
        newPos = trans.position;
        Vector3 displacement = newPos - oldPos;
        velocity = displacement / Time.deltaTime;
        oldPos = newPos;
        print(velocity);
    }
}
