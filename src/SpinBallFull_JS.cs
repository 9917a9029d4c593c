/*
 * Plays one of eight Animator spin states chosen by rotationType (half or full turn, side or
 * front) and directionOfRotation (1 or -1), starting at a random normalized time. It also sets
 * FullRotationSpeed from rotationSpeed. The choice is made in OnEnable, so it is repeated each
 * time the object is enabled, always from the phase drawn once in Awake.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SpinBallFull_JS : MonoBehaviour
{
    public float rotationSpeed;
    public int directionOfRotation;
    public RotationType rotationType;
    Transform trans;
    Animator anim;
    float randomValue;
    public SpinBallFull_JS()
    {
        // Half rotation to the side is the default.
        rotationType = RotationType.HalfRotation_Side;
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
        if(rotationType == RotationType.HalfRotation_Side)
        {
            // Any directionOfRotation other than 1 or -1, such as the default 0, plays no state in
            // any branch.
            if(directionOfRotation == 1)
            anim.Play("SpinBall_Pos_180",0,randomValue);
            if(directionOfRotation == -1)
            anim.Play("SpinBall_Neg_180",0,randomValue);
        }
        else if(rotationType == RotationType.FullRotation_Side)
        {
            if(directionOfRotation == 1)
            anim.Play("SpinBallFull_Pos_360",0,randomValue);
            if(directionOfRotation == -1)
            anim.Play("SpinBallFull_Neg_360",0,randomValue);
        }
        else if(rotationType == RotationType.HalfRotation_Front)
        {
            if(directionOfRotation == 1)
            anim.Play("SpinBall_Front_Pos_180",0,randomValue);
            if(directionOfRotation == -1)
            anim.Play("SpinBall_Front_Neg_180",0,randomValue);
        }
        else if(rotationType == RotationType.FullRotation_Front)
        {
            if(directionOfRotation == 1)
            anim.Play("SpinBall_Front_Pos_360",0,randomValue);
            if(directionOfRotation == -1)
            anim.Play("SpinBall_Front_Neg_360",0,randomValue);
        }
        // The speed is set whichever state played, including when none did.
        anim.SetFloat("FullRotationSpeed",rotationSpeed);
    }
}
