/*
 * Handles touch input for a level. Each frame it either passes the joystick control's x velocity
 * to PlayerMovement_JS and enables the on-screen controls, or zeroes the input and disables them.
 * In a helicopter level it sets the chopper's endLevel flag instead. canMove is switched by
 * GameManager_Levels_JS. ctrlsType, loaded at Start from the saved "ControlsState" value, picks
 * joystick (0) or left/right buttons (1).
 */
using System;
using UnityEngine;

[Serializable]
public class iOS_Controller_JS : MonoBehaviour
{
    public JoystickMoveCtrl_JS joystickMoveCtrl;
    public EasyButton jumpButton;
    public EasyButton shootButton;
    public EasyJoystick moveJoystick;
    public EasyButton moveLeftBttn;
    public EasyButton moveRightBttn;
    public GameObject buttonsTransition;
    [HideInInspector]
    public bool canMove = true;
    private GameObject player;
    private GameObject chopper;
    private PlayerMovement_JS playerMove;
    private ChopperMovement_JS chopperMove;
    /// <summary>
    /// 0 selects the joystick and 1 the left and right buttons; SwitchControls reduces any other
    /// saved value to 0.
    /// </summary>
    public int ctrlsType;

    public virtual void Awake()
    {
        this.player = GameObject.FindGameObjectWithTag(Tags.player);
        this.chopper = GameObject.FindGameObjectWithTag(Tags.helicopter);
        if (this.player)
            this.playerMove = (PlayerMovement_JS) this.player.GetComponent(typeof(PlayerMovement_JS));
        if (this.chopper)
            this.chopperMove = (ChopperMovement_JS) this.chopper.GetComponent(typeof(ChopperMovement_JS));
    }

    public virtual void Start()
    {
        this.SwitchControls();
    }

    public virtual void Update()
    {
        if (this.canMove)
        {
            // The player is checked first, so if a scene has both, the chopper branch does not
            // run.
            if (this.player)
                PlayerMovement_JS.inputHorizontal = this.joystickMoveCtrl.velocity.x;
            else if (this.chopper)
                this.chopperMove.endLevel = false;
            // ControlsState runs every frame, so a control turned off elsewhere comes back on the
            // next frame while canMove is true.
            this.ControlsState(true);
        }
        else
        {
            if (this.player)
                PlayerMovement_JS.inputHorizontal = 0;
            else if (this.chopper)
                this.chopperMove.endLevel = true;
            this.ControlsState(false);
        }
    }

    public virtual void ControlsState(bool activate)
    {
        if (activate)
        {
            this.jumpButton.enable = true;
            this.shootButton.enable = true;
            // Only the selected scheme is enabled; the other scheme's controls are not turned off
            // here.
            if (this.ctrlsType == 0)
                this.moveJoystick.enable = true;
            else if (this.ctrlsType == 1)
            {
                this.moveLeftBttn.enable = true;
                this.moveRightBttn.enable = true;
            }
        }
        else
        {
            this.jumpButton.enable = false;
            this.shootButton.enable = false;
            // Disables both schemes whatever ctrlsType is.
            this.moveJoystick.enable = false;
            this.moveLeftBttn.enable = false;
            this.moveRightBttn.enable = false;
        }
    }

    public virtual void SwitchControls()
    {
        if (PlayerPrefs.HasKey("ControlsState"))
            this.ctrlsType = PlayerPrefs.GetInt("ControlsState");
        else
            this.ctrlsType = 0;
        // Unknown saved values fall back to the joystick, and ActivateJoystick then sets ctrlsType
        // to 0.
        if (this.ctrlsType == 0)
            this.ActivateJoystick();
        else if (this.ctrlsType == 1)
            this.ActivateBttns();
        else
            this.ActivateJoystick();
    }

    public virtual void ActivateJoystick()
    {
        // buttonsTransition is shown only for the button scheme.
        this.buttonsTransition.SetActive(false);
        this.ctrlsType = 0;
    }

    public virtual void ActivateBttns()
    {
        this.buttonsTransition.SetActive(true);
        this.ctrlsType = 1;
    }
}
