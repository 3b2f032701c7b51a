/*
 * Drives a VJoystick from Scene.Joystick through touches, drags, releases and held keys. The tests
 * check the Horizontal and Vertical axes, the swipe latch and the knob's fade. Each test gets a
 * fresh stick from the field initialiser. Dispose empties the static key sets and sends OnDisable
 * before the next test builds a stick whose axes have the same names.
 */
using System;
using R3;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The axis registry and the key state are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JoystickTests : IDisposable
{
	readonly VJoystick stick = Scene.Joystick();

	public void Dispose()
	{
		Input.held.Clear();
		Input.released.Clear();
		stick.gameObject.SendMessage("OnDisable");
	}

	static float Axis(string name) => CrossPlatformInputManager.GetAxis(name);

	RectTransform Knob => stick.Stick.GetComponent<RectTransform>();

	[Fact]
	public void TouchAndDragFeedTheAxesAndResetZeroesThem()
	{
		Scene.Touch(stick, new Vector2(300, 300), new Vector2(380, 340));
		Assert.Equal(new Vector3(300, 300, 0), stick.BackStick.GetComponent<RectTransform>().anchoredPosition3D);
		// An offset of (80, 40) gives 0.8 and 0.4, which matches the movement range of 100 that
		// the clamp test shows.
		Assert.Equal(0.8, Axis("Horizontal"), 5);
		Assert.Equal(0.4, Axis("Vertical"), 5);
		stick.Reset();
		Assert.Equal((0f, 0f), (Axis("Horizontal"), Axis("Vertical")));
	}

	[Fact]
	public void SwipeLatchesADirectionAndHidesTheStick()
	{
		stick.IsSlider = true;
		bool latched = false;
		stick.isSelectDirection.Subscribe(value => latched = value);
		Scene.Touch(stick, new Vector2(300, 300), new Vector2(240, 310));
		// A drag of (-60, 10) is mostly leftward, so left is latched.
		Assert.Equal(Vector2.left, stick.directionV2);
		Assert.True(latched);
		Assert.Equal(0, stick.Stick.GetComponent<Image>().alpha);
	}

	[Fact]
	public void HeldKeysSetTheAxesAndKeysLetGoZeroThem()
	{
		Input.held.UnionWith(new[] { KeyCode.W, KeyCode.D });
		stick.gameObject.SendMessage("Update");
		// W and D held give Vertical 1 and Horizontal 1.
		Assert.Equal((1f, 1f), (Axis("Horizontal"), Axis("Vertical")));
		Input.held.Clear();
		// Only keys in released zero the axes; emptying held alone is not what is checked.
		Input.released.UnionWith(new[] { KeyCode.W, KeyCode.D });
		stick.gameObject.SendMessage("Update");
		Assert.Equal((0f, 0f), (Axis("Horizontal"), Axis("Vertical")));
	}

	[Fact]
	public void KnobIsClampedToACircleOfMovementRange()
	{
		Scene.Touch(stick, new Vector2(300, 300), new Vector2(450, 450));
		// An offset of (150, 150) is about 212 long, so it is cut back to 100, which is about
		// (70.7, 70.7). Vertical is then 0.707.
		Assert.Equal(100, Knob.localPosition.magnitude, 3);
		Assert.Equal(0.707, Axis("Vertical"), 3);
	}

	[Theory]
	[InlineData(310, 0)]
	[InlineData(360, 0.16)]
	[InlineData(240, -0.16)]
	public void HorizontalHasADeadZoneAndASquaredCurve(float dragX, double horizontal)
	{
		// A drag of 10 is 0.1 of the range, which falls inside this 0.2 dead zone and gives 0.
		// Drags of ±60 give ±0.16, and the sign follows the drag.
		stick.sensitivityTurn = 0.2f;
		Scene.Touch(stick, new Vector2(300, 300), new Vector2(dragX, 300));
		Assert.Equal(horizontal, Axis("Horizontal"), 4);
	}

	[Fact]
	public void SwipePrefersLeftOrRightAndHoldsTheLatchUntilRelease()
	{
		stick.IsSlider = true;
		// A diagonal of (60, 60) is a tie, and it latches right. The later downward drag leaves
		// the latch unchanged.
		Scene.Touch(stick, new Vector2(300, 300), new Vector2(360, 360));
		stick.OnDrag(new PointerEventData { position = new Vector2(300, 240) });
		Assert.Equal(Vector2.right, stick.directionV2);
		stick.OnPointerUp(new PointerEventData());
		Assert.Equal(Vector2.zero, stick.directionV2);
		Assert.False(stick.isSelectDirection.Value);
	}

	[Theory]
	[InlineData(true, 0)]
	[InlineData(false, 0.8)]
	public void ReleaseRecentresAndZeroesTheAxesOnlyWithIsReturnMove(bool isReturnMove, double horizontal)
	{
		stick.IsReturnMove = isReturnMove;
		stick.IsFade = true;
		Scene.Touch(stick, new Vector2(300, 300), new Vector2(380, 340));
		stick.OnPointerUp(new PointerEventData());
		// The knob recentres in both cases. Only IsReturnMove true zeroes Horizontal, and false
		// keeps the 0.8 from the drag.
		Assert.Equal(Vector3.zero, Knob.localPosition);
		Assert.Equal(horizontal, Axis("Horizontal"), 5);
		Assert.Equal(0, stick.Stick.GetComponent<Image>().alpha);
	}

	[Fact]
	public void DisableThenEnableRegistersTheAxesAgain()
	{
		// The axis registry throws on a duplicate name, so re-enabling checks that OnDisable freed
		// the names.
		stick.gameObject.SendMessage("OnDisable");
		stick.gameObject.SendMessage("OnEnable");
		Scene.Touch(stick, new Vector2(300, 300), new Vector2(380, 340));
		Assert.Equal(0.8, Axis("Horizontal"), 5);
	}
}
