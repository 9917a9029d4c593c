/*
 * Start places one copy of carrotObject at each child named "carrotPos_1" to "carrotPos_N" and
 * parents the copy to that child. Update then rotates the whole formation by rotationSpeed degrees
 * per second, so the carrots turn with it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HeartRotateFormation_JS : MonoBehaviour
{
    public Vector3 rotationSpeed;
    public int numberOfcarrots;
    public Transform carrotObject;
    Transform trans;
    Transform carrotPosition;
    Transform carrotInstance;
    int i;
    public HeartRotateFormation_JS()
    {
        numberOfcarrots = 12;
    }
    public void Awake()
    {
        trans = transform;
    }
    public void Start()
    {
        for (i = 0; i < numberOfcarrots; i++)
        {
            // Child names are 1-based: i = 0 looks up "carrotPos_1", and with the default of 12
            // the last name is "carrotPos_12".
            carrotPosition = trans.FindChild("carrotPos_"+(i+1));
            carrotInstance = (Transform) UnityEngine.Object.Instantiate(carrotObject,carrotPosition.position,carrotPosition.rotation);
            carrotInstance.parent = carrotPosition;
        }
    }
    public void Update()
    {
        trans.Rotate(rotationSpeed*Time.deltaTime);
    }
}
