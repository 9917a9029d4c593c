/*
 * When a player-tagged collider enters this trigger, the player's position raised by one unit is
 * stored as its checkpoint.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CheckPoint_JS : MonoBehaviour
{
    public void OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.player)
        ((PlayerMovement_JS) col.GetComponent(typeof(PlayerMovement_JS))).checkPointPosition = col.transform.position+Vector3.up;
    }
}
