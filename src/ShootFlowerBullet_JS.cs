/*
 * Moves the bullet by moveDirection times speed per second in world space and destroys it after
 * lifeTime seconds. A player hit calls the player's CallBackToCheckpoint, and a guideFlower hit
 * calls CallMakeSad. Those hits and a hit on a static object all destroy the bullet.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShootFlowerBullet_JS : MonoBehaviour
{
    public float speed;
    public float lifeTime;
    public Vector3 moveDirection;
    Transform trans;
    float lifeTimeTimer;
    public ShootFlowerBullet_JS()
    {
        speed = 1f;
        lifeTime = 1f;
    }
    public void Awake()
    {
        trans = transform;
    }
    public void Start()
    {
        // The direction is scaled once in Start, so Update can use it directly; (1,0,0) with speed
        // 4 becomes (4,0,0), or 4 units per second. Later changes to moveDirection are not
        // rescaled.
        moveDirection = moveDirection*speed;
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
            ((PlayerMovement_JS) col.transform.GetComponent(typeof(PlayerMovement_JS))).CallBackToCheckpoint();
            UnityEngine.Object.Destroy(trans.gameObject);
        }
        else if(col.tag == Tags.guideFlower) {
            ((FlowerGuide_Action_JS) col.transform.GetComponent(typeof(FlowerGuide_Action_JS))).CallMakeSad();
            UnityEngine.Object.Destroy(trans.gameObject);
        }
        else if(col.tag == Tags.staticObject)
        {
            UnityEngine.Object.Destroy(trans.gameObject);
        }
    }
}
