/*
 * When a collider tagged zoneTriggerActive enters, calls ResetElevator on every entry of
 * elevatorToReset in array order.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ElevatorResetTrigger_JS : MonoBehaviour
{
    public FlowerElevator_Action_JS[] elevatorToReset;
    public void OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.zoneTriggerActive)
        {
            ResetElevators();
        }
    }
    public void ResetElevators()
    {
        for (int i = 0; i < elevatorToReset.Length; i++)
        elevatorToReset[i].ResetElevator();
    }
}
