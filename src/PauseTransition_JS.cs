/*
 * Passes a pause toggle on to the level's GameManager_Levels_JS. That manager is found in Awake
 * through the game controller tag, and PauseSwitch forwards to it.
 */
using UnityEngine;

[System.Serializable]
public class PauseTransition_JS : UnityEngine.MonoBehaviour
{
    private bool pauseOn;
    private GameManager_Levels_JS gameController;
    public PauseTransition_JS()
    {
    }

    public virtual void Awake()
    {
        this.gameController = (GameManager_Levels_JS)UnityEngine.GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
    }

    public virtual void PauseSwitch()
    {
        this.gameController.PauseSwitch();
    }

    public virtual void Main()
    {
    }
}
