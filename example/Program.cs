// Does the engine's part for src/: builds the scenes and prefabs, plays frames from typed input lines, prints the scene.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0) {
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Prefab(string name, string tag = "Untagged") => Resources.prefabs[name] = Make(name, tag);

	public static void Setup() {
		Engine.Reset();
		// Prefabs are made first: loading the title scene takes them out of the scene.
		for (int i = 1; i <= 3; i++) {
			var weapon = Prefab("Weapon_" + i);
			weapon.AddComponent<Weapon>();
			weapon.AddComponent<Collider2D>();
		}
		Prefab("Meh_1").AddComponent<Meh>();
		Prefab("Spotlight", "Spotlight");
		Application.scenes["title_scene"] = () => Make("Title").AddComponent<Continue>();
		Application.scenes["game_scene"] = () => {
			var player = Make("Player", "Player");
			player.AddComponent<CharacterState>();
			player.AddComponent<Collider2D>();
			var enemy = Make("Enemy", "Enemy", 4, 3);
			enemy.AddComponent<AI_Enemy>().target = player;
			enemy.AddComponent<Collider2D>();
			var civ = Make("Civ", "Civ", -3, -2);
			civ.AddComponent<AI_Civ>();
			civ.AddComponent<Collider2D>();
		};
		Engine.Load("title_scene");
	}

	// A line is FRAMES [KEY ...] [X,Y]: the keys are held for FRAMES frames, and X,Y moves the mouse to that pixel.
	public static void Play(string line) {
		var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		Input.keys.Clear();
		foreach (var word in words.Skip(1)) {
			var xy = word.Split(',');
			if (xy.Length == 2) Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
			else Input.keys.Add(word);
		}
		for (int i = words.Length > 0 ? int.Parse(words[0]) : 0; i > 0 && !Application.quitting; i--) Engine.Step();
	}

	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Setup();
		for (var line = ""; line != null; line = System.Console.ReadLine()) {
			Play(line);
			if (Application.quitting) {
				System.Console.WriteLine("quit");
				return;
			}
			System.Console.WriteLine($"t={Time.time:F2}");
			foreach (var o in Object.scene) {
				Vector3 p = o.transform.position, u = o.transform.up;
				var state = o.GetComponent<CharacterState>();
				System.Console.WriteLine($"{o.name} at ({p.x:F2}, {p.y:F2}) facing ({u.x:F2}, {u.y:F2}){(state == null ? "" : " hits " + state.damage_current)}");
			}
		}
	}
}
