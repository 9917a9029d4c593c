/*
 * A spinning bonus carrot. When the player touches it, it adds one to the level's carrot count and
 * notifies the Achievements object. It then turns off its collider, hides itself while a burst and
 * sound play, and after the burst's lifetime destroys its parent object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CarrotCollect_Bonus_JS : MonoBehaviour
{
    public float spinSpeed;
    public ParticleSystem particleBurst;
    public AudioClip collectSound;
    private Transform trans;
    private float startRotation;
    private GameManager_Levels_JS gameManager;
    private bool rigidBodyMove;
    private GameObject achievements;

    public CarrotCollect_Bonus_JS()
    {
        this.spinSpeed = 200f;
        this.rigidBodyMove = true;
    }

    public virtual void Awake()
    {
        this.trans = this.transform;
        // Needs an object tagged as the game controller with GameManager_Levels_JS on it when this
        // object wakes.
        this.gameManager = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
        this.achievements = GameObject.Find("Achievements");
    }

    public virtual void Start()
    {
        // Range with integer arguments returns a whole number from 0 to 719, and angles past 360
        // wrap to the same orientation. Carrots placed together therefore start at different
        // angles.
        this.startRotation = UnityEngine.Random.Range(0, 720);
        this.trans.eulerAngles = new Vector3(0f, this.startRotation, 0f);
    }

    public virtual void Update()
    {
        // spinSpeed is in degrees per second, and setting it to 0 on pickup stops the spin.
        this.trans.Rotate(0f, Time.deltaTime*this.spinSpeed, 0f);
    }

    /// <summary>
    /// Written as a coroutine so the pickup can wait for the burst before destroying anything.
    /// </summary>
    public virtual System.Collections.IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.tag == Tags.player)
        {
            this.gameManager.carrotCollected = this.gameManager.carrotCollected + 1;
            if (this.achievements)
                this.achievements.SendMessage("CollectCarrotAch");
            // Turned off before the wait so further contacts during the burst are not counted
            // again.
            this.transform.collider.enabled = false;
            this.spinSpeed = 0;
            ParticleSystem particle = (ParticleSystem) UnityEngine.Object.Instantiate(this.particleBurst, this.trans.position, Quaternion.identity);
            // The burst is parented to the carrot, so destroying the parent object below removes
            // it too.
            particle.transform.parent = this.trans;
            particle.Play();
            this.audio.PlayOneShot(this.collectSound);
            this.trans.renderer.enabled = false;
            // The wait uses scaled time, so it stretches if the game is paused.
            yield return new WaitForSeconds(this.particleBurst.startLifetime);
            UnityEngine.Object.Destroy(this.trans.parent.gameObject);
        }
    }
}
