// Stand-in for Standard Assets' CrossPlatformInputManager: named virtual axes kept in memory.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

		// Refuses (throws) a second axis of a name already held.
		public static void RegisterVirtualAxis(VirtualAxis axis) => axes.Add(axis.name, axis);

		public static float GetAxis(string name) => axes[name].value;

		public class VirtualAxis
		{
			public readonly string name;
			public float value;

			public VirtualAxis(string name) { this.name = name; }

			public void Update(float value) { this.value = value; }

			public void Remove() { axes.Remove(name); }
		}
	}
}
