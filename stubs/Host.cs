// Example host in the engine's place: builds both scenes, runs a frame per typed line, prints it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	public static int scene;
	public static GameObject player;
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	static void Main () {
		Load(0);
		string line;
		while (!Application.quitting && (line = System.Console.ReadLine()) != null) Frame(line);
	}

	// Drops every object not kept by DontDestroyOnLoad, then builds the scene.
	public static void Load (int index) {
		GameObject.all.RemoveAll(g => !g.kept);
		scene = index;
		player = null;
		if (index == 0) {
			new GameObject("Starter").AddComponent<Starter>().Circle = new GameObject("Circle");
		}
		else {
			player = new GameObject("Player");
			Movement m = player.AddComponent<Movement>();
			m.startPoint = new GameObject("StartPoint");
			m.startPoint.transform.position = new Vector3(0, 0, -20);
			m.showFear = Prefab("Fear");
			m.showHung = Prefab("Hunger");
			m.showAttr = Prefab("Attraction");
			m.showPois = Prefab("Poison");
			m.dogChar = Model("Dog", 0.6f);
			m.antChar = Model("Ant", 0.02f);
			m.rabbitChar = Model("Rabbit", 0.3f);
			m.snakeChar = Model("Snake", 0.1f);
			m.humanChar = Model("Human", 1.7f);
			m.conceptPage = new Texture("ConceptPage");
			m.directionPage = new Texture("DirectionPage");
			string[] tags = {"snake","person","dog","rabbit","pizza","frisbee","chocolate","fruit","bread","anthill","vegetable"};
			for (int i = 0; i < tags.Length; i++) {
				new GameObject(tags[i]) { tag = tags[i] }.transform.position = new Vector3(i % 4 * 10 - 15, 0, i / 4 * 10);
			}
		}
		System.Console.WriteLine("scene " + index + " loaded");
	}

	// A blank object outside the scene, for Instantiate to copy.
	static GameObject Prefab (string name) {
		var g = new GameObject(name);
		GameObject.all.Remove(g);
		return g;
	}

	static GameObject Model (string name, float eyeHeight) {
		GameObject model = Prefab(name), eye = Prefab(name + "Eye");
		eye.transform.position = Vector3.up * eyeHeight;
		eye.transform.parent = model.transform;
		model.AddComponent<ViewFind>().viewPoint = eye;
		return model;
	}

	public static void Frame (string line) {
		var before = GameObject.all.ToList();
		var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).ToLookup(w => w.Contains('='));
		Input.anyKeyDown = line.Trim() != "";
		Input.buttons = words[false].ToHashSet();
		Input.axes = words[true].Select(w => w.Split('=')).ToDictionary(a => a[0], a => float.Parse(a[1]));
		GUI.drawn.Clear();
		Call("Start", started.Add);
		Call("Update", b => true);
		Call("OnGUI", b => true);
		System.Console.WriteLine(string.Join(" ", GUI.drawn));
		foreach (var g in GameObject.all.Except(before)) System.Console.WriteLine("+ " + g.name + " at " + g.transform.position);
		if (player != null) System.Console.WriteLine("player at " + player.transform.position + " heading " + player.transform.rotation.yaw);
		if (Application.levelToLoad >= 0) Load(Application.levelToLoad);
		Application.levelToLoad = -1;
	}

	static void Call (string method, System.Func<MonoBehaviour, bool> which) {
		// Unlike Unity, which calls these methods on every script of an object whether public or
		// not, this calls them only on each object's first MonoBehaviour and only when they are
		// declared non-public.
		foreach (var b in GameObject.all.Select(g => g.GetComponent<MonoBehaviour>()).Where(b => b != null && which(b)).ToList()) {
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(b, null);
		}
	}
}
