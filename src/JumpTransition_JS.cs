/*
 * Turns a touch on this button into a jump request. OnTouchBegin, such as the one ScreenTouch_JS
 * sends, raises a flag. The next Update clears that flag and sets the static
 * PlayerMovement_JS.jumping.
 */
using UnityEngine;

[System.Serializable]
public class JumpTransition_JS : UnityEngine.MonoBehaviour
{
    private PlayerMovement_JS playerController;
    private bool jumpOn;
    public JumpTransition_JS()
    {
    }

    public virtual void Awake()
    {
        this.playerController = (PlayerMovement_JS)UnityEngine.GameObject.FindGameObjectWithTag(Tags.player).GetComponent(typeof(PlayerMovement_JS));
    }

    public virtual void Update()
    {
        if (this.jumpOn)
        {
            this.jumpOn = false;
            // Set through the static field, not the cached instance. This class only ever sets it
            // to true.
            PlayerMovement_JS.jumping = true;
        }
    }

    public virtual void OnTouchBegin()
    {
        this.jumpOn = true;
    }

    public virtual void OnTouchEnd()
    {
        this.jumpOn = false;
    }

    public virtual void Main()
    {
    }
}
