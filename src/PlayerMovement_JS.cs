/*
 * Drives the player's CharacterController from static flags that other scripts set, and feeds
 * Animator parameters and sounds. Update reads input unless the Damage state locks it, consumes
 * one-shot jump requests, adds gravity to verticalMove, moves and turns the body, and zeroes
 * vertical speed on the ground. GetDamage kicks the player up and sideways and, when
 * ThrowCollectibles returns false, runs BackToCheckPoint. That coroutine either spends a life and
 * respawns the player, or hands over to the game manager when no lives are left. FixedUpdate and a
 * still-timer drive the idle animations.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PlayerMovement_JS : MonoBehaviour
{
    public float speed;
    public float jumpSpeed;
    /// <summary>
    /// Horizontal input used while the Damage state plays; GetDamage only changes its sign, so its
    /// size comes from the inspector.
    /// </summary>
    public float damageJump;
    public float damageHorizontalMove;
    /// <summary>
    /// Jumps allowed before landing; with 2, the first jump makes numberJumps 1, the second makes
    /// it 2, and a third is refused until grounded.
    /// </summary>
    public int jumpLimit;
    public float gravity;
    public FaceDirection faceDirection;
    /// <summary>
    /// Yaw in degrees for the side-facing poses; Start builds the left and right rotations from it.
    /// </summary>
    public float orientAmount;
    public float orientSpeed;
    /// <summary>
    /// Seconds of standing still before PlayerStillTimer triggers an idle animation.
    /// </summary>
    public float playerStaticTime;
    public bool canMove;
    public ParticleSystem deadParticle;
    public PlayerDamageThrow_JS damageThrow;
    [HideInInspector]
    public Vector3 checkPointPosition;
    [HideInInspector]
    public bool isAlive;
    public AudioClip walkSound;
    public AudioClip jumpKickSound;
    public AudioClip dieSound;
    [NonSerialized]
    public static bool jumping;
    [NonSerialized]
    public static bool shooting;
    [NonSerialized]
    public static bool jumpOn;
    [NonSerialized]
    public static float jumpOffHeight;
    /// <summary>
    /// Raw horizontal input written elsewhere; it is copied into horizontal only while control is
    /// allowed.
    /// </summary>
    [NonSerialized]
    public static float inputHorizontal;
    protected float horizontal;
    protected Vector3 moveDirection;
    protected float verticalMove;
    protected int numberJumps;
    protected float playerStaticCount;
    /// <summary>
    /// Gravity saved by StoreGravity, so it can be restored after the death sequence sets gravity
    /// to 0.
    /// </summary>
    protected float curGravity;
    protected Quaternion directionFace;
    protected Quaternion orientLeft;
    protected Quaternion orientRight;
    protected Quaternion orientFront;
    protected float orientAngle;
    protected bool footClatter;
    protected bool sleep;
    protected bool damage;
    protected bool damageState;
    protected bool deadState;
    protected bool canPlaySound;
    protected bool canPlayGroundSound;
    protected Transform trans;
    protected Animator anim;
    protected CharacterController controller;
    protected PlayerRaycast_JS raycastScript;
    protected AnimatorStateInfo animatorCurState;
    protected AnimatorStateInfo animatorNextState;
    protected GameManager_Levels_JS gameController;
    protected GameObject achievements;

    public PlayerMovement_JS()
    {
        speed = 5f;
        jumpSpeed = 18f;
        damageJump = 20f;
        jumpLimit = 2;
        gravity = 40;
        orientAmount = 80;
        orientSpeed = 10;
        playerStaticTime = 10;
        checkPointPosition = Vector3.zero;
        isAlive = true;
        moveDirection = Vector3.zero;
        canPlaySound = true;
    }

    public virtual void Awake()
    {
        trans = transform;
        anim = ((Animator)(GetComponent(typeof(Animator))));
        anim.SetLayerWeight(1, 1);
        raycastScript = (PlayerRaycast_JS)trans.GetComponent(typeof(PlayerRaycast_JS));
        controller = ((CharacterController)(GetComponent(typeof(CharacterController))));
        damageThrow = (PlayerDamageThrow_JS)trans.GetComponent(typeof(PlayerDamageThrow_JS));
        gameController = (GameManager_Levels_JS)GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
        achievements = GameObject.Find("Achievements");
    }

    public virtual void Start()
    {
        orientLeft = Quaternion.Euler(0, -orientAmount, 0);
        orientRight = Quaternion.Euler(0, orientAmount, 0);
        orientFront = Quaternion.Euler(0, 0, 0);
        directionFace = orientRight;
        canMove = true;
        isAlive = true;
        // The first checkpoint sits one unit above the spawn point, and the respawn adds another
        // unit on top.
        checkPointPosition = trans.position + Vector3.up;
        StoreGravity();
    }

    public virtual void FixedUpdate()
    {
        FootClatter();
        Sleep();
    }

    public virtual void Update()
    {
        controller = ((CharacterController)(GetComponent(typeof(CharacterController))));
        if (canMove && isAlive && !damageState)
        {
            horizontal = inputHorizontal;
        }
        else
        {
            if (damageState)
            {
                // While Damage plays, the knockback value replaces player input.
                DamageJump();
            }
            else
            {
                horizontal = 0;
            }
        }
        if (jumping)
        {
            jumping = false;
            // A request over the limit, or made while control is locked, is dropped and not
            // queued.
            if (numberJumps < jumpLimit && canMove)
            {
                ManageJump(1);
            }
        }
        if (jumpOn)
        {
            jumpOn = false;
            // jumpOffHeight is used as an upward speed: JumpOn writes it straight into
            // verticalMove.
            JumpOn(jumpOffHeight);
        }
        if (isAlive)
        {
            ManageMovement();
        }
        if (canMove && isAlive)
        {
            ManageOrientation();
        }
        // Caps fall speed at 25 units per second and rising speed at 150.
        verticalMove = Mathf.Clamp(verticalMove, -25f, 150f);
        // Restores the saved gravity whenever it is 0 outside the dead state.
        if (gravity == 0 && !deadState)
        {
            gravity = curGravity;
        }
        // && binds tighter than ||, so this reads (grounded and not hit this frame) or dead. The
        // damage check keeps the knockback kick set by GetDamage from being zeroed on the frame of
        // the hit.
        if (controller.isGrounded && !damage || deadState)
        {
            verticalMove = 0;
            numberJumps = 0;
        }
        animatorCurState = anim.GetCurrentAnimatorStateInfo(0);
        animatorNextState = anim.GetNextAnimatorStateInfo(0);
        anim.SetBool("isGrounded", controller.isGrounded);
        anim.SetBool("Damage", damage);
        anim.SetBool("Shooting", shooting);
        // damage lasts one frame: it reaches the Animator once and is then cleared.
        damage = false;
        if (!RuntimeServices.EqualityOperator(animatorCurState, null))
        {
            if (anim.GetCurrentAnimatorStateInfo(1).IsName("ShootingLayer.Shooting"))
            {
                shooting = false;
            }
        }
        // canMove is recomputed here every frame from the base layer state, so a false value set
        // elsewhere lasts only until this line.
        if (animatorCurState.IsName("Base Layer.Damage"))
        {
            canMove = false;
            damageState = true;
        }
        else
        {
            canMove = true;
            damageState = false;
        }
        // Any motion resets the idle timer; it counts up only while the controller is fully still.
        if (!(controller.velocity.x == 0) || !(controller.velocity.y == 0))
        {
            playerStaticCount = 0;
        }
        else
        {
            PlayerStillTimer();
        }
        if (shooting)
        {
            footClatter = false;
            sleep = false;
            playerStaticCount = 0;
        }
        // Pins the player to the z = 0 plane.
        if (trans.position.z != 0)
        {
            Vector3 position = trans.position;
            position.z = 0;
            trans.position = position;
        }
        WalkSound();
        GroundedSound();
    }

    public virtual void ManageMovement()
    {
        // Movement is negated: with speed 5, horizontal 1 gives -5 units per second on x.
        // verticalMove carries over between frames, so a jump starting at 18 with gravity 40 peaks
        // after 0.45 seconds.
        moveDirection = new Vector3(horizontal, 0, 0);
        moveDirection *= -speed;
        verticalMove -= gravity * Time.deltaTime;
        moveDirection.y = verticalMove;
        controller.Move(moveDirection * Time.deltaTime);
        anim.SetFloat("Speed", controller.velocity.x);
        anim.SetFloat("yVelocity", controller.velocity.y);
    }

    public virtual void ManageOrientation()
    {
        // A dead zone of 0.05 either way keeps the last facing when input is near zero.
        if (!(horizontal <= 0.05f))
        {
            faceDirection = FaceDirection.FaceRight;
        }
        else
        {
            if (!(horizontal >= -0.05f))
            {
                faceDirection = FaceDirection.FaceLeft;
            }
        }
        switch (faceDirection)
        {
        // Facings map to the opposite-named rotations (FaceLeft to +orientAmount yaw), matching
        // the negated movement.
        case FaceDirection.FaceLeft:
        {
            directionFace = orientRight;
            break;
        }

        case FaceDirection.FaceRight:
        {
            directionFace = orientLeft;
            break;
        }

        case FaceDirection.FaceFront:
        {
            directionFace = orientFront;
            break;
        }
        }
        // Eases toward the target by orientSpeed times deltaTime per frame; once within 2 degrees
        // it snaps, so the rotation settles exactly.
        controller.transform.rotation = Quaternion.Lerp(controller.transform.rotation, directionFace, orientSpeed * Time.deltaTime);
        orientAngle = Quaternion.Angle(controller.transform.rotation, directionFace);
        if (!(orientAngle > 2))
        {
            controller.transform.rotation = directionFace;
        }
    }

    public virtual void ManageJump(int increaseJumpNumber)
    {
        footClatter = false;
        sleep = false;
        // Sets vertical speed rather than adding to it, so a mid-air jump always starts at
        // jumpSpeed, however fast the player was falling.
        verticalMove = jumpSpeed;
        ++numberJumps;
        if (numberJumps > 1 && achievements)
        {
            achievements.SendMessage("DoubleJumpAch", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void JumpOn(float jumpHeight)
    {
        verticalMove = jumpHeight;
    }

    public virtual void DamageJump()
    {
        footClatter = false;
        sleep = false;
        horizontal = damageHorizontalMove;
    }

    public virtual void FootClatter()
    {
        if (horizontal != 0 || !controller.isGrounded)
        {
            footClatter = false;
        }
        anim.SetBool("FootClatter", footClatter);
    }

    public virtual void Sleep()
    {
        if (horizontal != 0 || !controller.isGrounded)
        {
            sleep = false;
        }
        anim.SetBool("Sleep", sleep);
    }

    public virtual void GetDamage(int mushDirection)
    {
        if (isAlive)
        {
            float absMushDamage = Mathf.Abs(damageHorizontalMove);
            if (mushDirection > 0)
            {
                damageHorizontalMove = absMushDamage;
            }
            else
            {
                damageHorizontalMove = -(absMushDamage);
            }
            canMove = false;
            damage = true;
            // One upward kick per hit; DamageJump keeps the push sideways while Damage plays.
            verticalMove = damageJump;
            if (!damageThrow.ThrowCollectibles())
            {
                StartCoroutine_Auto(BackToCheckPoint());
            }
        }
    }

    public virtual void PlayerStillTimer()
    {
        playerStaticCount += Time.deltaTime;
        // After playerStaticTime still seconds, facing left sets Sleep and facing right sets
        // FootClatter, and both restart the count; FaceFront triggers nothing and keeps counting.
        if (!(playerStaticCount < playerStaticTime))
        {
            switch (faceDirection)
            {
            case FaceDirection.FaceLeft:
            {
                sleep = true;
                playerStaticCount = 0;
                break;
            }

            case FaceDirection.FaceRight:
            {
                footClatter = true;
                playerStaticCount = 0;
                break;
            }
            }
        }
    }

    public virtual void StoreGravity()
    {
        curGravity = gravity;
    }

    public virtual void CallBackToCheckpoint()
    {
        StartCoroutine_Auto(BackToCheckPoint());
    }

    public virtual IEnumerator BackToCheckPoint()
    {
        // lifesNum is read once. With lives left, one is spent and the player reappears after 2
        // seconds; at exactly 0, the game manager's OutOfLifes coroutine takes over.
        int lifesNum = gameController.lifesNum;
        Transform rabyGeo = trans.Find("RabyGeos_grp");
        PlayerShoot_JS shootScript = (PlayerShoot_JS)trans.GetComponent(typeof(PlayerShoot_JS));
        if (lifesNum > 0)
        {
            gameController.lifesNum = gameController.lifesNum - 1;
            deadState = true;
            // Stops the raycast script from re-parenting the player to a platform while the player
            // is dead.
            raycastScript.playerDead = true;
            if (trans.parent != null)
            {
                trans.parent = null;
            }
            isAlive = false;
            audio.Stop();
            audio.PlayOneShot(dieSound);
            controller.enabled = false;
            shootScript.shootEnabled = false;
            rabyGeo.gameObject.SetActive(false);
            // With deadState set, a gravity of 0 is not restored by Update until the respawn
            // below.
            gravity = 0;
            UnityEngine.Object.Instantiate(deadParticle, trans.position, Quaternion.identity);
            yield return new WaitForSeconds(1.5f);
            // Moves the player one unit above the stored checkpoint, then waits half a second more
            // before showing the model and giving back control.
            trans.position = checkPointPosition + Vector3.up;
            yield return new WaitForSeconds(0.5f);
            rabyGeo.gameObject.SetActive(true);
            controller.enabled = true;
            deadState = false;
            gravity = curGravity;
            isAlive = true;
            shootScript.shootEnabled = true;
            raycastScript.playerDead = false;
        }
        else
        {
            if (lifesNum == 0)
            {
                isAlive = false;
                audio.Stop();
                audio.PlayOneShot(dieSound);
                trans.parent = null;
                controller.enabled = false;
                shootScript.shootEnabled = false;
                rabyGeo.gameObject.SetActive(false);
                gravity = 0;
                verticalMove = 0;
                UnityEngine.Object.Instantiate(deadParticle, trans.position, Quaternion.identity);
                StartCoroutine_Auto(gameController.OutOfLifes());
            }
        }
    }

    public virtual void WalkSound()
    {
        if (isAlive)
        {
            // A step sounds when the RunSoundCrv curve rises above 0.2, and is re-armed only after
            // the curve drops below 0.18; the gap keeps one crossing from playing twice.
            if (!(anim.GetFloat("RunSoundCrv") <= 0.2f) && walkSound && canPlaySound)
            {
                audio.PlayOneShot(walkSound);
                canPlaySound = false;
            }
            if (!(anim.GetFloat("RunSoundCrv") >= 0.18f) && !canPlaySound)
            {
                canPlaySound = true;
            }
        }
    }

    public virtual void GroundedSound()
    {
        // Plays the step clip once on the frame of landing, and leaving the ground re-arms it; the
        // flag starts false, so starting on the ground is silent.
        if (controller.isGrounded && canPlayGroundSound && walkSound)
        {
            audio.PlayOneShot(walkSound);
            canPlayGroundSound = false;
        }
        if (!controller.isGrounded)
        {
            canPlayGroundSound = true;
        }
    }

    public virtual void Main()
    {
    }

    static PlayerMovement_JS()
    {
        jumping = false;
        shooting = false;
        jumpOn = false;
        jumpOffHeight = 0;
    }
}
