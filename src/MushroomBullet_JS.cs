/*
 * Moves the bullet by moveDirection per second in world space and destroys it after lifeTime
 * seconds. A player hit calls GetDamage with mushDirection cast to int. A hit on a player or a
 * static object destroys the bullet.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MushroomBullet_JS : MonoBehaviour
{
    /// <summary>
    /// The three hidden fields stay zero until set after instantiation; with lifeTime 0, the first
    /// Update destroys the bullet.
    /// </summary>
    [HideInInspector]
    public Vector3 moveDirection;
    [HideInInspector]
    public float lifeTime;
    [HideInInspector]
    public float mushDirection;
    Transform trans;
    float lifeTimeTimer;
    public MushroomBullet_JS()
    {
    }
    public void Awake()
    {
        trans = transform;
    }
    public void Update()
    {
        trans.Translate(moveDirection*Time.deltaTime,Space.World);
        lifeTimeTimer = lifeTimeTimer + Time.deltaTime;
        if(lifeTimeTimer >= lifeTime)
        {
            UnityEngine.Object.Destroy(trans.gameObject);
        }
    }
    public void OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.player)
        {
            PlayerMovement_JS pm = (PlayerMovement_JS) col.transform.GetComponent(typeof(PlayerMovement_JS));
            // The cast truncates toward zero, so -1.0 passes -1 and 0.9 passes 0.
            pm.GetDamage((int) mushDirection);
            UnityEngine.Object.Destroy(trans.gameObject);
        }
        else if(col.tag == Tags.staticObject)
        {
            UnityEngine.Object.Destroy(trans.gameObject);
        }
    }
}
