/*
 * Follows a target smoothly each frame. The camera eases toward a point at the target's x, raised
 * by cameraHeight, at a fixed world z, and turns to face the target. Running in LateUpdate lets it
 * read the target's final position for the frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraFollowChopper_JS : MonoBehaviour
{
    public Transform target;
    public float distanceFromTarget;
    public float smoothFollowTranslate;
    public float smoothFollowRotate;
    public float cameraHeight;
    public Vector3 aimAtOffset;
    public Transform leftSideClamp;
    public Transform rightSideClamp;
    public Transform upSideClamp;
    public Transform downSideClamp;
    private Transform trans;
    private Vector3 newPosition;
    private Vector3 distance;
    private Quaternion newRotation;

    public CameraFollowChopper_JS()
    {
        this.distanceFromTarget = 15f;
        this.smoothFollowTranslate = 10f;
        this.smoothFollowRotate = 5f;
        this.cameraHeight = 1f;
        this.aimAtOffset = new Vector3(1f, 1f, 1f);
    }

    public virtual void Awake()
    {
        this.trans = this.transform;
    }

    public virtual void LateUpdate()
    {
        if (this.target)
        {
            this.distance = this.target.position - this.transform.position;
            // The look direction is scaled per axis, so an axis set to 0 is ignored; for example,
            // aimAtOffset (1,0,1) keeps the camera level while the target rises.
            this.distance = Vector3.Scale(this.distance, this.aimAtOffset);
            this.newRotation = Quaternion.LookRotation(this.distance, Vector3.up);
            // The z value is distanceFromTarget used as an absolute world coordinate, not as an
            // offset from the target.
            this.newPosition = new Vector3(this.target.position.x, this.target.position.y + this.cameraHeight, this.distanceFromTarget);
            // Lerp with speed*deltaTime covers a fixed fraction of the remaining gap each frame,
            // which gives an ease-out. For example, 10*0.02 = 0.2 at 50 fps; a fraction above 1 is
            // clamped, so the camera snaps.
            this.trans.position = Vector3.Lerp(this.trans.position, this.newPosition, this.smoothFollowTranslate*Time.deltaTime);
            this.trans.rotation = Quaternion.Lerp(this.trans.rotation, this.newRotation, this.smoothFollowRotate*Time.deltaTime);
        }
    }
}
