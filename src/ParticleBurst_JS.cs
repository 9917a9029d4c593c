/*
 * Destroys its own GameObject half a second after the particle system's start lifetime, counted
 * from Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ParticleBurst_JS : MonoBehaviour
{
    GameObject burst;
    public void Awake()
    {
        burst = gameObject;
    }
    public void Start()
    {
        StartCoroutine(RemoveBurst());
    }
    public System.Collections.IEnumerator RemoveBurst()
    {
        // With a startLifetime of 1.5, the object is destroyed 2 seconds after Start.
        yield return new WaitForSeconds(burst.particleSystem.startLifetime+0.5f);
        UnityEngine.Object.Destroy(burst);
    }
}
