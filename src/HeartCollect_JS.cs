/*
 * Implements a life pickup: a player or helicopter entering the trigger adds numberCollected to
 * the game manager's lifesNum. Unlike the other pickups, it is deactivated rather than destroyed,
 * so it can be enabled again. OnEnable restarts its rotation state at a random normalized time
 * each time it is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HeartCollect_JS : MonoBehaviour
{
    public float spinSpeed;
    public int numberCollected;
    public ParticleSystem particleBurst;
    Transform trans;
    Animator anim;
    GameManager_Levels_JS gameManager;
    bool soundPlayed;
    public HeartCollect_JS()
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
    public void OnEnable()
    {
        anim.Play("Rotation_BlendTree",0,UnityEngine.Random.Range(0,1f));
        anim.SetFloat("RotateSpeed",spinSpeed);
    }
    public System.Collections.IEnumerator OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.player || col.tag == Tags.helicopter)
        {
            if(trans.parent != null)
            trans.parent = null;
            // The collider is disabled before lives are added so that repeat contacts during the
            // wait cannot count twice.
            trans.collider.enabled = false;
            gameManager.lifesNum = gameManager.lifesNum + numberCollected;
            ParticleSystem particle = (ParticleSystem) UnityEngine.Object.Instantiate(particleBurst,trans.position,Quaternion.identity);
            // The burst is parented to the pickup. After the wait it is stopped, cleared and
            // deactivated rather than destroyed.
            particle.transform.parent = trans;
            particle.Play();
            audio.Play();
            trans.renderer.enabled = false;
            // Once the burst's particle lifetime has passed, the particles are removed and both
            // objects are switched off.
            yield return new WaitForSeconds(particleBurst.startLifetime);
            particle.Stop();
            particle.Clear();
            particle.gameObject.SetActive(false);
            trans.gameObject.SetActive(false);
        }
    }
}
