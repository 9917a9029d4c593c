/*
 * Fires one bullet each time the Animator's ShootCrv curve rises above 0.4. Update starts
 * ShootBullet on every such frame, but canShoot lets only the first one through. That call spawns
 * the bullet at bulletGun and hands it the direction, the lifetime and the controller's
 * mushDirection. It then waits until the curve drops to 0.4 or below before allowing another shot.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MadMush_Shoot_JS : UnityEngine.MonoBehaviour
{
	
	public UnityEngine.Transform bullet;
	
	public UnityEngine.Transform bulletGun;
	
	public float bulletSpeed;
	
	public float bulletLifetime;
	
	public float bulletXOffset;
	
	public float bulletYOffset;
	
	public UnityEngine.AudioClip shootAudio;
	
	private UnityEngine.Transform trans;
	
	private UnityEngine.Animator anim;
	
	private bool canShoot;
	
	private MadMushroom_Controller_JS mushCtrlJS;
	
	public MadMush_Shoot_JS()
	{
		bulletSpeed = 1f;
		bulletLifetime = 3f;
		bulletXOffset = 0.1f;
		bulletYOffset = 1.0f;
		canShoot = true;
	}
	
	public virtual void  Awake()
	{
		trans = transform;
		anim = (UnityEngine.Animator)trans.GetComponent(typeof(UnityEngine.Animator));
		mushCtrlJS = (MadMushroom_Controller_JS)trans.GetComponent(typeof(MadMushroom_Controller_JS));
	}
	
	public virtual void  Update()
	{
		// This check runs every frame, so a curve held above 0.4 keeps starting coroutines that
		// return at once while canShoot is false.
		if (!(anim.GetFloat("ShootCrv") <= 0.4f))
		{
			StartCoroutine_Auto(ShootBullet());
		}
	}
	
	public virtual IEnumerator  ShootBullet()
	{
		if (canShoot)
		{
			canShoot = false;
			audio.PlayOneShot(shootAudio);
			UnityEngine.Vector3 bulletDir;
			UnityEngine.Transform bulletInstance;
			MushroomBullet_JS bulletScript;
			// Speed is folded into the direction: with bulletSpeed 2, local forward (0,0,1)
			// becomes a world vector of length 2.
			bulletDir = trans.TransformDirection(UnityEngine.Vector3.forward * bulletSpeed);
			bulletInstance = ((UnityEngine.Transform)UnityEngine.Object.Instantiate(bullet, bulletGun.position, UnityEngine.Quaternion.identity));
			bulletScript = (MushroomBullet_JS)bulletInstance.GetComponent(typeof(MushroomBullet_JS));
			bulletScript.moveDirection = bulletDir;
			bulletScript.lifeTime = bulletLifetime;
			bulletScript.mushDirection = mushCtrlJS.mushDirection;
			// Yields one frame at a time until the curve falls back, so one rise of the curve
			// yields exactly one bullet.
			while (anim.GetFloat("ShootCrv") > 0.4f)
			{
				yield return null;
			}
			
			canShoot = true;
		}
	}
	
	public virtual void  Main()
	{
	}
}
