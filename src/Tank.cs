/*
 * Links a tank to its Main, where Weapon finds objPathBullets.
 */
using UnityEngine;

public class Tank : MonoBehaviour
{
	public Main main;
}
