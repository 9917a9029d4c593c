/*
 * Emits footstep dust and a jump trail from the player's animation and controller state. Dust
 * starts when the FootDustCrv curve reaches 0.25 on the ground, and is cleared once the curve
 * falls to 0.2. The trail starts only after EmitTrail is called and upward speed exceeds 5. It
 * stops when upward speed falls to 1 or the player dies.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerParticleEmit_JS : MonoBehaviour
{
    public ParticleSystem footDust;
    public ParticleSystem trail;
    public float trailRate;
    protected float dustCrv;
    protected bool makeDust;
    protected bool emitTrail;
    protected bool trailEmitting;
    protected bool playerJumping;
    protected Transform trans;
    protected Animator anim;
    protected CharacterController controller;
    protected PlayerMovement_JS playerMove;

    public PlayerParticleEmit_JS()
    {
        trailRate = 30F;
        makeDust = true;
    }

    public virtual void Awake()
    {
        trans = transform;
        anim = (Animator)trans.GetComponent(typeof(Animator));
        controller = (CharacterController)trans.GetComponent(typeof(CharacterController));
        playerMove = (PlayerMovement_JS)trans.GetComponent(typeof(PlayerMovement_JS));
    }

    public virtual void Start()
    {
        makeDust = true;
        footDust.Stop();
        trail.emissionRate = 0;
    }

    public virtual void Update()
    {
        dustCrv = anim.GetFloat("FootDustCrv");
        if (!(dustCrv < 0.25f) && makeDust && controller.isGrounded)
        {
            // MakeDust clears makeDust, so only one dust burst runs at a time.
            StartCoroutine_Auto(MakeDust());
        }
        if (!controller.isGrounded && !(controller.velocity.y >= 0))
        {
            footDust.Simulate(0.001f, true);
        }
        if (emitTrail)
        {
            // The armed flag waits here until upward speed passes 5, so a call made before takeoff
            // still takes effect.
            if (!(controller.velocity.y <= 5))
            {
                trail.emissionRate = trailRate;
                trailEmitting = true;
            }
        }
        // Checking trailEmitting keeps the low speed before takeoff from cancelling an armed trail
        // that has not started.
        if (!(controller.velocity.y > 1f) && trailEmitting)
        {
            emitTrail = false;
            StopTrail();
        }
        if (!playerMove.isAlive)
        {
            emitTrail = false;
            StopTrail();
        }
    }

    public virtual IEnumerator MakeDust()
    {
        if (playerMove.isAlive)
        {
            makeDust = false;
            footDust.Play();
            // Update refreshes dustCrv each frame, so this loop waits until the curve falls to 0.2
            // before clearing the dust.
            while (dustCrv > 0.2f)
            {
                yield return null;
            }
            footDust.Clear();
            makeDust = true;
        }
    }

    public virtual void EmitTrail()
    {
        if (playerMove.isAlive)
        {
            emitTrail = true;
        }
    }

    public virtual void StopTrail()
    {
        trail.emissionRate = 0;
        trailEmitting = false;
    }

    public virtual void Main()
    {
    }
}
