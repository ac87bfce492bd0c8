// Stand-in for the Unity engine: only the members that the game's scripts call; devices keep what they are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
#pragma warning disable CS0660, CS0661

namespace UnityEngine;

public class Object
{
	public string name;

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		var source = (GameObject)original;
		var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
		(copy.transform.position, copy.transform.rotation) = (position, rotation);
		// Copies are shallow, so arrays and other reference fields stay shared with the source,
		// and child objects are not copied, unlike Unity, which clones serialized data and the
		// whole hierarchy.
		source.components.Skip(1).ToList().ForEach(c => copy.Add((Component)c.MemberwiseClone()));
		Engine.Awake(copy);
		return copy;
	}

	public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
	public static void DestroyObject(Object obj) => Destroy(obj);
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	internal bool awoken, started;
	public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
	public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Run(this, Repeat(methodName, time, repeatRate));

	IEnumerator Repeat(string methodName, float time, float repeatRate)
	{
		yield return new WaitForSeconds(time);
		do
		{
			Engine.Send(this, methodName);
			yield return new WaitForSeconds(repeatRate);
		}
		while (repeatRate > 0);
	}
}

public class GameObject : Object
{
	public string tag = "Untagged";
	internal List<Component> components = new();

	public GameObject(string name)
	{
		this.name = name;
		Add(new Transform());
		Engine.objects.Add(this);
	}

	public Transform transform => (Transform)components[0];
	public bool activeSelf { get; private set; } = true;
	/// <summary>
	/// Only sets the flag: no OnEnable or OnDisable is sent and child objects keep running, unlike
	/// Unity.
	/// </summary>
	public void SetActive(bool value) => activeSelf = value;
	public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

	internal Component Add(Component component)
	{
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

	/// <summary>
	/// Searches inactive children too, unlike Unity's default, which skips them.
	/// </summary>
	public T GetComponentInChildren<T>() where T : class =>
		GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform)
			.Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

	/// <summary>
	/// Any tag string is accepted here, unlike Unity, which throws for an undefined tag.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
}

public class Transform : Component
{
	public Vector3 localPosition;
	public Quaternion rotation = Quaternion.identity;
	public Transform parent;

	public Vector3 position
	{
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : parent.rotation.Inverse(value - parent.position);
	}

	public Vector3 forward => rotation * new Vector3(0, 0, 1);
	public Vector3 right => rotation * new Vector3(1, 0, 0);
	public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
}

public struct Vector2
{
	public float x, y;
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	public static Vector3 zero => default;
	public static Vector3 up => new Vector3(0, 1, 0);
	public float magnitude => MathF.Sqrt(Dot(this, this));
	public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
	public static Vector3 operator -(Vector3 a) => a * -1;
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
	Vector3 right, up, forward;
	Quaternion(Vector3 right, Vector3 up, Vector3 forward) => (this.right, this.up, this.forward) = (right, up, forward);
	public static Quaternion identity => LookRotation(new Vector3(0, 0, 1), Vector3.up);

	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
	{
		var f = forward.normalized;
		var r = Vector3.Cross(upwards, f).normalized;
		return new Quaternion(r, Vector3.Cross(f, r), f);
	}

	internal static Quaternion Yaw(float radians) => LookRotation(new Vector3(MathF.Sin(radians), 0, MathF.Cos(radians)), Vector3.up);
	internal Vector3 Inverse(Vector3 v) => new Vector3(Vector3.Dot(v, right), Vector3.Dot(v, up), Vector3.Dot(v, forward));
	public static Vector3 operator *(Quaternion q, Vector3 v) => q.right * v.x + q.up * v.y + q.forward * v.z;
	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a * b.right, a * b.up, a * b.forward);
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	public static Color clear => default;

	public static Color Lerp(Color a, Color b, float t)
	{
		t = Math.Clamp(t, 0, 1);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}

public static class Mathf
{
	public static float Sin(float f) => MathF.Sin(f);
}

public static class Random
{
	static System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
	public static float Range(float min, float max) => min + (max - min) * value;
	public static float value => (float)random.NextDouble();
}

public static class Time
{
	/// <summary>
	/// Every frame lasts exactly 0.02 s, unlike Unity, where deltaTime varies.
	/// </summary>
	public static float deltaTime => 0.02f;
	public static float time { get; internal set; }
}

public enum KeyCode { W, A, S, D, Escape }

// Set by the host; what is pressed in a frame is cleared after it.
public static class Input
{
	public static HashSet<KeyCode> held = new(), down = new();
	public static HashSet<int> buttonsDown = new();
	public static Dictionary<string, float> axes = new();
	public static Vector2 mouseScrollDelta;
	public static bool GetKey(KeyCode key) => held.Contains(key);
	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

	internal static void EndFrame()
	{
		down.Clear();
		buttonsDown.Clear();
		mouseScrollDelta = default;
	}
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
	public static CursorLockMode lockState;
	public static bool visible = true;
}

public enum ForceMode { Force, VelocityChange }

public class Rigidbody : Component
{
	public Vector3 velocity, angularVelocity;
	public float drag;
	public bool isKinematic;
	public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += mode == ForceMode.Force ? force * Time.deltaTime : force;
	public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += mode == ForceMode.Force ? torque * Time.deltaTime : torque;
}

public class Collider : Component
{
	public float radius = 0.5f;
}

