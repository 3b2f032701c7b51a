// Plays the engine's part (builds the scene objects, sets the fields that the inspector would set,
// sends the engine's messages and pointer events) and runs each feature once.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

string Axes() => $"Horizontal {CrossPlatformInputManager.GetAxis("Horizontal")}, Vertical {CrossPlatformInputManager.GetAxis("Vertical")}";

var stick = Scene.Joystick();
Scene.Touch(stick, new Vector2(300, 300), new Vector2(380, 340));
Console.WriteLine($"1. Stick: touch (300, 300), drag to (380, 340): {Axes()}");
stick.OnPointerUp(new PointerEventData());
Console.WriteLine($"   release: {Axes()}");

stick.IsSlider = true;
Scene.Touch(stick, new Vector2(300, 300), new Vector2(240, 310));
Console.WriteLine($"2. Swipe: touch (300, 300), drag to (240, 310): directionV2 {stick.directionV2}, isSelectDirection {stick.isSelectDirection.Value}");
stick.OnPointerUp(new PointerEventData());

Input.held.UnionWith(new[] { KeyCode.W, KeyCode.D });
stick.gameObject.SendMessage("Update");
Console.WriteLine($"3. Keyboard: W and D held: {Axes()}");
Input.held.Clear();
stick.gameObject.SendMessage("OnDisable");

Scene.Boxes();
Vector3 top = new Vector3(0, 10, 0), down = new Vector3(0, -1, 0);
Console.WriteLine($"4. Raycasts from (0, 10, 0) down onto Ground: {VLab.VRay(top, down, 20, 1 << 8 | 1 << 9, default, 0, "Ground", false)}");
Console.WriteLine($"   from (0, 5, 0) along x in the mask: {VLab.VRay(new Vector3(0, 5, 0), Vector3.right, 20, 1 << 8 | 1 << 9, default, 0)}");
Console.WriteLine($"   from (0, 10, 0) down on the default layers: layer {VLab.VRay(top, down, 20, new Color(), default, 0).layer}");

var weapon = Scene.Weapon();
weapon.Fire();
for (int i = 0; i < weapon.tank.main.objPathBullets.childCount; i++)
{
	var body = weapon.tank.main.objPathBullets.GetChild(i).GetComponent<Rigidbody>();
	Console.WriteLine($"5. Fire, trunk turned 90 degrees about y: bullet velocity {body.velocity}, isKinematic {body.isKinematic}");
}

// Builds the scene objects as the Unity editor would; the tests build theirs here too.
public static class Scene
{
	// A stick on a canvas as tall as the camera's screen, enabled and started.
	public static VJoystick Joystick()
	{
		var canvas = new GameObject().AddComponent<Canvas>();
		canvas.gameObject.AddComponent<RectTransform>().rect = new Rect { height = 600 };
		var stick = new GameObject().AddComponent<VJoystick>();
		stick.canvas = canvas;
		stick.camera = new GameObject().AddComponent<Camera>();
		stick.camera.pixelHeight = 600;
		stick.BackStick = StickImage();
		stick.Stick = StickImage();
		stick.gameObject.SendMessage("OnEnable");
		stick.gameObject.SendMessage("Start");
		return stick;
	}

	static GameObject StickImage()
	{
		var part = new GameObject();
		part.AddComponent<RectTransform>();
		part.AddComponent<UnityEngine.UI.Image>();
		return part;
	}

	public static void Touch(VJoystick stick, Vector2 down, Vector2 dragTo)
	{
		stick.OnPointerDown(new PointerEventData { position = down });
		stick.OnDrag(new PointerEventData { position = dragTo });
	}

	// A ground box on the game's layer 8 with its top at y = 2, and a wall on layer 9 at x = 4.5..5.5.
	public static void Boxes()
	{
		LayerMask.layers["Ground"] = 8;
		LayerMask.layers["Wall"] = 9;
		Box(new Vector3(0, 1.5f, 0), new Vector3(10, 1, 10), 8);
		Box(new Vector3(5, 5, 0), new Vector3(1, 10, 10), 9);
	}

	static void Box(Vector3 position, Vector3 size, int layer)
	{
		var box = new GameObject { layer = layer };
		box.transform.position = position;
		box.AddComponent<Collider>().size = size;
	}

	// A weapon of a tank, its trunk turned 90 degrees about y, firing two thrown bullets a shot.
	public static Weapon Weapon()
	{
		var tank = new GameObject().AddComponent<Tank>();
		tank.main = new GameObject().AddComponent<Main>();
		tank.main.objPathBullets = new GameObject().transform;
		var prefab = new GameObject();
		prefab.AddComponent<Rigidbody>().isKinematic = true;
		prefab.AddComponent<Bullet>().isThrow = true;
		var weapon = new GameObject().AddComponent<Weapon>();
		weapon.bulletPrefab = prefab;
		weapon.trunkTrans = new GameObject().transform;
		weapon.trunkTrans.position = new Vector3(1, 2, 3);
		weapon.trunkTrans.rotation = Quaternion.Euler(0, 90, 0);
		weapon.particle = new GameObject().AddComponent<ParticleSystem>();
		weapon.audioSource = weapon.particle.gameObject.AddComponent<AudioSource>();
		weapon.velocityBulletV3 = new Vector3(20, 2, 0);
		weapon.countBulletOneShoot = 2;
		weapon.Init(tank);
		return weapon;
	}
}
