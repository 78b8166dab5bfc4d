// A stand-in for Unity's engine, written for this project from the calls in src/:
// sound, particles, animation and the camera play and draw nothing and only keep their state;
// PlayerPrefs, input, coroutine waits and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Animation : Component
	{
		public string clip;

		public void PlayQueued(string animation) { clip = animation; }
		public void CrossFade(string animation, float fadeLength) { clip = animation; }
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools;

		public void SetBool(string name, bool value) { (bools ??= new Dictionary<string, bool>())[name] = value; }
		public bool GetBool(string name) { return bools != null && bools.TryGetValue(name, out bool b) && b; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Component
	{
		public float fieldOfView = 60f;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public enum KeyCode { M }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	/// <summary>
	/// Ints kept by name; Save writes them to PlayerPrefs.txt beside the program, read at the next run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, int> ints = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
		public static void Save() { File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value)); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal double wakeAt;
		internal Coroutine inner;
		internal int frame;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
