/*
 * Relays touches on this object to the helicopter's movement script, found once in Awake by its
 * tag: jumping stays true from touch begin until touch end, then goes back to false.
 */
using System;
using UnityEngine;

[Serializable]
public class ChopperTransition_JS : MonoBehaviour
{
    protected ChopperMovement_JS chopperController;

    public ChopperTransition_JS()
    {
    }

    public virtual void Awake()
    {
        chopperController = (ChopperMovement_JS)GameObject.FindGameObjectWithTag(Tags.helicopter).GetComponent(typeof(ChopperMovement_JS));
    }

    public virtual void OnTouchBegin()
    {
        chopperController.jumping = true;
    }

    public virtual void OnTouchEnd()
    {
        chopperController.jumping = false;
    }

    public virtual void Main()
    {
    }
}
