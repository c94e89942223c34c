// Stand-in for the Standard Assets input class, not the class itself: the host sets the axes and
// buttons, and a button's down and up are each seen in one frame only.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> downs = new HashSet<string>(), ups = new HashSet<string>();

		public static float GetAxis(string _name) => axes.GetValueOrDefault(_name);
		public static bool GetButtonDown(string _name) => downs.Contains(_name);
		public static bool GetButtonUp(string _name) => ups.Contains(_name);
		public static void SetAxis(string _name, float _value) => axes[_name] = _value;
		public static void SetButtonDown(string _name) => downs.Add(_name);
		public static void SetButtonUp(string _name) => ups.Add(_name);

		internal static void EndFrame(bool _clearAxes)
		{
			downs.Clear();
			ups.Clear();
			if(_clearAxes) {axes.Clear();}
		}
	}
}
