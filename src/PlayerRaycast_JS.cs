/*
 * Each frame, casts a ray of rayLength along the player's local down. On hitting an object tagged
 * parentObject, it parents the player to it so the platform carries the player, and sets isRabyOn
 * on that platform's elevator script. If raycastOn is off, playerDead is set, or no such platform
 * lies beneath, the player is detached.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRaycast_JS : MonoBehaviour
{
    public float rayLength;
    [HideInInspector]
    public bool raycastOn;
    [HideInInspector]
    public bool playerDead;
    protected Transform trans;
    protected PlayerMovement_JS playerMovement;
    protected Vector3 platformSpeed;
    protected Ray ray;
    protected Vector3 rayDir;
    protected RaycastHit hit;

    public PlayerRaycast_JS()
    {
        rayLength = 3f;
    }

    public virtual void Awake()
    {
        trans = transform;
        playerMovement = ((PlayerMovement_JS)(GetComponent(typeof(PlayerMovement_JS))));
    }

    public virtual void Update()
    {
        if (raycastOn && !playerDead)
        {
            // TransformDirection follows the player's rotation, so the ray points along local
            // down, not world down.
            rayDir = trans.TransformDirection(Vector3.down);
            if (Physics.Raycast(trans.position, rayDir, out hit, rayLength) && hit.transform.tag == Tags.parentObject)
            {
                trans.parent = hit.transform;
                ((FlowerElevator_Action_JS)hit.transform.GetComponent(typeof(FlowerElevator_Action_JS))).isRabyOn = true;
            }
            else
            {
                // Unparents as soon as no platform is within rayLength below, or the hero would
                // keep following the platform.
                if (trans.parent != null)
                {
                    trans.parent = null;
                }
            }
        }
        else
        {
            if (trans.parent != null)
            {
                trans.parent = null;
            }
        }
    }

    public virtual void Main()
    {
    }
}
