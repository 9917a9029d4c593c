/*
 * Sets raycastOn on the PlayerRaycast_JS of a player-tagged object while that object is inside
 * this trigger, and clears it on exit.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RabyRaycastSwitch_JS : MonoBehaviour
{
    public void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == Tags.player)
        ((PlayerRaycast_JS) col.gameObject.GetComponent(typeof(PlayerRaycast_JS))).raycastOn = true;
    }
    public void OnTriggerExit(Collider col)
    {
        if(col.gameObject.tag == Tags.player)
        ((PlayerRaycast_JS) col.gameObject.GetComponent(typeof(PlayerRaycast_JS))).raycastOn = false;
    }
}
