using UnityEngine;

/// <summary>
/// The panels on "Canvas": the briefing that opens a level and the end menus.
/// </summary>
public class InGameMenues : MonoBehaviour {

	public GameObject BriefingPanel;
	public GameObject BriefingText; //holds the Text the briefing is typed into
	public GameObject SuccessEndMenu;
	public GameObject FailEndMenu;
	public string[] Briefings; //one a level, from level 1

	public void ShowBriefing()
	{
		BriefingPanel.SetActive(true);
		GetComponent<Text_Editer>().Type(BriefingText, Briefings[PlayerPrefs.GetInt("Current_level") - 1]);
	}

	// The briefing's close button: the level goes on.
	public void CloseBriefing()
	{
		BriefingPanel.SetActive(false);
		GetComponent<Text_Editer>().ToggleCorot();
		PlayerPrefs.SetInt("Briefing", 0);
	}

	public void ActivateSuccessEndMenu()
	{
		SuccessEndMenu.SetActive(true);
	}

	public void ActivateFailEndMenu()
	{
		FailEndMenu.SetActive(true);
	}
}
