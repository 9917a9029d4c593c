/*
 * A collectible carrot whose spin is driven by an Animator blend tree. When the player or the
 * helicopter touches it, it adds numberCollected to the level's carrot count, hides itself, and
 * plays a burst and its AudioSource. After the burst's lifetime it destroys both itself and the
 * burst.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CarrotCollect_JS : MonoBehaviour
{
    public float spinSpeed;
    public int numberCollected;
    public ParticleSystem particleBurst;
    private Transform trans;
    private Animator anim;
    private GameManager_Levels_JS gameManager;
    private bool soundPlayed;
    private float randomValue;

    public CarrotCollect_JS()
    {
        this.spinSpeed = 1f;
        // One pickup can count as several carrots; the level manager clamps the total to 999 each
        // frame.
        this.numberCollected = 1;
    }

    public virtual void Awake()
    {
        this.trans = this.transform;
        this.anim = (Animator) this.trans.GetComponent(typeof(Animator));
        this.gameManager = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
        // randomValue is a normalized start time in 0..1, so carrots do not rotate in step; it is
        // drawn here because OnEnable, which uses it, runs before Start.
        this.randomValue = UnityEngine.Random.Range(0f, 1f);
    }

    public virtual void OnEnable()
    {
        // Starts the blend tree in layer 0 at normalized time randomValue. Because this is in
        // OnEnable, re-enabling the carrot restarts it at the same offset.
        this.anim.Play("Rotation_BlendTree", 0, this.randomValue);
        this.anim.SetFloat("RotateSpeed", this.spinSpeed);
    }

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.tag == Tags.player || col.tag == Tags.helicopter)
        {
            // The collider is turned off before the count, so a second contact during the burst
            // does not count again.
            this.trans.collider.enabled = false;
            this.gameManager.carrotCollected = this.gameManager.carrotCollected + this.numberCollected;
            // The burst is not parented to the carrot, so it is destroyed on its own after the
            // wait.
            ParticleSystem particle = (ParticleSystem) UnityEngine.Object.Instantiate(this.particleBurst, this.trans.position, Quaternion.identity);
            particle.Play();
            this.audio.Play();
            this.trans.renderer.enabled = false;
            yield return new WaitForSeconds(this.particleBurst.startLifetime);
            UnityEngine.Object.Destroy(this.trans.gameObject);
            UnityEngine.Object.Destroy(particle.gameObject);
        }
    }
}
