/*
 * Fires bullets for the owning tank. Init must set tank before Fire, which plays the effects,
 * spawns countBulletOneShoot bullets at the barrel under tank.main.objPathBullets, and launches
 * the throwable ones with a randomly spread velocity.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	[Header("Контролы")]
	public Tank tank;


	[Header("Объекты и Компоненты")]
	public GameObject bulletPrefab;
	public Transform trunkTrans;
	public ParticleSystem particle;
	public AudioSource audioSource;
	public Vector3 velocityBulletV3;
	public float dispersionBulletFire;
	public Vector3 positonInHandV3;
	public Vector3 rotationInHandV3;

	[Header("Настройки")]
	public float timeCooldownFireOneShote = .2f;
	public int countBulletOneShoot = 1;
	public bool isFireEffect = true;


	public void Init(Tank owner)
	{
		tank = owner;
	}

	public void Fire()
	{
		if (isFireEffect)
		{
			particle.Play();
			if(audioSource != null) audioSource.Play();
			
		}


		for (int i=0; i < countBulletOneShoot; i++)
		{
			Bullet bullet = InstaBullet(bulletPrefab, tank.main.objPathBullets, trunkTrans.position);
			bullet.tankLaunch = tank;
			bullet.Init();

			if (bullet.isThrow)
			{
				bullet.body.isKinematic = false;
				// With velocityBulletV3 (20, 5) and dispersion 1, forward speed is 20, upward
				// speed is 4 to 6 and sideways speed is -1 to 1.
				bullet.body.velocity = trunkTrans.forward * velocityBulletV3.x + trunkTrans.up * (velocityBulletV3.y + Random.Range(-dispersionBulletFire, dispersionBulletFire)) + trunkTrans.right*Random.Range(-dispersionBulletFire, dispersionBulletFire);
			}
		}
			
	}

	private Bullet InstaBullet(GameObject prefab, Transform path, Vector3 position)
	{
		GameObject obj = GameObject.Instantiate(prefab);
		// Position and rotation are set after parenting, so they are world values and the parent's
		// transform does not offset them.
		obj.transform.parent = path;
		obj.transform.position = position;
		obj.transform.rotation = trunkTrans.rotation;

		return obj.GetComponent<Bullet>();
	}
}
