using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scenes, then reads the player's taps, one a line, and runs the
/// frames between them, printing what the player would see after each.
/// </summary>
public static class Program
{
	const float FrameTime = 1f / 30;

	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		Host.Frame(FrameTime);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
			case "select": Select(int.Parse(words[1])); break;
			case "close": Find<InGameMenues>("Canvas")?.CloseBriefing(); break;
			case "shoot": Shoot(); break;
			case "zoom": Find<TouchUI>("Canvas")?.MyZoomCalled(); break;
			case "key": Host.Press(Enum.Parse<KeyCode>(words[1])); break;
			case "wait":
				for (float t = FrameTime; t < float.Parse(words[1]); t += FrameTime) Host.Frame(FrameTime);
				break;
			default:
				Console.WriteLine("commands: select N, close, shoot, zoom, key M, wait S");
				continue;
			}
			Host.Frame(FrameTime);
			Console.WriteLine(line + " -> " + Status());
		}
	}

	static T Find<T>(string name) where T : Component
	{
		GameObject g = GameObject.Find(name);
		return g == null ? null : g.GetComponent<T>();
	}

	// A level button's tap; from a level, the end menu's way back to the level select comes first.
	static void Select(int level)
	{
		if (!GameObject.Find("LevelSelect"))
		{
			SceneManager.LoadScene(0);
			Host.Frame(FrameTime);
		}
		Find<LevelSelect>("LevelSelect").SelectLevel(level);
	}

	// Turns the player's camera to the nearest target that can be shot down, then taps the button.
	static void Shoot()
	{
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		GameObject target = new[] { "Enemy", "Package", "Gunship" }.SelectMany(GameObject.FindGameObjectsWithTag)
			.Where(g => g.GetComponent<DamageManager>() || g.GetComponent<HeliHealth>())
			.OrderBy(g => camera == null ? 0 : Vector3.Distance(g.transform.position, camera.transform.position)).FirstOrDefault();
		if (camera != null && target != null) camera.transform.LookAt(target.transform);
		Find<TouchUI>("Canvas")?.Shoot();
	}

	static string Status()
	{
		string unlocked = "saved Unlocked_levels " + PlayerPrefs.GetInt("Unlocked_levels");
		SpriteSwap swap = Find<SpriteSwap>("LevelSelect");
		if (swap)
			return "level select: " + string.Join(" ", swap.buttons.Select((b, i) => (i + 1) + (b.GetComponent<Image>().sprite == swap.locked ? " locked," : " open,"))) + " " + unlocked;
		InGameMenues menus = Find<InGameMenues>("Canvas");
		string shown = menus.SuccessEndMenu.activeSelf ? "success menu" : menus.FailEndMenu.activeSelf ? "fail menu"
			: menus.BriefingPanel.activeSelf ? "briefing \"" + menus.BriefingText.GetComponent<Text>().text.Trim() + "\"" : "playing";
		return "level " + PlayerPrefs.GetInt("Current_level") + ": health " + Find<HealthBar>("GameManager").m_Slider.value.ToString("0.#")
			+ ", enemies left " + GameObject.FindGameObjectsWithTag("Enemy").Length + ", " + shown + ", " + unlocked;
	}
}
