// Stand-in for the Unity engine: only what the game's scripts and its start call, with plain box physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z) {
	public void Set(float x, float y, float z) { this = new Vector3(x, y, z); }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a) => a * -1;
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static Vector3 operator *(float f, Vector3 a) => a * f;
}

/// <summary>
/// identity is the all-zero default in this stub, unlike Unity, where it has w = 1.
/// </summary>
public struct Quaternion { public static Quaternion identity; }

public record struct Color(float r, float g, float b, float a);

public static class Random {
	public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

/// <summary>
/// A fixed step in this stub, while Unity measures deltaTime for each frame.
/// </summary>
public static class Time { public const float deltaTime = 0.02f; }

public enum KeyCode { Escape }

public enum ForceMode { Impulse }

public static class Input {
	public static HashSet<string> held = new(), last = new();
	public static bool GetKey(KeyCode key) => held.Contains(key.ToString().ToLower());
	public static bool GetKeyDown(string key) => held.Contains(key) && !last.Contains(key);
	public static bool GetButtonDown(string button) => button == "Jump" && GetKeyDown("space");
	/// <summary>
	/// Axes jump straight to -1, 0 or 1 here, without the smoothing Unity applies to keyboard axes,
	/// and any name other than Horizontal reads the up and down keys.
	/// </summary>
	public static float GetAxis(string axis) => axis == "Horizontal" ? Held("right") - Held("left") : Held("up") - Held("down");
	static float Held(string key) => held.Contains(key) ? 1 : 0;
}

public static class Application {
	public static bool quit;
	public static void Quit() { quit = true; }
}

public class Object {
	public string name;
	internal static List<GameObject> scene = new();
	internal static Dictionary<GameObject, float> doomed = new();
	internal static float time;
	public static void Destroy(GameObject obj, float delay) { doomed[obj] = time + delay; }
	/// <summary>
	/// This only drops the object from the scene list, so it can still serve as a template, while
	/// Unity destroys it.
	/// </summary>
	public static void DestroyImmediate(GameObject obj) { scene.Remove(obj); }

	/// <summary>
	/// Returns nothing here, while Unity returns the new object; components are copied with
	/// MemberwiseClone, so their reference fields stay shared.
	/// </summary>
	public static void Instantiate(Component original, Vector3 position, Quaternion rotation) {
		GameObject o = original.gameObject, copy = new GameObject(o.name) { tag = o.tag };
		copy.transform.position = position;
		copy.components = o.components.Select(c => c.CopyTo(copy)).ToList();
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public bool active = true;
	public Transform transform = new();
	internal List<Component> components = new();

	public GameObject(string name) {
		this.name = name;
		scene.Add(this);
	}

	public T AddComponent<T>() where T : Component, new() {
		components.Add(new T { gameObject = this });
		return (T)components.Last();
	}
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public bool CompareTag(string tag) => this.tag == tag;
	public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.active && o.CompareTag(tag)).ToArray();
}

public class Transform {
	public Vector3 position;
	/// <summary>
	/// Fixed world axes in this stub, while Unity turns them by the object's rotation.
	/// </summary>
	public Vector3 up => new Vector3(0, 1, 0);
	public Vector3 right => new Vector3(1, 0, 0);
	public Vector3 forward => new Vector3(0, 0, 1);
	public void Translate(Vector3 translation) { position += translation; }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public AudioSource audio => GetComponent<AudioSource>();
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	public bool CompareTag(string tag) => gameObject.CompareTag(tag);
	internal Component CopyTo(GameObject obj) {
		Component c = (Component)MemberwiseClone();
		c.gameObject = obj;
		return c;
	}
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour { internal bool started; }

public class AudioSource : Component {
	public static List<string> played = new();
	public void Play() { played.Add(gameObject.name); }
}

public class Material { public Color color; }

public class GUIText : Behaviour {
	public string text;
	public Material material = new();
}

public class Collider : Component {
	public float size;
	public bool isTrigger;
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;
	public void AddRelativeForce(Vector3 force, ForceMode mode) { velocity += force * (1 / mass); }
	public void MovePosition(Vector3 position) { transform.position = position; }
}

public record Collision(GameObject gameObject);

public static class Physics {
	static HashSet<(Collider, Collider)> touching = new();

	public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
		List<Collider> solid = Boxes().Where(c => !c.isTrigger && !Within(c, origin, 0)).ToList();
		for (float t = 0; t <= distance; t += 0.01f) {
			if (solid.Any(c => Within(c, origin + direction * t, 0))) return true;
		}
		return false;
	}

	static List<Collider> Boxes() => Object.scene.Where(o => o.active).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();

	static bool Within(Collider c, Vector3 point, float size) {
		float reach = (c.size + size) / 2;
		return Math.Abs(point.x - c.transform.position.x) < reach && Math.Abs(point.y - c.transform.position.y) < reach;
	}

	static bool Overlap(Collider a, Collider b) => Within(a, b.transform.position, b.size);

	internal static void Step() {
		List<Collider> boxes = Boxes();
		foreach (Collider c in boxes.Where(c => c.rigidbody != null)) {
			Rigidbody body = c.rigidbody;
			body.velocity.y -= 9.81f * Time.deltaTime;
			c.transform.position += body.velocity * Time.deltaTime;
			foreach (Collider floor in boxes.Where(f => f.rigidbody == null && !f.isTrigger && Overlap(c, f) && body.velocity.y <= 0)) {
				c.transform.position.y = floor.transform.position.y + (floor.size + c.size) / 2;
				body.velocity = default;
			}
		}
		HashSet<(Collider, Collider)> now = new();
		foreach (Collider a in boxes) {
			foreach (Collider b in boxes.Where(b => b != a && (a.rigidbody != null || b.rigidbody != null) && Overlap(a, b))) {
				now.Add((a, b));
				if (touching.Contains((a, b))) continue;
				bool trigger = a.isTrigger || b.isTrigger;
				Engine.Send(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision(b.gameObject));
			}
		}
		touching = now;
	}
}

public static class Engine {
	public static void Frame() {
		List<MonoBehaviour> scripts = Object.scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		foreach (MonoBehaviour m in scripts.Where(m => m.gameObject.active && m.enabled && !m.started)) {
			m.started = true;
			Call(m, "Start", null);
		}
		foreach (MonoBehaviour m in scripts.Where(m => m.gameObject.active && m.enabled)) {
			Call(m, "Update", null);
		}
		Physics.Step();
		Object.time += Time.deltaTime;
		Object.scene.RemoveAll(o => Object.doomed.TryGetValue(o, out float due) && due <= Object.time);
		Input.last = Input.held;
	}

	internal static void Send(GameObject obj, string method, object arg) {
		foreach (MonoBehaviour m in obj.components.OfType<MonoBehaviour>().ToList()) Call(m, method, arg);
	}

	static void Call(MonoBehaviour m, string method, object arg) {
		m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, arg == null ? null : new[] { arg });
	}
}
