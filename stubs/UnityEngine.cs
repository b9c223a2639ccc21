// Stands in for the Unity engine: only the members the plugins call. Input answers from state that
// the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private bool destroyed;

		/// <summary>
		/// Destroy marks the object dead at once and calls no OnDestroy, unlike Unity, which does
		/// both after the frame.
		/// </summary>
		public static void Destroy(Object obj) => obj.destroyed = true;

		public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
	}

	public class MonoBehaviour : Object { }

	public enum KeyCode { A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);

		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> heldKeys = new();
		public static readonly HashSet<string> buttonsDown = new();
		public static Vector2 mouseScrollDelta;

		public static bool GetKey(KeyCode key) => heldKeys.Contains(key);

		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
	}
}
