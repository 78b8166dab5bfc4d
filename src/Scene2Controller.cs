/*
 * Drives one scene that hosts levels 4 through 10. Start resets the shared static flags, reads the
 * Current_level preference, finds that level's spawn markers and launches a per-level coroutine.
 * Each coroutine waits for the briefing, spawns the player and a base (on level 10, the helicopter
 * plus one base per drop point), then polls PlayerWins and LevelFailed every frame. Both checks
 * switch on the same stored level and read scene objects, static flags set elsewhere, and
 * ParaDrops, which landing troopers raise. When either check holds, a three-second pause runs
 * before level_clear or Level_failed freezes time and opens an end menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Scene2Controller : MonoBehaviour
{

    public GameObject PlayerPrefab;
    public GameObject PlayerHeliPrefab;
    
    /// <summary>
    /// Indexed by level minus four: entries 0 to 6 serve levels 4 to 10, so the array needs at
    /// least seven elements.
    /// </summary>
    public GameObject[] basePrefab;

    /// <summary>
    /// Not assigned on level 10, whose bases spawn at tagged drop points instead.
    /// </summary>
    private Transform baseOrigion;
    private Transform playerOrigion;
    
    public static bool PackageEscaped; //To know if the user has escaped with the package
    public static bool PackageArrived; //To know if the convoy has Package reached the bas
    
    private InGameMenues menus;
    
    /// <summary>
    /// Set when either end menu opens and cleared again in Start.
    /// </summary>
    public static bool GameOver;
    /// <summary>
    /// Three or more landings fail levels 8 and 9. It is hidden from the inspector but stays public
    /// so landing troopers can increment it.
    /// </summary>
    [HideInInspector]
    public int ParaDrops; //The number of paratroopers that have landed

    // Use this for initialization
    void Start()
    {
        // Statics keep their values across scene loads, so the time scale and every shared flag
        // are reset before a level starts. A clock left frozen by a previous end menu would
        // otherwise stall WaitForSeconds.
        Time.timeScale = 1;
        GameOver = false;
        PackageEscaped = false;
        PackageArrived =false;
        C130.failed = false;
		ParaDrops=0;
        // The Canvas object must carry InGameMenues, since the briefing and both end paths call
        // into it.
        menus = GameObject.Find("Canvas").GetComponent<InGameMenues>();
        // For any stored level outside 4 to 10, no coroutine starts and the scene just idles.
        switch (PlayerPrefs.GetInt("Current_level"))
        {
            case 4:
                baseOrigion = GameObject.Find("BaseOrigion4").transform;
                playerOrigion = GameObject.Find("PlayerOrigion4").transform;
               StartCoroutine(StartLevel4());
                break;
            case 5:
                baseOrigion = GameObject.Find("BaseOrigion5").transform;
                playerOrigion = GameObject.Find("PlayerOrigion5").transform;
               StartCoroutine(StartLevel5());
                break;
            case 6:
                baseOrigion = GameObject.Find("BaseOrigion6").transform;
                playerOrigion = GameObject.Find("PlayerOrigion6").transform;
                
                StartCoroutine(StartLevel6());
                break;
            case 7:
                baseOrigion = GameObject.Find("BaseOrigion7").transform;
				playerOrigion = GameObject.Find("PlayerOrigion7").transform;
                StartCoroutine(StartLevel7());
                break;
            case 8:
                baseOrigion = GameObject.Find("BaseOrigion8").transform;
				playerOrigion = GameObject.Find("PlayerOrigion8").transform;
                StartCoroutine(StartLevel8());
                break;
            case 9:
                baseOrigion = GameObject.Find("BaseOrigion9").transform;
				playerOrigion = GameObject.Find("PlayerOrigion9").transform;
                StartCoroutine(StartLevel9());
                break;
             case 10:
				playerOrigion = GameObject.Find("PlayerOrigion10").transform;
                StartCoroutine(StartLevel10());
                break;
        }

    }

    
    private IEnumerator StartLevel4()
    {
        
        //Show briefing before starting the level
        yield return StartCoroutine(briefing());

        Level4SetUp(); //Spawn player and base

        // Polled once per frame. The loop exits as soon as either check holds.
        while (!PlayerWins() && !LevelFailed())
        {
            yield return null;
        }

        // The pause uses scaled time, so it must elapse before the clock is frozen.
        yield return new WaitForSeconds(3);
        // level_clear and Level_failed also set the time scale to zero, so levels that lack this
        // line still end frozen.
        Time.timeScale = 0;

        // Both checks are evaluated again after the pause. A win takes precedence if both hold,
        // and if neither holds any longer, no end menu opens.
        if (PlayerWins())
        {
            level_clear();
           
        }
        else if (LevelFailed())
        {
            Level_failed();
          
        }
    }

    private void Level4SetUp()
    { 
        //Spawn player and base 
        Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
        // The base takes its marker's rotation, while the player always spawns unrotated.
        Instantiate(basePrefab[0], baseOrigion.position, baseOrigion.rotation);
    }

    private IEnumerator StartLevel5()
    {
        

       
        yield return StartCoroutine(briefing());

        Level5SetUp();

        while (!PlayerWins() && !LevelFailed())
        {
            yield return null;
        }

        yield return new WaitForSeconds(3);
        Time.timeScale = 0;

        if (PlayerWins())
        {
            level_clear();
           
        }
        else if (LevelFailed())
        {
            Level_failed();
          
        }
    }

    private void Level5SetUp()
    { 
        Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
        Instantiate(basePrefab[1], baseOrigion.position, baseOrigion.rotation);
    }

    private IEnumerator StartLevel6()
    {
      

        yield return StartCoroutine(briefing());

        Level6SetUp();

        while (!PlayerWins() && !LevelFailed())
        {
            yield return null;
        }

        yield return new WaitForSeconds(3);
       

        if (PlayerWins())
        {
            level_clear();
           
        }
        else if (LevelFailed())
        {
            Level_failed();
           
        }
    }

    private void Level6SetUp()
    {  
        Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
        Instantiate(basePrefab[2], baseOrigion.position, baseOrigion.rotation);
        
      
    }


    private IEnumerator StartLevel7()
    {
       

        yield return StartCoroutine(briefing());

        Level7SetUp();

        while (!PlayerWins() && !LevelFailed())
        {
            yield return null;
        }

        yield return new WaitForSeconds(3);
       

        if (PlayerWins())
        {
            level_clear();
        }
        else if (LevelFailed())
        {
            Level_failed();
        }
    }

    private void Level7SetUp()
    {
        Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
        Instantiate(basePrefab[3], baseOrigion.position, baseOrigion.rotation);
    }

    private IEnumerator StartLevel8()
    {
        

        yield return StartCoroutine(briefing());

        Level8SetUp();

        while (!PlayerWins() && !LevelFailed())
        {
            yield return null;
        }

        yield return new WaitForSeconds(3);
       

        if (PlayerWins())
        {
            level_clear();
        }
        else if (LevelFailed())
        {
            Level_failed();
        }
    }

    private void Level8SetUp()
    {
        Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
        Instantiate(basePrefab[4], baseOrigion.position, baseOrigion.rotation);
    }
    
    private IEnumerator StartLevel9()
    {
        

        yield return StartCoroutine(briefing());

        Level9SetUp();

        while (!PlayerWins() && !LevelFailed())
        {
            yield return null;
        }

        yield return new WaitForSeconds(3);
       

        if (PlayerWins())
        {
            level_clear();
        }
        else if (LevelFailed())
        {
            Level_failed();
        }
    }

    private void Level9SetUp()
    {
        Instantiate(PlayerPrefab, playerOrigion.position, Quaternion.identity);
		Instantiate (basePrefab [5], baseOrigion.position, baseOrigion.rotation);
    }

    private IEnumerator StartLevel10()
    {
        yield return StartCoroutine(briefing());

        Level10SetUp();

        while (!PlayerWins() && !LevelFailed())
        {
            yield return null;
        }

        yield return new WaitForSeconds(3);
        if (PlayerWins())
        { 
            level_clear();
        }
        else if (LevelFailed())
        {
            Level_failed();
        }
    }

    private void Level10SetUp()
    {
        Instantiate(PlayerHeliPrefab, playerOrigion.position, Quaternion.identity);
        // Every object tagged Level10DropPoint gets its own copy of basePrefab[6]. With no tagged
        // points, no base spawns.
        GameObject[] DropPoints = GameObject.FindGameObjectsWithTag("Level10DropPoint");

        foreach (GameObject point in DropPoints)
        {
            Instantiate(basePrefab[6], point.transform.position, Quaternion.identity);
        }

    }
    /// <summary>
    /// Win rules per level: 4, 5 and 10 need no Enemy-tagged object left; 6 needs no object named
    /// Officer and the package not escaped; 7 needs no Gunship left; 8 and 9 win once the static
    /// failed flag of ParaDropHeli or C130 is true. Unknown levels never win.
    /// </summary>
    bool PlayerWins()
    {

        switch (PlayerPrefs.GetInt("Current_level"))
        {
            case 4:
            case 5:
            case 10:
                if (GameObject.FindGameObjectWithTag("Enemy"))
                {
                    return false;
                }
                else
                {
                    return true;
                }

            case 6:
                if (GameObject.Find("Officer") || PackageEscaped)
                { 
                    return false;
                }
                else
                { 
                    return true;
                }

            case 7:
                if (GameObject.FindGameObjectWithTag("Gunship"))
                {
                    return false;
                }
                else
                {
                    return true;
                }

            case 8:
                if (!ParaDropHeli.failed)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            case 9:
                if (!C130.failed)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            default: return false;
        }
    }

    /// <summary>
    /// Levels 4, 7 and 10 fail once no Player-tagged object exists. Levels 8 and 9 fail when
    /// ParaDrops reaches three. Unknown levels never fail.
    /// </summary>
    bool LevelFailed()
    {
        switch (PlayerPrefs.GetInt("Current_level"))
        {
            case 4:
            case 7:
            case 10:
                if (GameObject.FindGameObjectWithTag("Player"))
                {
                    return false;
                }

                else
                { return true; }

            case 5:
            case 6:
                // Levels 5 and 6 fail if the player is gone or the package escaped. Otherwise they
                // still fail while neither AlarmScript.firstFire nor PackageArrived is true, so
                // one of those must be set for the level to keep running.
                if ((GameObject.FindGameObjectWithTag("Player") && PackageEscaped == false))
                {
                    if (AlarmScript.firstFire == true || PackageArrived == true)
                        return false;
                    else
                        return true;
                }
                else
                {
                    return true;
                }

            case 8:
            case 9:
                if (ParaDrops >= 3)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            default: return false;
        }
    }

    //Level is cleared, save progress, unlock next level
    public void level_clear()
    {  
        
        // Only ever raises the unlock count. Clearing level 6 with Unlocked_levels at 5 stores 7,
        // while a stored 9 stays 9.
        if (PlayerPrefs.GetInt("Unlocked_levels") < PlayerPrefs.GetInt("Current_level") + 1)
        { 
            PlayerPrefs.SetInt("Unlocked_levels",PlayerPrefs.GetInt("Current_level")+ 1);
        }

        // Progress is saved before the menu opens, so it is kept even if the game closes at the
        // end screen.
        PlayerPrefs.Save();

        GameOver = true;
        Time.timeScale = 0;
        menus.ActivateSuccessEndMenu();
    }

    public void Level_failed()
    {   
        GameOver = true;
        Time.timeScale = 0;
        menus.ActivateFailEndMenu();
    }


    /// <summary>
    /// Shows the briefing only when the Briefing preference is 1, then yields each frame until
    /// something else changes that value. With any other value, the coroutine finishes at once.
    /// </summary>
    IEnumerator briefing()
    { 
		if (PlayerPrefs.GetInt ("Briefing") == 1) 
		{
			menus.ShowBriefing ();
		}

		while (PlayerPrefs.GetInt ("Briefing") == 1) //scene continues when player has read the briefing
        { 
            yield return null;
        }
    }
}
