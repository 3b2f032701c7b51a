/*
 * Checks VLab.VRay's three forms against the ground and wall boxes of Scene.Boxes. These are the
 * point on a named layer, the point within a mask, and the hit GameObject on the default layers. A
 * miss gives zero or null.
 */
using UnityEngine;
using Xunit;

public class RaycastTests
{
	const int GroundAndWall = 1 << 8 | 1 << 9;
	static readonly Vector3 top = new Vector3(0, 10, 0), down = new Vector3(0, -1, 0);

	public RaycastTests()
	{
		// The raycast searches every GameObject ever made, so earlier boxes are cleared first.
		GameObject.all.Clear();
		Scene.Boxes();
	}

	[Fact]
	public void HitOnTheNamedLayerGivesThePoint() =>
		Assert.Equal(new Vector3(0, 2, 0), VLab.VRay(top, down, 20, GroundAndWall, default, 0, "Ground", false));

	/// <summary>
	/// At y = 5 the ray passes over the ground, whose top is at 2, and meets the wall's face at x =
	/// 4.5.
	/// </summary>
	[Fact]
	public void HitInTheMaskGivesThePoint() =>
		Assert.Equal(new Vector3(4.5f, 5, 0), VLab.VRay(new Vector3(0, 5, 0), Vector3.right, 20, GroundAndWall, default, 0));

	[Fact]
	public void HitOnTheDefaultLayersGivesTheGameObject() =>
		Assert.Equal(8, VLab.VRay(top, down, 20, new Color(), default, 0).layer);

	/// <summary>
	/// Going left from x = 10, the wall's face at 5.5 is 4.5 away and the ground's edge at 5 is 5
	/// away, so the wall is hit first.
	/// </summary>
	[Fact]
	public void NearestHitOnAnotherLayerGivesZeroThoughAFartherBoxIsOnTheNamedLayer() =>
		Assert.Equal(Vector3.zero, VLab.VRay(new Vector3(10, 1.5f, 0), new Vector3(-1, 0, 0), 20, GroundAndWall, default, 0, "Ground", false));

	[Fact]
	public void MissGivesZeroAndNull()
	{
		Assert.Equal(Vector3.zero, VLab.VRay(top, Vector3.up, 20, GroundAndWall, default, 0, "Ground", false));
		Assert.Equal(Vector3.zero, VLab.VRay(top, Vector3.up, 20, GroundAndWall, default, 0));
		Assert.Null(VLab.VRay(top, Vector3.up, 20, new Color(), default, 0));
	}
}
