// Stand-in for Unity Standard Assets' CrossPlatformInput: the virtual joystick axes and buttons of the
// mobile HUD, which the host's axis, press and release commands set. As in Standard Assets, a button
// is down (or up) in the frame after the one it was pressed (or released) in.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		private static readonly Dictionary<string, VirtualButton> buttons = new Dictionary<string, VirtualButton>();

		public static float GetAxis(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0f;
		}

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		/// <summary>Whether the button is held.</summary>
		public static bool GetButton(string name)
		{
			return Button(name).pressed;
		}

		public static bool GetButtonDown(string name)
		{
			return Button(name).pressedFrame == Time.frameCount - 1;
		}

		public static bool GetButtonUp(string name)
		{
			return Button(name).releasedFrame == Time.frameCount - 1;
		}

		/// <summary>Presses the button; a button already held stays as it is.</summary>
		public static void SetButtonDown(string name)
		{
			VirtualButton button = Button(name);
			if (!button.pressed)
			{
				button.pressed = true;
				button.pressedFrame = Time.frameCount;
			}
		}

		public static void SetButtonUp(string name)
		{
			VirtualButton button = Button(name);
			button.pressed = false;
			button.releasedFrame = Time.frameCount;
		}

		/// <summary>Centres the axes and lets go of the buttons, for a new start.</summary>
		public static void Reset()
		{
			axes.Clear();
			buttons.Clear();
		}

		private static VirtualButton Button(string name)
		{
			VirtualButton button;
			if (!buttons.TryGetValue(name, out button))
			{
				button = new VirtualButton();
				buttons[name] = button;
			}
			return button;
		}

		private class VirtualButton
		{
			public bool pressed;

			public int pressedFrame = -5;

			public int releasedFrame = -5;
		}
	}
}
