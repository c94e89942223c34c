// The start: builds the arena and plays an input file at 60 frames a second, printing a line of the
// round's state after each line of input.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

Arena.Build();
// Buttons named on the previous input line. A newly named button gets ButtonDown and a dropped one
// gets ButtonUp, each seen for one frame only.
var held = new List<string>();
foreach(var line in File.ReadAllLines(args[0]))
{
	// Everything after # is a comment. For example, "1.5 Fire Horizontal=1 # go" gives the words
	// 1.5, Fire and Horizontal=1.
	var words = line.Split('#')[0].Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
	if(words.Length == 0) {continue;}
	// The line takes the form "send object message [number]". Without a number, the message is
	// sent with null.
	if(words[0] == "send") {GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? float.Parse(words[3]) : null);}
	else if(words[0] == "move") {GameObject.Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));}
	else if(words[0] == "pref")
	{
		// Stores a saved integer and prints it. The continue skips the state line for this input.
		PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
		System.Console.WriteLine("saved " + words[1] + " " + words[2]);
		continue;
	}
	else
	{
		// Any other line is "seconds words…". Words holding = are axes, and the rest are buttons
		// held for this stretch.
		var buttons = words.Skip(1).Where(w => !w.Contains('=')).ToList();
		foreach(var button in buttons.Except(held)) {CrossPlatformInputManager.SetButtonDown(button);}
		foreach(var button in held.Except(buttons)) {CrossPlatformInputManager.SetButtonUp(button);}
		held = buttons;
		// Horizontal and Vertical go back to 0 unless named again on this line. Other axes keep
		// their last value.
		CrossPlatformInputManager.SetAxis("Horizontal", 0);
		CrossPlatformInputManager.SetAxis("Vertical", 0);
		foreach(var axis in words.Skip(1).Where(w => w.Contains('=')).Select(w => w.Split('='))) {CrossPlatformInputManager.SetAxis(axis[0], float.Parse(axis[1]));}
		Arena.Play(float.Parse(words[0]));
	}
	System.Console.WriteLine(State());
}

static string State()
{
	var controller = Object.FindObjectOfType<GameController>();
	string state = $"{Engine.time:0.00}s";
	if(controller.textCountdown.gameObject.activeSelf) {state += " \"" + controller.textCountdown.text + "\"";}
	foreach(var stat in Object.FindObjectsOfType<CharStat>())
	{
		// A fighter counts as dead when HP is at or below 0 or deadCheck is set. Otherwise it is
		// knocked out if uncondCheck is set.
		state += $" | {stat.gameObject.name} hp {stat.curHP:0.#} stamina {stat.staminaCurrent:0.#}" + (stat.curHP <= 0 || stat.deadCheck ? " dead" : stat.uncondCheck ? " knocked out" : "");
		// The ball whose grappler is this fighter, if any.
		var ball = Object.FindObjectsOfType<BallStat>().FirstOrDefault(b => b.grappler == stat.gameObject);
		if(ball != null) {state += " holds " + ball.gameObject.name;}
	}
	// XP is the saved float total that CharPanel.TakeXP adds to.
	state += $" | frags {controller.fragCounter} | XP {PlayerPrefs.GetFloat("XP")} | quest kills {Object.FindObjectOfType<QuestController>().questKills}";
	var menu = Object.FindObjectOfType<GameMenu>();
	if(menu.winPanel.activeSelf) {state += " | win panel";}
	if(menu.losePanel.activeSelf) {state += " | lose panel";}
	return state;
}
