/*
 * Spins through an Animator state chosen by directionOfRotation in OnEnable, starting from a
 * random phase drawn once in Awake, with FullRotationSpeed taken from rotationSpeed. A player or
 * helicopter entering its trigger is sent to its CallBackToCheckpoint.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SpinWood_JS : MonoBehaviour
{
    public float rotationSpeed;
    public int directionOfRotation;
    Transform trans;
    Animator anim;
    float randomValue;
    public SpinWood_JS()
    {
    }
    public void Awake()
    {
        trans = transform;
        anim = (Animator) trans.GetComponent(typeof(Animator));
        // Drawn here because OnEnable, which plays from this random phase, runs before Start.
        randomValue = UnityEngine.Random.Range(0,1f);
    }
    public void OnEnable()
    {
        // directionOfRotation defaults to 0, which matches neither check and starts no spin state.
        if(directionOfRotation == 1)
        anim.Play("SpinNode_Pos_360",0,randomValue);
        if(directionOfRotation == -1)
        anim.Play("SpinNode_Neg_360",0,randomValue);
        anim.SetFloat("FullRotationSpeed",rotationSpeed);
    }
    public void OnTriggerEnter(Collider col)
    {
        if(col.transform.tag == Tags.player)
        {
            ((PlayerMovement_JS) col.transform.GetComponent(typeof(PlayerMovement_JS))).CallBackToCheckpoint();
        }
        else if(col.tag == Tags.helicopter) {
            ((ChopperMovement_JS) col.transform.GetComponent(typeof(ChopperMovement_JS))).CallBackToCheckpoint();
        }
    }
}
