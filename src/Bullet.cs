/*
 * Holds a bullet's launching tank, thrown flag and cached Rigidbody.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public Tank tankLaunch;
	public bool isThrow;
	public Rigidbody body;

	public void Init()
	{
		body = GetComponent<Rigidbody>();
	}
}
