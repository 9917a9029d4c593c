/*
 * Fires a heart projectile when the ShootCrv animation curve rises above 0.4, spending one bullet
 * from the game manager's count. ShootOneBullet holds shootEnabled false until the curve drops
 * back, so each shot animation fires once. With no bullets left, it shows the no-bullets object
 * for noBulletsBlink seconds. PlayerMovement_JS also turns shootEnabled off while the player is
 * dead.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerShoot_JS : MonoBehaviour
{
    public Transform hearthObject;
    public Transform bulletStartPos;
    public AudioClip shootAudio;
    public bool shootEnabled;
    public GameObject noBulletsGUI;
    /// <summary>
    /// Seconds the no-bullets object stays visible after each empty shot.
    /// </summary>
    public float noBulletsBlink;
    protected Transform trans;
    protected Transform bulletHeart;
    protected GameManager_Levels_JS gameManager;
    protected Animator rabyAnim;
    protected int bulletsCount;
    protected GameObject noBulletsInst;
    protected Transform noBulletsInstTrans;
    protected GameObject achievements;

    public PlayerShoot_JS()
    {
        shootEnabled = true;
        noBulletsBlink = 0.833f;
    }

    public virtual void Awake()
    {
        trans = transform;
        rabyAnim = ((Animator)(GetComponent(typeof(Animator))));
        gameManager = (GameManager_Levels_JS)GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
        achievements = GameObject.Find("Achievements");
    }

    public virtual void Update()
    {
        // Local copy refreshed each frame; the game manager holds the real count.
        bulletsCount = gameManager.bullets;
        if (!(rabyAnim.GetFloat("ShootCrv") <= 0.4f))
        {
            // Starts a coroutine on every frame the curve is high; once a shot is under way,
            // shootEnabled is false, so later ones fire nothing.
            StartCoroutine_Auto(ShootOneBullet());
        }
    }

    public virtual IEnumerator ShootOneBullet()
    {
        if (shootEnabled && bulletsCount > 0)
        {
            shootEnabled = false;
            bulletHeart = ((Transform)(UnityEngine.Object.Instantiate(hearthObject, bulletStartPos.position, Quaternion.identity)));
            --bulletsCount;
            // Decrements the shared count too, so the next frame's copy stays in step.
            gameManager.bullets = gameManager.bullets - 1;
            MoveBullet();
            if (achievements)
            {
                achievements.SendMessage("BulletShotAch", SendMessageOptions.DontRequireReceiver);
            }
            if (shootAudio)
            {
                audio.PlayOneShot(shootAudio);
            }
            while (rabyAnim.GetFloat("ShootCrv") > 0.4f)
            {
                yield return null;
            }
            shootEnabled = true;
        }
        else
        {
            if (bulletsCount <= 0)
            {
                StartCoroutine_Auto(NoBulletsGUI());
            }
        }
    }

    public virtual void MoveBullet()
    {
        // The player's forward in world space, shifted by -0.2 on z, is handed to the bullet as
        // its direction.
        Vector3 dir = trans.TransformDirection(Vector3.forward);
        dir -= new Vector3(0, 0, 0.2f);
        ((HearthBullet_JS)bulletHeart.GetComponent(typeof(HearthBullet_JS))).direction = dir;
    }

    public virtual IEnumerator NoBulletsGUI()
    {
        noBulletsGUI.SetActive(true);
        yield return new WaitForSeconds(noBulletsBlink);
        noBulletsGUI.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
