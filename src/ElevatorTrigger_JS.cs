/*
 * When an elevator-tagged collider enters, writes newVerticalSpeed and newHorizontalSpeed into the
 * FlowerElevator_Action_JS found on that collider's parent.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ElevatorTrigger_JS : MonoBehaviour
{
    public float newVerticalSpeed;
    public float newHorizontalSpeed;
    public void OnTriggerEnter(Collider col)
    {
        // The component is looked up on the tagged collider's parent transform, not on the
        // collider itself.
        if(col.tag == Tags.elevator)
        {
            ((FlowerElevator_Action_JS) col.transform.parent.transform.GetComponent(typeof(FlowerElevator_Action_JS))).verticalSpeed = newVerticalSpeed;
            ((FlowerElevator_Action_JS) col.transform.parent.transform.GetComponent(typeof(FlowerElevator_Action_JS))).horizontalSpeed = newHorizontalSpeed;
        }
    }
}
