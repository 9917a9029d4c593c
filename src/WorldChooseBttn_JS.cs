/*
 * Drives one flower button on the world selection screen. Start restores whether its world is
 * unlocked from PlayerPrefs and shows or hides its lock note to match. Update animates and
 * textures the flower by that state, and while the button row is moving it turns off both this
 * button's trigger and the lock note's collider. Releasing an unlocked button loads its world
 * scene. LockNoteUI_JS calls SaveFlowerState and UnlockAudio when carrots are spent.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class WorldChooseBttn_JS : UnityEngine.MonoBehaviour
{
    public bool buttonActive;
    public int loadWorldLevel;
    public int carrotsToUnlock;
    public UnityEngine.Texture2D inactiveTexture;
    public UnityEngine.Texture2D activeTexture;
    public GameObject lockNoteUI;
    public UnityEngine.Transform flowerMesh;
    public UnityEngine.Renderer worldNumberIcon;
    public UnityEngine.Texture2D[] leafNumberDigits;
    public GameController_WorldChoose_JS gameController;
    private UnityEngine.Transform trans;
    private Animator anim;
    private BoxCollider trigger;
    private BoxCollider lockNoteBoxCol;
    private UnityEngine.Vector3 oldPos;
    private UnityEngine.Vector3 newPos;
    private UnityEngine.Vector3 velocity;
    private int loadPrefs;
    private UnityEngine.Material[] materials;
    public WorldChooseBttn_JS()
    {
    }

    public virtual void Awake()
    {
        this.trans = this.transform;
        this.anim = (Animator)this.trans.GetComponent(typeof(Animator));
        this.trigger = (BoxCollider)this.trans.GetComponent(typeof(BoxCollider));
    }

    public virtual void Start()
    {
        this.lockNoteBoxCol = (BoxCollider)this.lockNoteUI.GetComponent(typeof(BoxCollider));
        this.materials = new UnityEngine.Material[2];
        // The array made on the line above is replaced by the renderer's own materials. Update
        // recolours index 1, so the flower mesh needs at least two materials.
        this.materials = this.flowerMesh.renderer.materials;
        // The world number picks its texture directly, so leafNumberDigits needs an entry at index
        // loadWorldLevel.
        this.worldNumberIcon.material.mainTexture = this.leafNumberDigits[this.loadWorldLevel];
        this.oldPos = this.trans.position;
        // The key is "WorldActive_0" followed by the level number, so level 3 reads
        // "WorldActive_03". A missing key reads 0, which leaves the Inspector value of
        // buttonActive unchanged.
        this.loadPrefs = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition("WorldActive_0", this.loadWorldLevel));
        if (this.loadPrefs == 1)
        {
            this.buttonActive = true;
        }

        if (this.buttonActive)
        {
            this.lockNoteUI.SetActive(false);
        }
        else
        {
            this.lockNoteUI.SetActive(true);
        }
    }

    public virtual void Update()
    {
        this.anim.SetBool("FlowerActive", this.buttonActive);
        this.newPos = this.transform.position;
        UnityEngine.Vector3 displacement = this.newPos - this.oldPos;
        this.velocity = displacement / UnityEngine.Time.deltaTime;
        this.oldPos = this.newPos;
        // Beyond 0.85 units per second along x in either direction, the row counts as moving and
        // both colliders are off. Once it slows, only the collider for the current state is turned
        // back on: the trigger when unlocked, the lock note collider when locked.
        if (this.velocity.x > 0.85f || !(this.velocity.x >= -0.85f))
        {
            this.trigger.enabled = false;
            this.lockNoteBoxCol.enabled = false;
        }
        else if (this.buttonActive)
        {
            this.trigger.enabled = true;
        }
        else if (!this.buttonActive)
        {
            this.lockNoteBoxCol.enabled = true;
        }

        if (this.buttonActive)
        {
            this.materials[1].mainTexture = this.activeTexture;
        }
        else
        {
            this.materials[1].mainTexture = this.inactiveTexture;
        }
    }

    public virtual void SaveFlowerState(int newState)
    {
        // Uses the same key that Start reads. Only state 1 hides the lock note; other values are
        // saved without changing it.
        UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition("WorldActive_0", this.loadWorldLevel), newState);
        if (newState == 1)
        {
            this.lockNoteUI.SetActive(false);
        }
    }

    public virtual void UnlockAudio()
    {
        this.audio.Play();
    }

    public virtual void OnTouchEnd()
    {
        this.LoadWorld();
    }

    public virtual void LoadWorld()
    {
        // A locked button ignores release; unlocking happens through its lock note instead.
        if (this.buttonActive)
        {
            this.gameController.LoadingScreen(true);
            // The scene name is "World_0" followed by the level number, so level 2 loads
            // "World_02".
            UnityEngine.Application.LoadLevelAsync(RuntimeServices.op_Addition("World_0", this.loadWorldLevel));
        }
    }

    public virtual void Main()
    {
    }
}
