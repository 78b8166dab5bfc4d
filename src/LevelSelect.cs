using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The level buttons' click, beside SpriteSwap: a level it paints locked is refused.
/// </summary>
public class LevelSelect : MonoBehaviour {

	public void SelectLevel(int level)
	{
		SpriteSwap swap = GetComponent<SpriteSwap>();
		if (swap.buttons[level - 1].GetComponent<Image>().sprite == swap.locked)
		{
			return;
		}
		PlayerPrefs.SetInt("Current_level", level);
		PlayerPrefs.SetInt("Briefing", 1);
		// Scene 1 plays levels 1 to 3 (GameController), scene 2 levels 4 to 10 (Scene2Controller).
		SceneManager.LoadScene(level <= 3 ? 1 : 2);
	}
}
