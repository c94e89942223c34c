/*
 * Looks up texts by key in the Localization text resource, which is read into a table on first
 * use. An unknown key gives the key itself back.
 */
using System.Collections.Generic;
using UnityEngine;

public static class XLocalization
{
	static Dictionary<string, string> texts;

	public static string Get(string _key)
	{
		if(texts == null)
		{
			texts = new Dictionary<string, string>();
			foreach(var line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
			{
				int split = line.IndexOf('=');
				// Lines with no = or starting with one are skipped, and a later duplicate key
				// overwrites an earlier one. For example, "Hi= Hello " stores Hi as "Hello".
				if(split > 0) {texts[line.Substring(0, split)] = line.Substring(split + 1).Trim();}
			}
		}
		string text;
		return texts.TryGetValue(_key, out text) ? text : _key;
	}
}
