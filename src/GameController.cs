/*
 * Runs one level per scene load: Start reads Current_level from PlayerPrefs, finds that level's
 * spawn markers and starts a coroutine that, after an optional briefing, instantiates the player
 * and the level's base prefab, then polls every frame until a win or fail check holds. After a 3
 * second wait it freezes time and shows the success or fail menu, raising the unlocked level on
 * success. GameOver and the my_ads preference are flags set here for other scripts to read.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour 
{
	
	public GameObject PlayerPrefab; //player 
	
	
	
	public GameObject[] basePrefab; //base
	
	
	
	private Transform baseOrigion;
	private Transform playerOrigion;
	private bool Ad_active;
	
	private InGameMenues menus;
	
	public static bool GameOver;
	
	// Use this for initialization
	void Start () 
	{
		PlayerPrefs.SetInt("my_ads", 0);
		Ad_active = true;

		GameOver = false;
		// The convoy counter is static and outlives scene loads, so it is reset here before
		// LevelFailed reads it for level 2.
		ConvoyScript.currentpoint = 0;
		
		menus = GameObject.Find("Canvas").GetComponent<InGameMenues>();
		
		
		
		
		// Any level other than 1 to 3 matches no case, so no origins are found and no level
		// coroutine starts.
		switch(PlayerPrefs.GetInt("Current_level"))
		{
		case 1:
			baseOrigion = GameObject.Find("BaseOrigion1").transform;
			playerOrigion = GameObject.Find("PlayerOrigion1").transform;
			StartCoroutine(StartLevel1());
			break;
		case 2:
			baseOrigion = GameObject.Find("ConvoyOrigion").transform;
			playerOrigion = GameObject.Find("PlayerOrigion2").transform;
			StartCoroutine(StartLevel2());
			break;

		case 3:
			baseOrigion = GameObject.Find("BaseOrigion3").transform;
			playerOrigion = GameObject.Find("PlayerOrigion3").transform;
			StartCoroutine(StartLevel3());
			break;

		}
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	IEnumerator StartLevel1()
	{
		
		
		Time.timeScale = 1;
		Level1SetUp();
		// Both helpers search by tag, so the level ends when no Enemy-tagged object remains or the
		// Player-tagged object is gone.
		while((!PlayerWins()) && (!LevelFailed()))
		{
			yield return null;
		}
		yield return new WaitForSeconds(3f);
		
		Time.timeScale = 0;
		
		// Rechecked after the wait; a win takes priority when both hold, and if neither holds any
		// longer, no menu is shown.
		if(PlayerWins())
		{
			level_clear();
		}
		else if(LevelFailed())
		{
			Level_failed();
		}
	}//-----StartLevel1()
	
	
	
	
	
	
	
	void Level1SetUp()
	{
		Instantiate(basePrefab[0], baseOrigion.position, baseOrigion.rotation);
		
		
		Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
		
		
	}
	//---------------------------	Level1SetUp()
	
	
	
	IEnumerator StartLevel2()
	{
		
		
		
		Time.timeScale = 1;
		
		// Waits for the briefing to close before anything is spawned, so the player and base do
		// not appear behind it.
		yield return StartCoroutine(briefing());
		
		Level2SetUp();
		while((!PlayerWins()) && (!LevelFailed()))
		{
			yield return null;
		}
		yield return new WaitForSeconds(3f);
		
		Time.timeScale = 0;
		
		if(PlayerWins())
		{
			level_clear();
		}
		else if(LevelFailed())
		{
			Level_failed();
		}
	}//-------------	StartLevel2()
	
	
	void Level2SetUp()
	{
		Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
		Instantiate(basePrefab[1], baseOrigion.position, baseOrigion.rotation);
	}//	---------------	SetupLevel2()
	
	
	
	
	
	
	
	
	IEnumerator StartLevel3()
	{
		
		Time.timeScale = 1;
		yield return StartCoroutine(briefing());
		Level3SetUp();
		while((!PlayerWins()) && (!LevelFailed()))
		{
			yield return null;
		}
		yield return new WaitForSeconds(3f);
		
		Time.timeScale = 0;
		
		if(PlayerWins())
		{
			level_clear();
		}
		else if(LevelFailed())
		{
			Level_failed();
		}
		
	}//-------------	StartLevel3()
	
	
	void Level3SetUp()
	{
		Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
		Instantiate(basePrefab[2], baseOrigion.position, baseOrigion.rotation);
		
	}
	//	---------------	Level3SetUp()
	
	
	bool PlayerWins()
	{
		switch(PlayerPrefs.GetInt("Current_level"))
		{
		case 1:
		case 2:
		case 3:
			if(GameObject.FindGameObjectWithTag("Enemy"))
			{
				return false;
			}
			else
			{
				return true;
			}
		default:
			return false;
			
		}
		
	}//--------	PlayerWins()
	
	bool LevelFailed()
	{
		switch(PlayerPrefs.GetInt("Current_level"))
		{
		case 1:
		case 3:
			if(GameObject.FindGameObjectWithTag("Player"))
			{
				return false;
			}
			else
			{
				return true;
			}
			
		case 2:
			
			// Level 2 also fails once the convoy counter reaches 5; for example, currentpoint 5
			// with the player alive still returns true.
			if(GameObject.FindGameObjectWithTag("Player") && (ConvoyScript.currentpoint < 5))
			{
				return false;
			}
			else
			{
				
				return true;
			}
			
			
		default:
			return false;
		}
	}//---------	LevelFailed(), reutn true if player is destroyed 
	
	
	
	
	public void level_clear()
	{
		// Ad_active lets my_ads, reset to 0 in Start, be set to 1 at most once for this
		// controller, whichever end menu comes first.
		if(Ad_active)
		{
			PlayerPrefs.SetInt("my_ads", 1);
			Ad_active = false;
		}
		
		// Only raises the value: clearing level 2 with 4 already unlocked leaves 4, while clearing
		// it with 2 unlocked sets 3.
		if(PlayerPrefs.GetInt("Unlocked_levels") < (PlayerPrefs.GetInt("Current_level")+1))
		{
			PlayerPrefs.SetInt("Unlocked_levels", (PlayerPrefs.GetInt("Current_level")+1));
		}
		
		PlayerPrefs.Save();
		GameOver = true;
		Time.timeScale = 0;
		menus.ActivateSuccessEndMenu();
	}	
	
	public void Level_failed()
	{
		if(Ad_active)
		{
			PlayerPrefs.SetInt("my_ads", 1);
			Ad_active = false;
		}
		GameOver = true;
		Time.timeScale = 0;
		menus.ActivateFailEndMenu();
		
	}	
	
	//Briefing
	IEnumerator briefing()
	{
		if(PlayerPrefs.GetInt("Briefing") == 1)
			menus.ShowBriefing();
		
		// Waits until other code sets Briefing to anything but 1; when it is not 1 on entry, the
		// coroutine ends at once.
		while(PlayerPrefs.GetInt("Briefing") == 1) 
		{
			yield return null;
		}
		yield return true;
	}
	
	
	
	
	
	
	
}
