using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through the stand-in's frame loop, as the game joins them.
/// </summary>
static class Play
{
	const float Dt = 1f / 30;

	// Fresh prefs, then the level from its level select; statics are reset by the game's own Starts.
	public static void Level(int level, int unlocked = 10, bool closeBriefing = true)
	{
		Scenes.Register();
		Bare();
		PlayerPrefs.SetInt("Unlocked_levels", unlocked);
		SceneManager.LoadScene(0);
		Run(Dt);
		Get<LevelSelect>("LevelSelect").SelectLevel(level);
		Run(Dt);
		if (closeBriefing && PlayerPrefs.GetInt("Briefing") == 1)
		{
			Menus.CloseBriefing();
			Run(0.2f);
		}
	}

	// An empty scene for the parts that need no level.
	public static void Bare()
	{
		Host.Clear();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
	}

	public static void Run(float seconds, float dt = Dt)
	{
		for (float t = 0; t < seconds - dt / 2; t += dt) Host.Frame(dt);
	}

	// What the frames log, as Unity's console shows a script's exceptions.
	public static string Errors(float seconds)
	{
		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		Run(seconds);
		Console.SetError(console);
		return log.ToString();
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static InGameMenues Menus { get { return Get<InGameMenues>("Canvas"); } }
	public static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	public static float Health { get { return Get<HealthBar>("GameManager").m_Slider.value; } }
	public static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	// The player's tap on the shoot button, the camera turned to the target first.
	public static void Shoot(GameObject target)
	{
		GameObject.FindGameObjectWithTag("MainCamera").transform.LookAt(target.transform);
		Get<TouchUI>("Canvas").Shoot();
		Run(Dt);
	}

	public static void ShootAll(string tag)
	{
		foreach (GameObject target in Tagged(tag).ToList()) Shoot(target);
	}
}
