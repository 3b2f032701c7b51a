/*
 * Fires the Weapon built by Scene.Weapon and inspects the bullets placed under objPathBullets,
 * along with the play counts of its particle and audio effects.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
	readonly Weapon weapon = Scene.Weapon();

	Transform Bullets => weapon.tank.main.objPathBullets;

	[Fact]
	public void FireThrowsBulletsFromTheTrunk()
	{
		weapon.Fire();
		var bullet = Bullets.GetChild(0);
		Assert.Equal(new Vector3(1, 2, 3), bullet.position);
		Assert.Equal(weapon.trunkTrans.rotation, bullet.rotation);
		Assert.False(bullet.GetComponent<Rigidbody>().isKinematic);
		// Velocity matches velocityBulletV3 as set, even though the trunk is turned 90 degrees
		// about y.
		Assert.True((bullet.GetComponent<Rigidbody>().velocity - new Vector3(20, 2, 0)).magnitude < 0.001f);
	}

	[Fact]
	public void FireSpawnsCountBulletsEachToldItsTankAndPlaysTheEffectsOnce()
	{
		weapon.countBulletOneShoot = 3;
		weapon.Fire();
		Assert.Equal(3, Bullets.childCount);
		for (int i = 0; i < 3; i++)
			Assert.Same(weapon.tank, Bullets.GetChild(i).GetComponent<Bullet>().tankLaunch);
		Assert.Equal((1, 1), (weapon.particle.playCount, weapon.audioSource.playCount));
	}

	[Fact]
	public void BulletNotThrownKeepsAKinematicBodyAndNoVelocity()
	{
		// Bullets are copies of the prefab, so changing its Bullet changes every bullet fired
		// after.
		weapon.bulletPrefab.GetComponent<Bullet>().isThrow = false;
		weapon.Fire();
		var body = Bullets.GetChild(0).GetComponent<Rigidbody>();
		Assert.True(body.isKinematic);
		Assert.Equal(Vector3.zero, body.velocity);
	}

	[Fact]
	public void EmptyAudioSourceIsPassedOver()
	{
		// The particle still plays once without an AudioSource.
		weapon.audioSource = null;
		weapon.Fire();
		Assert.Equal(1, weapon.particle.playCount);
	}

	[Fact]
	public void NoEffectsWithoutIsFireEffect()
	{
		weapon.isFireEffect = false;
		weapon.Fire();
		// Effects are off, but both bullets of the shot still spawn.
		Assert.Equal((0, 0, 2), (weapon.particle.playCount, weapon.audioSource.playCount, Bullets.childCount));
	}
}
