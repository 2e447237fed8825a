// Stand-in for the Unity engine (UnityEngine): values, time, input, logging, PlayerPrefs, JsonUtility,
// rendering and audio assets, and 2D physics held as data (the host plays the physics engine's part).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 right => new Vector2(1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		/// <summary>
		/// Gives zero only for a length of exactly 0, where Unity already gives zero for very small
		/// lengths.
		/// </summary>
		public Vector2 normalized => magnitude > 0 ? this / magnitude : zero;

		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		/// <summary>
		/// Compares exactly, where Unity's Vector2 equality counts vectors a tiny distance apart as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);

		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Abs(float f) => Math.Abs(f);
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// The result can't reach max in this stub, while Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f, time;
	}

	public enum KeyCode { A, D }

	public static class Input
	{
		internal static List<KeyCode> keys = new List<KeyCode>();

		/// <summary>
		/// True only for a key the host has put in keys; Engine.Frame clears the list at the end of
		/// each frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
	}

	// Kept in playerprefs.json in the working folder: read at first use, written by Save.
	public static class PlayerPrefs
	{
		const string File = "playerprefs.json";
		static Dictionary<string, string> data;

		static Dictionary<string, string> Data => data ??= System.IO.File.Exists(File)
			? JsonConvert.DeserializeObject<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
			: new Dictionary<string, string>();

		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static string GetString(string key) => Data.TryGetValue(key, out string value) ? value : "";
		public static void SetString(string key, string value) => Data[key] = value;
		public static void DeleteKey(string key) => Data.Remove(key);
		public static void DeleteAll() => Data.Clear();
		public static void Save() => System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(Data));
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Newtonsoft also writes public properties, which Unity's JsonUtility leaves out.
		/// </summary>
		public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
		public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
	}

	public struct LayerMask
	{
		static string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "IgnoreAllCollisions" };

		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { }
	public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Canvas : Behaviour { public float scaleFactor = 1; }
	public class SpriteRenderer : Behaviour { public Color color = Color.white; }

	public class Animator : Behaviour
	{
		internal string lastTrigger;

		/// <summary>
		/// Only remembers the last trigger name; no animation state machine runs, unlike Unity's
		/// Animator.
		/// </summary>
		public void SetTrigger(string name) => lastTrigger = name;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public RigidbodyType2D bodyType;
		public bool freezeRotation;
		public float mass = 1;

		public void AddForce(Vector2 force)
		{
			// Changes velocity at once, where Unity applies the force at the next physics step.
			if (bodyType == RigidbodyType2D.Dynamic) velocity += force / mass * Time.fixedDeltaTime;
		}
	}

	public struct JointMotor2D { public float motorSpeed; }
	public struct JointAngleLimits2D { public float min, max; }

	public class WheelJoint2D : Behaviour
	{
		public bool useMotor;
		public JointMotor2D motor;
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public bool useLimits, autoConfigureConnectedAnchor;
		public Vector2 anchor;
		public JointAngleLimits2D limits;
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collider2D collider;
		public Vector2 relativeVelocity;

		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody2D rigidbody => collider.GetComponent<Rigidbody2D>();
	}
}
