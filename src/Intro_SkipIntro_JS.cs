/*
 * A skip button that moves with the intro camera's height. Touching it points the camera's follow
 * script at skipTarget with a follow speed of 3. The button turns itself off once the camera drops
 * below positionDeactivate.
 */
using System;
using UnityEngine;

[Serializable]
public class Intro_SkipIntro_JS : MonoBehaviour
{
    public Transform cameraToFollow;
    public Transform skipTarget;
    public float positionDeactivate;
    private Transform trans;
    private CameraFollow_JS cameraScript;

    public virtual void Awake()
    {
        this.trans = this.transform;
        this.cameraScript = (CameraFollow_JS) this.cameraToFollow.GetComponent(typeof(CameraFollow_JS));
    }

    public virtual void Update()
    {
        // Since FixedUpdate copies the camera's y onto this object, this test effectively checks
        // the camera height. Once inactive, Update stops running, so the button stays off.
        if (!(this.trans.position.y >= this.positionDeactivate))
            this.trans.gameObject.SetActive(false);
    }

    public virtual void FixedUpdate()
    {
        float pos = this.cameraToFollow.position.y;
        // Only y follows the camera, and x and z keep their own values.
        Vector3 position = this.trans.position;
        position.y = pos;
        this.trans.position = position;
    }

    public virtual void OnTouchBegin()
    {
        this.cameraScript.target = this.skipTarget;
        this.cameraScript.smoothFollowTranslate = 3f;
    }
}
