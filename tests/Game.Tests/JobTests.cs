/*
 * Plays levels through Play's helpers and checks one gameplay job per test, starting where the
 * game would start it. Play.Level resets the host and prefs, loads the level select scene and
 * picks a level, and Play.Run then advances fixed frames of 1/30 s, so timed behaviour is asserted
 * after a known span. Results are read back through PlayerPrefs keys, static alarm flags, lookups
 * by name or tag, and the health slider. Statics and prefs outlive a test, so Play turns off
 * parallel runs and each test begins with Play.Level or Play.Bare.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, each from where the game starts it.
/// </summary>
public class JobTests
{
	[Fact]
	public void LevelSelectPaintsTheButtonsAndOpensAnUnlockedLevel()
	{
		// Play.Level(1) has already passed the select screen; LoadScene(0) only records the
		// pending scene, so the Run after it is what rebuilds that screen.
		Play.Level(1, unlocked: 5);
		Play.Run(0.1f);
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Play.Run(0.1f);
		SpriteSwap swap = Play.Get<SpriteSwap>("LevelSelect");
		// Five unlocked levels give five buttons without the locked sprite, and buttons[5], the
		// sixth, keeps it.
		Assert.Equal(5, swap.buttons.Count(b => b.GetComponent<Image>().sprite != swap.locked));
		Assert.Same(swap.locked, swap.buttons[5].GetComponent<Image>().sprite);

		// Level 5 opens with the briefing flag set and runs under Scene2Controller.
		Play.Get<LevelSelect>("LevelSelect").SelectLevel(5);
		Play.Run(0.1f);
		Assert.Equal(5, PlayerPrefs.GetInt("Current_level"));
		Assert.Equal(1, PlayerPrefs.GetInt("Briefing"));
		Assert.NotNull(GameObject.Find("GameManager").GetComponent<Scene2Controller>());
	}

	[Fact]
	public void LevelOneIsWonWithShotsAlone()
	{
		// Winning level 1 with nothing unlocked raises the unlock to 2, the level plus one, and
		// leaves time frozen at timeScale 0.
		Play.Level(1, unlocked: 0);
		Play.ShootAll("Enemy");
		Play.Run(3.1f);
		Assert.True(Play.Menus.SuccessEndMenu.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("Unlocked_levels"));
		Assert.Equal(1, PlayerPrefs.GetInt("my_ads"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LevelSevenIsWonByBringingDownTheGunship()
	{
		Play.Level(7, unlocked: 7);
		GameObject gunship = Play.Tagged("Gunship").Single();
		// Four hits leave the gunship alive by the implicit bool test, and the fifth destroys it;
		// the unlock then goes from 7 to 8.
		for (int i = 0; i < 4; i++) Play.Shoot(gunship);
		Assert.True(gunship);
		Play.Shoot(gunship);
		Assert.False(gunship);
		Play.Run(3.1f);
		Assert.True(Play.Menus.SuccessEndMenu.activeSelf);
		Assert.Equal(8, PlayerPrefs.GetInt("Unlocked_levels"));
	}

	[Fact]
	public void BriefingTypesItsTextAndHoldsTheLevelUntilClosed()
	{
		// closeBriefing: false leaves the briefing open, and until it closes the level has no
		// player.
		Play.Level(3, closeBriefing: false);
		Text text = Play.Menus.BriefingText.GetComponent<Text>();
		Play.Run(0.2f);
		Assert.True(Play.Menus.BriefingPanel.activeSelf);
		Assert.StartsWith(" Take", text.text);
		Assert.Null(Play.Player);

		Play.Menus.CloseBriefing();
		// The text captured at closing must not grow over the next second, so typing stops with
		// the panel.
		string typed = text.text;
		Play.Run(1);
		Assert.Equal(typed, text.text);
		Assert.False(Play.Menus.BriefingPanel.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Briefing"));
		Assert.NotNull(Play.Player);
	}

	[Fact]
	public void EndMenuShownIsTheFailMenuWhenThePlayerDies()
	{
		Play.Level(4);
		Play.Player.GetComponent<Health>().OnDeath();
		Play.Run(3.1f);
		Assert.True(Play.Menus.FailEndMenu.activeSelf);
		Assert.False(Play.Menus.SuccessEndMenu.activeSelf);
	}

	[Fact]
	public void TouchControlsShootRaiseTheAlarmAndZoom()
	{
		Play.Level(1);
		// The implicit bool turns a null GetComponent into false, so this picks the first enemy
		// carrying EnemyWithGun.
		GameObject soldier = Play.Tagged("Enemy").First(e => e.GetComponent<EnemyWithGun>());
		Play.Shoot(soldier);
		Assert.False(soldier);
		Assert.True(EnemyWithGun.alarm);
		Assert.True(Enemy.alarm);

		Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		Play.Get<TouchUI>("Canvas").MyZoomCalled();
		// MyZoomCalled narrows the view to 20; after M is pressed and 0.1 s runs, it is back at
		// 60.
		Assert.Equal(20, camera.fieldOfView);
		Host.Press(KeyCode.M);
		Play.Run(0.1f);
		Assert.Equal(60, camera.fieldOfView);
	}

	[Fact]
	public void AlarmOnLevelTwoWaitsForTheConvoyToReachAWaypoint()
	{
		Play.Level(2);
		// The first RaiseAlarm, made before IsInRange is set, leaves the convoy unalerted; after 4
		// s IsInRange holds and a second call alerts trucks and soldiers.
		AlarmScript.RaiseAlarm();
		Assert.False(ConvoyScript.alarm);
		Play.Run(4);
		Assert.True(AlarmScript.IsInRange);
		AlarmScript.RaiseAlarm();
		Assert.True(ConvoyScript.alarm);
		Assert.True(ConvoySoldier.alarm);
	}

	[Fact]
	public void SoldiersMoveAsideThenFireOnAlarm()
	{
		Play.Level(10);
		EnemyWithGun soldier = Play.Tagged("Enemy").First().GetComponent<EnemyWithGun>();
		// The flag is set directly, without AlarmScript: stance 2 follows within 0.1 s, and stance
		// 1 with the player hit within five seconds.
		EnemyWithGun.alarm = true;
		Play.Run(0.1f);
		Assert.Equal(2, soldier.stance);
		Play.Run(5);
		Assert.Equal(1, soldier.stance);
		Assert.True(Play.Health < 100);
		Play.Shoot(soldier.gameObject);
		Assert.False(soldier);

		// Alerted while walking its patrol, a soldier stops patrolling and stands to fire.
		Play.Level(1);
		// The first soldier that patrols: it is non-null by the implicit bool and not ISstill.
		EnemyWithGun patrol = Play.Tagged("Enemy").Select(e => e.GetComponent<EnemyWithGun>()).First(s => s && !s.ISstill);
		Play.Run(5.2f);
		EnemyWithGun.alarm = true;
		Play.Run(4.2f);
		// The position sampled 4.2 s after the alarm must hold for one more second in stance 1.
		Vector3 firing = patrol.transform.position;
		Play.Run(1);
		Assert.Equal(1, patrol.stance);
		Assert.Equal(firing, patrol.transform.position);
	}

	[Fact]
	public void PistolGuardsFireOnceAlerted()
	{
		Play.Level(3);
		Play.Run(1);
		Assert.Equal(100, Play.Health);
		AlarmScript.RaiseAlarm();
		Play.Run(0.1f);
		// 0.1 s at 1/30 s per frame is three frames; two hits of 0.8 give 100 − 1.6 = 98.4,
		// compared to three decimals.
		Assert.Equal(100 - 2 * 0.8f, Play.Health, 3);
	}

	[Fact]
	public void ConvoyFollowsTheWaypointsUntilTheAlarmStopsIt()
	{
		Play.Level(2);
		Transform truck = Play.Tagged("ConvoyVehicle").First().transform;
		Play.Run(4);
		float z = truck.position.z;
		// After 4 s the first truck is past z = 15. Two seconds after the alarm its z is
		// unchanged, and every Enemy is a ConvoySoldier in stance 1.
		Assert.True(z > 15);
		AlarmScript.RaiseAlarm();
		Play.Run(2);
		Assert.Equal(z, truck.position.z);
		Assert.All(Play.Tagged("Enemy"), e => Assert.Equal(1, e.GetComponent<ConvoySoldier>().stance));

		// At the end of the route the convoy and its soldiers stop, and the soldiers still take the alarm.
		Play.Level(2);
		Vector3 end = GameObject.Find("Waypoint5").transform.position;
		foreach (ConvoyScript vehicle in Play.Tagged("ConvoyVehicle").Select(v => v.GetComponent<ConvoyScript>()))
		{
			// Everything is placed at the last waypoint, index 5, with each soldier 10 units to
			// its side, and half a second of frames must log no exception.
			vehicle.currentWaypoint = 5;
			vehicle.transform.position = end;
		}
		ConvoySoldier[] soldiers = Play.Tagged("Enemy").Select(e => e.GetComponent<ConvoySoldier>()).ToArray();
		foreach (ConvoySoldier soldier in soldiers)
		{
			soldier.currentWaypoint = 5;
			soldier.transform.position = end + new Vector3(soldier.ConvoySideRight ? -10 : 10, 0, 0);
		}
		Assert.Equal("", Play.Errors(0.5f));
		ConvoySoldier.alarm = true;
		Play.Run(0.1f);
		// The alarm still moves each soldier to waypoint index 6 and stance 1.
		Assert.All(soldiers, s => Assert.Equal((6, 1), (s.currentWaypoint, s.stance)));
	}

	[Fact]
	public void TowerSnipersOpenFireFiveToEightSecondsAfterTheAlarm()
	{
		Play.Level(4);
		AlarmScript.RaiseAlarm();
		// No damage through 4.9 s, and 30 points lost by 8.1 s in all.
		Play.Run(4.9f);
		Assert.Equal(100, Play.Health);
		Play.Run(3.2f);
		Assert.Equal(70, Play.Health);
	}

	[Fact]
	public void CourierEscapesOnAlarm()
	{
		Play.Level(5);
		GameObject courier = Play.Tagged("Package").Single();
		AlarmScript.RaiseAlarm();
		Play.Run(2.5f);
		Assert.False(courier);
		Assert.True(Scene2Controller.PackageEscaped);
	}

	[Fact]
	public void PickUpDeploysTheOfficerUnlessTheEscapeAlarmIsUp()
	{
		Play.Level(6);
		// In 27 s the pick-up arrives and deploys a cloned Officer; in the replay, the escape flag
		// set at 23 s prevents both.
		Play.Run(27);
		Assert.True(Scene2Controller.PackageArrived);
		Assert.NotNull(GameObject.Find("Officer(Clone)"));

		Play.Level(6);
		Play.Run(23);
		EscapeScript.alarm = true;
		Play.Run(4);
		Assert.False(Scene2Controller.PackageArrived);
		Assert.Null(GameObject.Find("Officer(Clone)"));

		// The officer gone before the pick-up sets off.
		Play.Level(6);
		// Destroying the Officer at 13 s must not make the next 2.5 s log any exception.
		Play.Run(13);
		Object.Destroy(GameObject.Find("Officer"));
		Assert.Equal("", Play.Errors(2.5f));
	}

	[Fact]
	public void CommandoFiresEveryHalfSecondOnAlarm()
	{
		Play.Level(6);
		AlarmScript.RaiseAlarm();
		Play.Run(1.1f);
		// 1.1 s gives three hits of 0.8 (100 − 2.4 = 97.6), with Loaded set on the Commando's
		// Animator.
		Assert.Equal(100 - 3 * 0.8f, Play.Health, 3);
		Assert.True(Play.Get<Animator>("Commando").GetBool("Loaded"));
	}

	[Fact]
	public void GunshipFiresLandsAndTurnsItsRotor()
	{
		Play.Level(7);
		Transform gunship = Play.Tagged("Gunship").Single().transform;
		Quaternion rotor = GameObject.Find("Rotor").transform.rotation;
		float height = gunship.position.y;
		Play.Run(2.1f);
		Assert.Equal(96, Play.Health);
		Assert.True(gunship.position.y < height);
		Assert.NotEqual(rotor, GameObject.Find("Rotor").transform.rotation);
	}

	[Fact]
	public void ParatroopersLandAsSoldiersUntilAllAreDropped()
	{
		Play.Level(8);
		// The 0.5 s steps below cut the frame count of the long runs.
		Play.Run(17.5f);
		Assert.Equal(1, Play.Get<Scene2Controller>("GameManager").ParaDrops);
		Assert.NotNull(GameObject.Find("Soldier(Clone)"));
		Assert.Null(GameObject.Find("Parachute").transform.parent);
		Play.Run(18.5f, 0.5f);
		Assert.Null(GameObject.Find("Parachute"));
		Play.ShootAll("Enemy");
		// Drops 2 to 19 make eighteen rounds of 20 s, each followed by shooting every Enemy.
		for (int drop = 2; drop < 20; drop++)
		{
			Play.Run(20, 0.5f);
			Play.ShootAll("Enemy");
		}
		Play.Run(20, 0.5f);
		// Twenty more seconds leave C130.failed false, and ten after that set ParaDropHeli.failed,
		// with the counter still at 1.
		Assert.False(C130.failed);
		Play.Run(10, 0.5f);
		Assert.True(ParaDropHeli.failed);
		Assert.Equal(1, Play.Get<Scene2Controller>("GameManager").ParaDrops);
	}

	[Fact]
	public void PlayerHealthShowsOnTheSliderAndBloodFlashes()
	{
		Play.Level(1);
		Assert.Null(GameObject.Find("Blood"));
		// A hit of 30 shows 70 and creates Blood, which is inactive 0.4 s later.
		Play.Player.GetComponent<Health>().TakeDamage(30);
		Assert.Equal(70, Play.Health);
		GameObject blood = GameObject.Find("Blood");
		Play.Run(0.4f);
		Assert.False(blood.activeSelf);
	}

	[Fact]
	public void TypedTextsComeACharacterAtATime()
	{
		Play.Bare();
		GameObject screen = new GameObject("Screen");
		Text text = screen.AddComponent<Text>();
		screen.AddComponent<autotext>().txt = text;
		Play.Run(0.15f);
		Assert.Equal("Hi", text.text);
		Play.Run(4);
		Assert.Equal("Hi this is My first Typing Test! Take 1.", text.text);
	}

	[Fact]
	public void FollowerCopiesThePosition()
	{
		Play.Bare();
		GameObject leader = new GameObject("Leader");
		new GameObject("Follower").AddComponent<AdjustOwnPosition>().myPosition = leader.transform;
		leader.transform.position = new Vector3(3, 4, 5);
		Play.Run(0.1f);
		Assert.Equal(leader.transform.position, GameObject.Find("Follower").transform.position);
	}
}