public class NavMeshAgent : Behaviour
{
	public float speed = 3.5f;
	public Vector3 destination;
	public bool isStopped;
	internal bool hasPath;

	public bool SetDestination(Vector3 target)
	{
		destination = target;
		return hasPath = true;
	}

	public void Stop() => isStopped = true;
}

public class Animator : Component
{
	ImmutableDictionary<string, bool> values = ImmutableDictionary<string, bool>.Empty;
	public void SetBool(string name, bool value) => values = values.SetItem(name, value);
	/// <summary>
	/// The trigger stays set until SetBool clears it, unlike Unity, which resets it once a
	/// transition consumes it.
	/// </summary>
	public void SetTrigger(string name) => SetBool(name, true);
	public bool GetBool(string name) => values.GetValueOrDefault(name);
}

public class AudioClip : Object { }

public class AudioSource : Component
{
	public AudioClip clip;
	public ImmutableList<AudioClip> played = ImmutableList<AudioClip>.Empty;
	/// <summary>
	/// Records the clip; nothing is played.
	/// </summary>
	public void PlayOneShot(AudioClip clip) => played = played.Add(clip);
}

public class Sprite : Object { }

public class SpriteRenderer : Component
{
	public Sprite sprite;
}

public class Camera : Behaviour
{
	public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

public class WaitForSeconds
{
	internal float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class SerializeField : Attribute { }

// In place of Unity's player: a small frame loop that runs the scene's scripts, physics and triggers.
public static class Engine
{
	public static List<GameObject> objects = new();
	internal static HashSet<GameObject> destroyed = new();
	static List<(MonoBehaviour owner, IEnumerator routine, float due)> pending = new();
	static HashSet<(Collider a, Collider b)> overlaps = new();

	public static void NewScene()
	{
		objects.Clear();
		pending.Clear();
		overlaps.Clear();
		Time.time = 0;
		Input.held.Clear();
		Input.axes.Clear();
		Input.EndFrame();
	}

	public static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		objects.Remove(prefab);
		return prefab;
	}

	public static void Frame()
	{
		objects.ToList().ForEach(Awake);
		foreach (var script in Running(false))
		{
			script.started = true;
			if (Send(script, "Start") is IEnumerator routine)
				Run(script, routine);
		}
		Running(true).ForEach(s => Send(s, "FixedUpdate"));
		Physics();
		var colliders = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()).ToList();
		// Every overlapping pair of active colliders, taken as spheres of their radius, gets
		// OnTriggerEnter and OnTriggerExit in both directions, with no isTrigger or Rigidbody
		// needed as in Unity, and no OnTriggerStay.
		var touching = colliders.SelectMany(a => colliders.Where(b => a != b
			&& (a.transform.position - b.transform.position).magnitude < a.radius + b.radius), (a, b) => (a, b)).ToHashSet();
		touching.Except(overlaps).ToList().ForEach(p => Tell(p.a, "OnTriggerEnter", p.b));
		overlaps.Except(touching).ToList().ForEach(p => Tell(p.a, "OnTriggerExit", p.b));
		overlaps = touching;
		Running(true).ForEach(s => Send(s, "Update"));
		Time.time += Time.deltaTime;
		foreach (var call in pending.Where(p => p.due <= Time.time).ToList())
		{
			pending.Remove(call);
			Run(call.owner, call.routine);
		}
		pending.RemoveAll(p => destroyed.Contains(p.owner.gameObject));
		objects.RemoveAll(destroyed.Contains);
		destroyed.Clear();
		Input.EndFrame();
	}

	// Runs a coroutine up to its next yield; WaitForSeconds puts off the one after.
	internal static void Run(MonoBehaviour owner, IEnumerator routine)
	{
		// A wait due by the end of the current frame, such as yield null from Start, resumes later
		// in the same frame, where Unity waits for the next one.
		if (routine.MoveNext())
			pending.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	internal static void Awake(GameObject obj)
	{
		foreach (var script in obj.components.OfType<MonoBehaviour>().Where(s => obj.activeSelf && !s.awoken))
		{
			script.awoken = true;
			Send(script, "Awake");
		}
	}

	internal static object Send(MonoBehaviour script, string method, params object[] args) =>
		script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);

	static void Tell(Collider collider, string message, Collider other) =>
		collider.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, message, other));

	static List<MonoBehaviour> Running(bool started) => objects.Where(o => o.activeSelf)
		.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled && s.started == started).ToList();

	static void Physics()
	{
		foreach (var obj in objects.Where(o => o.activeSelf))
		{
			var transform = obj.transform;
			var body = obj.GetComponent<Rigidbody>();
			if (body is { isKinematic: false })
			{
				transform.position += body.velocity * Time.deltaTime;
				transform.rotation = Quaternion.Yaw(body.angularVelocity.y * Time.deltaTime) * transform.rotation;
				var slowing = Math.Max(0, 1 - body.drag * Time.deltaTime);
				body.velocity *= slowing;
				body.angularVelocity *= slowing;
			}
			var agent = obj.GetComponent<NavMeshAgent>();
			if (agent is { enabled: true, hasPath: true, isStopped: false })
			{
				var way = agent.destination - transform.position;
				// Agents move in a straight line, with no path or obstacles.
				transform.position += way.normalized * Math.Min(agent.speed * Time.deltaTime, way.magnitude);
			}
		}
	}
}
