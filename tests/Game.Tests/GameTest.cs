using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays from the example's start (scene 0) with its commands, as a player would.
public abstract class GameTest : IDisposable {
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest() {
		// A new play starts with the scripts' statics empty, as a fresh Unity session does.
		foreach (Type t in typeof(PlayerControl).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		Console.SetOut(log);
		Host.Start();
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Log { get { return log.ToString(); } }

	protected static void Do(string commands) {
		foreach (string line in commands.Split('\n')) Host.Do(line);
	}

	// Menu, mode, stage, Start, and the loading screen up to the stage's first frames.
	protected static void Play(string mode, int stage, string pick = "") {
		Do("click " + mode + "Button\nclick Stage" + stage + "Button\n" + pick + "\nclick StartButton");
		for (int i = 0; i < 200 && Application.loadedLevel != stage; i++) Do("wait 1");
		Do("wait 2");
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	protected static float Fill(string name) { return Find(name).GetComponent<Image>().fillAmount; }
	protected static PlayerControl Hero(int player) { return GameObject.FindWithTag("Player" + player).GetComponent<PlayerControl>(); }
	protected static float X(string name) { return Find(name).transform.position.x; }
	protected static string[] Shown(string prefix) {
		return Engine.Objects.Where(g => g.activeInHierarchy && g.name.StartsWith(prefix)).Select(g => g.name).ToArray();
	}
	// What the object's Animator holds for the parameter, as Unity's animator window shows it.
	protected static bool Anim(string name, string parameter) {
		FieldInfo bools = typeof(Animator).GetField("bools", BindingFlags.NonPublic | BindingFlags.Instance);
		return ((Dictionary<string, bool>)bools.GetValue(Find(name).GetComponent<Animator>())).GetValueOrDefault(parameter);
	}
	protected static string[] Sprites(params string[] images) {
		return images.Select(i => Find(i).GetComponent<Image>().sprite.name).ToArray();
	}
	protected static void Kill(params string[] tags) {
		foreach (string tag in tags) foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag)) UnityEngine.Object.Destroy(g);
	}
	// An enemy brought down to 10 hit points, shot at until it is gone.
	protected static void ShootDown(string enemy, string script) {
		Do("set " + enemy + " " + script + " Hp 10");
		Until(() => { Do("press J\nwait 9"); return Find(enemy) == null; }, 50);
	}
	// Frames until the condition holds, at most max.
	protected static void Until(Func<bool> condition, int max = 1500) {
		for (int i = 0; i < max && !condition(); i++) Do("wait 1");
	}
}
