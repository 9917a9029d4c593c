/*
 * Turns a touch on this button into a shot request. OnTouchBegin raises a flag, and the next
 * Update clears it and sets the static PlayerMovement_JS.shooting.
 */
using UnityEngine;

[System.Serializable]
public class ShootTransition_JS : UnityEngine.MonoBehaviour
{
    private PlayerMovement_JS playerController;
    private bool shoot;
    public ShootTransition_JS()
    {
    }

    public virtual void Awake()
    {
        this.playerController = (PlayerMovement_JS)UnityEngine.GameObject.FindGameObjectWithTag(Tags.player).GetComponent(typeof(PlayerMovement_JS));
    }

    public virtual void Update()
    {
        if (this.shoot)
        {
            this.shoot = false;
            // Set through the static field, not the cached instance. This class only ever sets it
            // to true.
            PlayerMovement_JS.shooting = true;
        }
    }

    public virtual void OnTouchBegin()
    {
        this.shoot = true;
    }

    public virtual void OnTouchEnd()
    {
        this.shoot = false;
    }

    public virtual void Main()
    {
    }
}
