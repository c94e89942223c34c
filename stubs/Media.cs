// Stand-in for the Unity engine, not the engine: the animator's parameters (no clips, no root motion),
// camera, sound (a console line), materials, text resources and the two UI graphics the scripts use.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public float GetFloat(string _name) => parameters.GetValueOrDefault(_name);
		public void SetFloat(string _name, float _value) => parameters[_name] = _value;
		public bool GetBool(string _name) => GetFloat(_name) != 0;
		public void SetBool(string _name, bool _value) => SetFloat(_name, _value ? 1 : 0);
		public int GetInteger(string _name) => (int)GetFloat(_name);
		public void SetInteger(string _name, int _value) => SetFloat(_name, _value);

		public void SetFloat(string _name, float _value, float _dampTime, float _deltaTime)
		{
			float current = GetFloat(_name);
			SetFloat(_name, current + (_value - current) * Mathf.Min(1, _deltaTime / _dampTime));
		}
	}

	public class Camera : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints a line instead of playing the clip.
		/// </summary>
		public void PlayOneShot(AudioClip _clip) => System.Console.WriteLine("sound " + _clip.name);
		public static void PlayClipAtPoint(AudioClip _clip, Vector3 _position, float _volume = 1) => System.Console.WriteLine("sound " + _clip.name);
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static T Load<T>(string _path) where T : Object
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", _path + ".txt");
			// Reads a text file from a Resources folder beside the program. Any type other than
			// TextAsset gives null, unlike Unity's loader.
			return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public float fillAmount = 1;
	}
}
