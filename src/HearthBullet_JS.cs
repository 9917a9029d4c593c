/*
 * Moves a fired bullet along direction at bulletTransSpeed in world space while spinning it about
 * Y, and destroys it after lifeTime seconds. Every frame its z position is forced back to 0, so it
 * stays on one plane. When it enters a trigger, the collider's tag selects which component on that
 * object is called, mostly MakeHappy or GetShot, and then the bullet is destroyed. Colliders whose
 * tag is not listed leave it flying.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class HearthBullet_JS : MonoBehaviour
{
    public float bulletTransSpeed;
    public float bulletRotSpeed;
    public float lifeTime;
    [HideInInspector]
    public Vector3 direction;
    Transform trans;
    float lifeTimeTimer;
    public HearthBullet_JS()
    {
        bulletTransSpeed = 5;
        bulletRotSpeed = 5;
        lifeTime = 5;
    }
    public void Awake()
    {
        trans = transform;
    }
    public void Update()
    {
        trans.Translate((direction*Time.deltaTime)*bulletTransSpeed,Space.World);
        trans.Rotate(0,Time.deltaTime*bulletRotSpeed,0);
        // Elapsed time accumulates here; at 60 fps with lifeTime 5, the bullet is destroyed on the
        // frame where the sum reaches 5, about frame 300.
        lifeTimeTimer = lifeTimeTimer + Time.deltaTime;
        if(lifeTimeTimer >= lifeTime)
        {
            DestroyBullet();
        }
        // Any drift off z = 0 is snapped back while x and y are kept.
        if(trans.position.z > 0 || trans.position.z < 0)
        {
            trans.position = new Vector3(trans.position.x,trans.position.y,0);
        }
    }
    public void OnTriggerEnter(Collider col)
    {
        if(col.tag == Tags.madMushroom)
        {
            // Only a hit on the mushroom's CharacterController counts; other colliders on a
            // madMushroom-tagged object neither shoot the mushroom nor stop the bullet.
            if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetTypeOf(col),typeof(CharacterController)))
            {
                ((MadMushroom_Controller_JS) col.gameObject.GetComponent(typeof(MadMushroom_Controller_JS))).GotShot();
                DestroyBullet();
            }
        }
        else if(col.tag == Tags.happyFlower)
        {
            ((FlowerHappy_Action) col.gameObject.GetComponent(typeof(FlowerHappy_Action))).MakeHappy();
            DestroyBullet();
        }
        else if(col.tag == Tags.jumpFlower)
        {
            ((FlowerJump_Trigger_JS) col.gameObject.GetComponent(typeof(FlowerJump_Trigger_JS))).MakeHappy();
            DestroyBullet();
        }
        else if(col.tag == Tags.bridgeFlower)
        {
            ((FlowerBridge_Action_JS) col.gameObject.GetComponent(typeof(FlowerBridge_Action_JS))).MakeHappy();
            DestroyBullet();
        }
        else if(col.tag == Tags.guideFlower)
        {
            ((FlowerGuide_Action_JS) col.gameObject.GetComponent(typeof(FlowerGuide_Action_JS))).MakeHappy();
            DestroyBullet();
        }
        else if(col.tag == Tags.redMush)
        {
            ((RedMush_Trigger_JS) col.gameObject.GetComponent(typeof(RedMush_Trigger_JS))).MakeHappy();
            DestroyBullet();
        }
        else if(col.tag == Tags.tunnelDoor)
        {
            ((char_DoorFace_Trigger_JS) col.gameObject.GetComponent(typeof(char_DoorFace_Trigger_JS))).MakeHappy();
            DestroyBullet();
        }
        else if(col.tag == Tags.startEndFlower)
        {
            ((FlowerStartEnd_TriggerOpen_JS) col.gameObject.GetComponent(typeof(FlowerStartEnd_TriggerOpen_JS))).MakeHappy();
            DestroyBullet();
        }
        else if(col.tag == Tags.teleportFlower)
        {
            ((FlowerTeleport_TriggerOpen_JS) col.GetComponent(typeof(FlowerTeleport_TriggerOpen_JS))).MakeHappy();
            DestroyBullet();
        }
        else if(col.tag == Tags.shootingFlower)
        {
            ((FlowerShoot_Action_JS) col.GetComponent(typeof(FlowerShoot_Action_JS))).GetShot();
            DestroyBullet();
        }
        else if(col.tag == Tags.shootFlowerTwin)
        {
            ((FlowerShootTwin_GetShotTrigger_JS) col.GetComponent(typeof(FlowerShootTwin_GetShotTrigger_JS))).GetShot();
            DestroyBullet();
        }
        else if(col.tag == Tags.staticObject)
        {
            // Static objects only stop the bullet.
            DestroyBullet();
        }
    }
    /// <summary>
    /// Unity defers Destroy until after the current Update loop, so the rest of Update still runs
    /// after this call.
    /// </summary>
    public void DestroyBullet()
    {
        UnityEngine.Object.Destroy(trans.gameObject);
    }
}
