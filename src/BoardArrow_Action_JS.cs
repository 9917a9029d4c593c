/*
 * Keeps a board's arrow animation matched to its arrowDirection field, which other components can
 * change while the game runs.
 */
using System;
using UnityEngine;

[Serializable]
public class BoardArrow_Action_JS : MonoBehaviour
{
    public ArrowDirection arrowDirection;
    private Transform trans;
    private Animator anim;

    public BoardArrow_Action_JS()
    {
        this.arrowDirection = ArrowDirection.RightDwn;
    }

    public virtual void Awake()
    {
        this.trans = this.transform;
        this.anim = (Animator) this.trans.GetComponent(typeof(Animator));
    }

    public virtual void FixedUpdate()
    {
        // This runs again every physics step, so a changed arrowDirection reaches the Animator by
        // the next step without any notification.
        this.anim.SetInteger("Direction", (int)this.arrowDirection);
    }
}
