/*
 * Gives the object a random starting heading about Y, then rotates it every frame by spinSpeed
 * degrees per second about its local Y axis. It destroys itself lifeSpan seconds after Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DamgeThrowCollectible_JS : MonoBehaviour
{
    public float spinSpeed;
    public float lifeSpan;
    Transform trans;
    public DamgeThrowCollectible_JS()
    {
        spinSpeed = 1f;
        lifeSpan = 1f;
    }
    public void Awake()
    {
        trans = transform;
    }
    public void Start()
    {
        // The integer overload of Random.Range gives a whole-degree heading from 0 to 359.
        trans.eulerAngles = new Vector3(0,UnityEngine.Random.Range(0,360),0);
        StartCoroutine(LifeSpan());
    }
    public void Update()
    {
        trans.Rotate(0,spinSpeed*Time.deltaTime,0);
    }
    public System.Collections.IEnumerator LifeSpan()
    {
        yield return new WaitForSeconds(lifeSpan);
        UnityEngine.Object.Destroy(trans.gameObject);
    }
}
