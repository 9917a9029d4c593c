/*
 * Adds numberCollected to the game manager's carrotCollected count when a player- or
 * helicopter-tagged collider enters this object's trigger. It then plays a particle burst and a
 * sound, hides the mesh, and destroys both the carrot and the burst once the burst's particle
 * lifetime has passed. Awake caches the Transform, the legacy Animation, the game manager and an
 * object named "Achievements", which may be absent. OnEnable starts the rotation clip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CarrotCollect_Legacy_JS : MonoBehaviour
{
    public int numberCollected;
    public ParticleSystem particleBurst;
    Transform trans;
    Animation anim;
    GameManager_Levels_JS gameManager;
    bool soundPlayed;
    GameObject achievements;
    public CarrotCollect_Legacy_JS()
    {
        // Each pickup counts as one carrot unless the Inspector sets another value.
        numberCollected = 1;
    }
    public void Awake()
    {
        trans = transform;
        anim = (Animation) trans.GetComponent(typeof(Animation));
        gameManager = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
        achievements = GameObject.Find("Achievements");
    }
    public void OnEnable()
    {
        // A random start time in [0,1] keeps neighbouring carrots from spinning in step.
        anim["RotateObject_Legacy"].time = UnityEngine.Random.Range(0,1f);
        anim.Play("RotateObject_Legacy");
    }
    public System.Collections.IEnumerator OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.player || col.tag == Tags.helicopter)
        {
            // The collider is disabled first so that further contacts during the wait cannot add
            // the count again.
            trans.collider.enabled = false;
            gameManager.carrotCollected = gameManager.carrotCollected + numberCollected;
            // The message is sent only if Awake found the object.
            if(achievements)
            achievements.SendMessage("CollectCarrotAch");
            ParticleSystem particle = (ParticleSystem) UnityEngine.Object.Instantiate(particleBurst,trans.position,Quaternion.identity);
            particle.Play();
            audio.Play();
            trans.renderer.enabled = false;
            // The burst has this long to finish before its object is destroyed.
            yield return new WaitForSeconds(particleBurst.startLifetime);
            UnityEngine.Object.Destroy(trans.gameObject);
            UnityEngine.Object.Destroy(particle.gameObject);
        }
    }
}
