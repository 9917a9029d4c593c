/*
 * Unlocks a world-select flower from PlayerPrefs and loads that world's scene on mouse release.
 * The Animator's FlowerActive bool shows whether the button is active.
 */
using UnityEngine;

[System.Serializable]
public class char_FlowerWorldButton_Action_JS : MonoBehaviour
{
    public bool buttonActive;
    public int worldToLoad;

    private Transform trans;
    private Animator anim;
    private int worldActive;

    public virtual void Awake() {
        trans = transform;
        anim = (Animator) trans.GetComponent(typeof(Animator));
    }

    public virtual void Start() {
        // For worldToLoad 2 the key is "WorldActive_02", and the scene loaded is "World_02"; a
        // missing key reads as 0, which leaves the button as set in the Inspector.
        worldActive = PlayerPrefs.GetInt("WorldActive_0" + worldToLoad);
        if (worldActive == 1)
        {
            buttonActive = true;
        }
        AdjustAnimation();
    }

    public virtual void AdjustAnimation() {
        anim.SetBool("FlowerActive", buttonActive);
    }

    public virtual void OnMouseDown() {
    }

    public virtual void OnMouseUp() {
        if (buttonActive)
        {
            Application.LoadLevel("World_0" + worldToLoad);
        }
    }
}
