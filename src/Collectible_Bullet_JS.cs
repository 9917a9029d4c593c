/*
 * Implements a bullet pickup driven by a Mecanim Animator. Start plays "Rotation_BlendTree" at a
 * random normalized time and sets its RotateSpeed parameter from spinSpeed. Only a player-tagged
 * collider collects it. Collection adds numberCollected to the game manager's bullets, plays a
 * burst and a sound, hides the mesh, and destroys this object and the burst after the burst's
 * particle lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Collectible_Bullet_JS : MonoBehaviour
{
    public float spinSpeed;
    public int numberCollected;
    public ParticleSystem particleBurst;
    Transform trans;
    Animator anim;
    GameManager_Levels_JS gameManager;
    float randomValue;
    public Collectible_Bullet_JS()
    {
        spinSpeed = 1f;
        numberCollected = 1;
    }
    public void Awake()
    {
        trans = transform;
        anim = (Animator) trans.GetComponent(typeof(Animator));
        gameManager = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
    }
    public void Start()
    {
        // The normalized start time in [0,1] spreads pickups across the rotation cycle; a value of
        // 0.5 starts halfway through.
        randomValue = UnityEngine.Random.Range(0,1f);
        anim.Play("Rotation_BlendTree",0,randomValue);
        anim.SetFloat("RotateSpeed",spinSpeed);
    }
    public System.Collections.IEnumerator OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.player)
        {
            // The collider is disabled first so that a repeat trigger during the wait cannot add
            // bullets again.
            trans.collider.enabled = false;
            gameManager.bullets = gameManager.bullets + numberCollected;
            ParticleSystem particle = (ParticleSystem) UnityEngine.Object.Instantiate(particleBurst,trans.position,Quaternion.identity);
            particle.Play();
            audio.Play();
            trans.renderer.enabled = false;
            yield return new WaitForSeconds(particleBurst.startLifetime);
            UnityEngine.Object.Destroy(trans.gameObject);
            UnityEngine.Object.Destroy(particle.gameObject);
        }
    }
}
