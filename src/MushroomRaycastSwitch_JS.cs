/*
 * Sets raycastOn on a madMushroom-tagged collider's MadMush_Raycast_JS while that collider is
 * inside this trigger, and clears it when the collider leaves.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MushroomRaycastSwitch_JS : MonoBehaviour
{
    public void OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.madMushroom)
        ((MadMush_Raycast_JS) col.gameObject.GetComponent(typeof(MadMush_Raycast_JS))).raycastOn = true;
    }
    public void OnTriggerExit(Collider col)
    {
        if(col.tag == Tags.madMushroom)
        ((MadMush_Raycast_JS) col.gameObject.GetComponent(typeof(MadMush_Raycast_JS))).raycastOn = false;
    }
}
