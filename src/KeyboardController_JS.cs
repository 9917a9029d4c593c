/*
 * Reads keyboard or gamepad input each frame and passes it on. Horizontal input and jump or shoot
 * flags go to static fields on PlayerMovement_JS, and a held Jump drives the helicopter's jumping
 * flag. canMove, set by GameManager_Levels_JS, gates all of this, while Escape toggles pause
 * either way.
 */
using System;
using UnityEngine;

[Serializable]
public class KeyboardController_JS : MonoBehaviour
{
    [HideInInspector]
    public bool canMove = true;
    private Transform trans;
    private GameManager_Levels_JS gameController;
    private GameObject player;
    private GameObject helicopter;
    private PlayerMovement_JS playerMovement;
    private ChopperMovement_JS chopperMovement;
    private float inputHorizontal;

    public virtual void Awake()
    {
        this.trans = this.transform;
        // Expects GameManager_Levels_JS on the same object, which in turn fetches this component
        // from its own transform.
        this.gameController = (GameManager_Levels_JS) this.trans.GetComponent(typeof(GameManager_Levels_JS));
        this.player = GameObject.FindGameObjectWithTag(Tags.player);
        this.helicopter = GameObject.FindGameObjectWithTag(Tags.helicopter);
        // Either the player or the helicopter may be missing from a level, so each is looked up
        // and used only if found.
        if (this.player)
            this.playerMovement = (PlayerMovement_JS) this.player.GetComponent(typeof(PlayerMovement_JS));
        if (this.helicopter)
            this.chopperMovement = (ChopperMovement_JS) this.helicopter.GetComponent(typeof(ChopperMovement_JS));
    }

    public virtual void Update()
    {
        if (this.canMove)
        {
            this.inputHorizontal = Input.GetAxis("Horizontal");
            if (this.player)
            {
                // GetButtonDown is true only on the frame the button goes down, and the flag is
                // only ever set to true here.
                if (Input.GetButtonDown("Jump"))
                    PlayerMovement_JS.jumping = true;
                if (Input.GetButtonDown("Fire1"))
                    PlayerMovement_JS.shooting = true;
            }
            if (this.helicopter)
            {
                this.chopperMovement.endLevel = false;
                // Uses GetButton, not GetButtonDown, so the helicopter keeps jumping for as long
                // as Jump is held.
                if (Input.GetButton("Jump"))
                    this.chopperMovement.jumping = true;
                else
                    this.chopperMovement.jumping = false;
            }
            // Written even when the level has no player, because the field is static.
            PlayerMovement_JS.inputHorizontal = this.inputHorizontal;
        }
        else
        {
            PlayerMovement_JS.inputHorizontal = 0;
            if (this.helicopter)
                this.chopperMovement.endLevel = true;
        }
        // This sits outside the canMove check so Escape can still unpause while controls are off.
        if (Input.GetKeyDown(KeyCode.Escape))
            this.gameController.PauseSwitch();
    }
}
