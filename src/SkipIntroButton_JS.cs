/*
 * A skip button that moves with the intro camera's height and turns itself off once the camera
 * drops below y 8. Touching it sets the camera's translate and rotate follow speeds to 6 and keeps
 * its current target.
 */
using System;
using UnityEngine;

[Serializable]
public class SkipIntroButton_JS : MonoBehaviour
{
    public Transform sceneCamera;
    private Transform trans;
    private CameraFollow_JS cameraScript;

    public virtual void Awake()
    {
        this.trans = this.transform;
        this.cameraScript = (CameraFollow_JS) this.sceneCamera.GetComponent(typeof(CameraFollow_JS));
    }

    public virtual void FixedUpdate()
    {
        Vector3 position = this.trans.position;
        position.y = this.sceneCamera.position.y;
        this.trans.position = position;
        // Tested after the copy, so this compares the camera's height, not the button's previous
        // height.
        if (!(this.trans.position.y >= 8f))
            this.trans.gameObject.SetActive(false);
    }

    public virtual void OnTouchBegin()
    {
        this.cameraScript.smoothFollowTranslate = 6f;
        this.cameraScript.smoothFollowRotate = 6f;
    }
}
