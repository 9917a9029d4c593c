/*
 * A trigger volume that, when the player enters it, sets every listed board's arrowDirection to
 * one configured value. Each board's own FixedUpdate then passes that value to its Animator.
 */
using System;
using UnityEngine;

[Serializable]
public class BoardArrow_DirectionTrigger_JS : MonoBehaviour
{
    public ArrowDirection arrowDirectionChange;
    public BoardArrow_Action_JS[] targetBoard;
    private Transform trans;

    public BoardArrow_DirectionTrigger_JS()
    {
        this.arrowDirectionChange = ArrowDirection.RightDwn;
    }

    public virtual void Awake()
    {
        this.trans = this.transform;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        // Only colliders tagged as the player count, and an empty targetBoard array makes the
        // trigger do nothing.
        if (col.tag == Tags.player)
            for (int i = 0;i < this.targetBoard.Length;i++)
                this.targetBoard[i].arrowDirection = this.arrowDirectionChange;
    }
}
