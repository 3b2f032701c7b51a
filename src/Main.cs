/*
 * Holds objPathBullets, the transform that fired bullets are parented under.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	public Transform objPathBullets;
}
