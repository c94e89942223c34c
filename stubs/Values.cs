// Stand-in for the Unity engine, not the engine: vectors, time, random numbers, saved values, logging
// and editor attributes. Quaternion is a turn about the vertical axis only, which is all this game turns.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Gives zero only for an exactly zero vector. Unity also gives zero for vectors too small
		/// to normalize.
		/// </summary>
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

		public void Normalize() => this = normalized;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public struct Quaternion
	{
		public float yaw;

		public Quaternion(float _yaw)
		{
			yaw = _yaw;
		}

		public static Quaternion Inverse(Quaternion _rotation) => new Quaternion(-_rotation.yaw);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.yaw + b.yaw);

		public static Vector3 operator *(Quaternion _rotation, Vector3 v)
		{
			float angle = _rotation.yaw * Mathf.Deg2Rad, cos = (float)System.Math.Cos(angle), sin = (float)System.Math.Sin(angle);
			return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180), Rad2Deg = 1 / Deg2Rad;

		public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
		public static float Min(float a, float b) => System.Math.Min(a, b);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random(0);

		public static int Range(int _min, int _max) => generator.Next(_min, _max);
	}

	public static class Debug
	{
		public static void Log(object _message) => System.Console.WriteLine(_message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are held in memory for this run only, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static Dictionary<string, float> floats = new Dictionary<string, float>();

		public static int GetInt(string _key) => ints.GetValueOrDefault(_key);
		public static float GetFloat(string _key) => floats.GetValueOrDefault(_key);
		public static void SetInt(string _key, int _value) => ints[_key] = _value;
		public static void SetFloat(string _key, float _value) => floats[_key] = _value;
		public static bool HasKey(string _key) => ints.ContainsKey(_key) || floats.ContainsKey(_key);

		public static void DeleteAll()
		{
			ints.Clear();
			floats.Clear();
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask(int _value) => new LayerMask { value = _value };
	}

	public struct Color
	{
		/// <summary>
		/// Has no alpha component, unlike Unity's Color.
		/// </summary>
		public float r, g, b;

		public static Color cyan => new Color { g = 1, b = 1 };
		public static Color red => new Color { r = 1 };
	}

	public static class Gizmos
	{
		public static Color color;

		/// <summary>
		/// Draws nothing.
		/// </summary>
		public static void DrawWireSphere(Vector3 _center, float _radius) { }
	}

	public class SerializeField : System.Attribute { }

	public class HideInInspector : System.Attribute { }
}
