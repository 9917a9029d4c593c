/*
 * Estimates this object's velocity each frame from how far its transform moved since the last
 * frame, divided by the frame time, then limits the x part to between -1 and 1 while y and z stay
 * unclamped.
 */
using UnityEngine;

[System.Serializable]
public class JoystickMoveCtrl_JS : UnityEngine.MonoBehaviour
{
    [HideInInspector]
    private UnityEngine.Transform trans;
    private UnityEngine.Vector3 newPos;
    private UnityEngine.Vector3 oldPos;
    [HideInInspector]
    public UnityEngine.Vector3 velocity;
    public JoystickMoveCtrl_JS()
    {
    }

    public virtual void Awake()
    {
        this.trans = base.transform;
    }

    public virtual void Update()
    {
        this.newPos = this.trans.position;
        UnityEngine.Vector3 displacement = this.newPos - this.oldPos;
        this.velocity = displacement / UnityEngine.Time.deltaTime;
        this.oldPos = this.newPos;
        this.velocity.x = Mathf.Clamp(this.velocity.x, -1f, 1f);
    }

    public virtual void Main()
    {
    }
}
