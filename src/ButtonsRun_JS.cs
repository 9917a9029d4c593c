/*
 * Moves a CharacterController sideways while RunLeft or RinRight keeps being called. Each call
 * raises a flag, Update turns it into a one-unit x step per frame, and FixedUpdate clears the
 * flags, so movement stops after a physics step with no call.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonsRun_JS : MonoBehaviour
{
    public Transform joystickMoveCtrl;
    protected float horSpeed;
    protected Vector3 moveDirection;
    protected float moveLerp;
    protected float moveSpeed;
    protected bool runLeft;
    protected bool runRight;
    protected CharacterController joystickCharCtrl;

    public ButtonsRun_JS()
    {
        moveSpeed = 1f;
    }

    public virtual void Awake()
    {
        joystickCharCtrl = (CharacterController)joystickMoveCtrl.GetComponent(typeof(CharacterController));
    }

    public virtual void Update()
    {
        if (runLeft)
        {
            moveLerp = -1f;
        }
        // Right is checked last, so it wins if both were called.
        if (runRight)
        {
            moveLerp = 1f;
        }
        horSpeed = moveLerp;
        moveDirection.x = horSpeed;
        if (joystickMoveCtrl)
        {
            joystickCharCtrl.Move(moveDirection);
        }
    }

    public virtual void FixedUpdate()
    {
        // moveLerp keeps its sign until a whole physics step passes with no call, so a held button
        // must keep calling.
        if (!runLeft && !runRight)
        {
            moveLerp = 0;
        }
        runLeft = false;
        runRight = false;
    }

    public virtual void RunLeft()
    {
        runLeft = true;
    }

    public virtual void RinRight()
    {
        runRight = true;
    }

    public virtual void Main()
    {
    }
}
