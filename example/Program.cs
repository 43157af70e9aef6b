/*
 * Builds a scene of boxes and on-screen texts, then reads standard input one line at a time. Each
 * line lists the keys held for that line and an optional frame count, and the loop runs that many
 * engine frames. After each line it prints one status line: the enabled texts with their colour
 * and position, each active body's position, the number of active poos and the names of the
 * objects that played a sound. Once the game asks to quit, the loop prints "quit" and stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The engine's part: builds the scene, runs frames from keys on standard input and prints what the screen shows.
public static class Program {
	static GameObject Box(string name, string tag, float size, float mass) {
		GameObject o = new GameObject(name) { tag = tag };
		o.AddComponent<Collider>().size = size;
		o.AddComponent<AudioSource>();
		if (mass > 0) o.AddComponent<Rigidbody>().mass = mass;
		return o;
	}

	static GUIText Text(string name, string text, float y) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(0.5f, y, 0);
		o.AddComponent<AudioSource>();
		GUIText t = o.AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	static string At(Vector3 p) => $"({p.x:0.00}, {p.y:0.00})";

	public static void Main() {
		// position is a field, so its y can be set in place; the ground's top sits at -5.5 + 10/2
		// = -0.5, where a size-1 player rests at y 0.
		Box("Ground", "Untagged", 10, 0).transform.position.y = -5.5f;
		Box("Player", "Player", 1, 150).AddComponent<Player>();
		Box("BlueCat", "Untagged", 0.9f, 1).AddComponent<Cat>().jumpForce = 5;
		Box("Cat", "Untagged", 0.9f, 1).AddComponent<Cat>().jumpForce = 5;
		GameObject poo = Box("Poo", "Poo", 0.3f, 0);
		poo.GetComponent<Collider>().isTrigger = true;
		// The object leaves the scene list before its Poo is added, so this template is never run,
		// moved or counted, and only the copies made from it take part.
		GameObject.DestroyImmediate(poo);
		new GameObject("GameManager").AddComponent<GameManager>().pooPrefab = poo.AddComponent<Poo>();
		GUI gui = new GameObject("GUI").AddComponent<GUI>();
		gui.creditsText = Text("Credits", "Made by the Poo Chase team", 0.1f);
		gui.winnerText = Text("Winner", "You win!", 0.5f);
		gui.titleText = Text("Title", "Poo Chase", 0.8f);
		gui.healthText = Text("Health", "Health", 0.9f);
		gui.gameOverText = Text("GameOver", "Game over", 0.5f);
		gui.instructionsText = Text("Instructions", "Space to start, arrows to move, space to jump, escape to quit", 0.3f);
		GUIText[] texts = { gui.creditsText, gui.winnerText, gui.titleText, gui.healthText, gui.gameOverText, gui.instructionsText };
		string line;
		while ((line = Console.ReadLine()) != null) {
			int frames = 1;
			// Each line gets a fresh set. The keys stay held for every frame of the line, but a
			// frame copies held to last, so they count as pressed only in the first frame.
			Input.held = new HashSet<string>();
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				if (int.TryParse(word, out int n)) frames = n; else Input.held.Add(word);
			}
			for (int i = 0; i < frames && !Application.quit; i++) Engine.Frame();
			IEnumerable<string> shown = texts.Where(t => t.enabled).Select(t => {
				Color c = t.material.color;
				return $"{t.text} ({c.r:0.00}, {c.g:0.00}, {c.b:0.00}) at {At(t.transform.position)}";
			});
			IEnumerable<string> bodies = GameObject.scene.Where(o => o.active && o.GetComponent<Rigidbody>() != null).Select(o => o.name + " " + At(o.transform.position));
			Console.WriteLine($"{string.Join(" | ", shown.Concat(bodies))} | poos {GameObject.FindGameObjectsWithTag("Poo").Length} | sounds: {string.Join(" ", AudioSource.played)}");
			AudioSource.played.Clear();
			if (Application.quit) {
				Console.WriteLine("quit");
				return;
			}
		}
	}
}
