/*
 * Follows the same pickup flow as the legacy carrot, but adds numberCollected to the game
 * manager's bullets count. Either a player- or a helicopter-tagged collider collects it. Awake
 * caches the Transform, the legacy Animation and the game manager. OnEnable plays the rotation
 * clip with no random offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Collectible_BulletLegacy_JS : MonoBehaviour
{
    public int numberCollected;
    public ParticleSystem particleBurst;
    Transform trans;
    Animation anim;
    GameManager_Levels_JS gameManager;
    bool soundPlayed;
    public Collectible_BulletLegacy_JS()
    {
        numberCollected = 1;
    }
    public void Awake()
    {
        trans = transform;
        anim = (Animation) trans.GetComponent(typeof(Animation));
        gameManager = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
    }
    public void OnEnable()
    {
        anim.Play("RotateObject_Legacy");
    }
    public System.Collections.IEnumerator OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.player || col.tag == Tags.helicopter)
        {
            // The collider is turned off before the counter changes, so later trigger contacts
            // during the wait cannot collect twice.
            trans.collider.enabled = false;
            gameManager.bullets = gameManager.bullets + numberCollected;
            ParticleSystem particle = (ParticleSystem) UnityEngine.Object.Instantiate(particleBurst,trans.position,Quaternion.identity);
            particle.Play();
            audio.Play();
            trans.renderer.enabled = false;
            // Both objects stay alive until the burst's particle lifetime has passed.
            yield return new WaitForSeconds(particleBurst.startLifetime);
            UnityEngine.Object.Destroy(trans.gameObject);
            UnityEngine.Object.Destroy(particle.gameObject);
        }
    }
}
