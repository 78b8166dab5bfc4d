/*
 * Checks the rules beneath the jobs by setting game state directly: statics, destroyed tagged
 * objects, and calls to level_clear, Fire or TakeDamage, then reading back menus, prefs and
 * health. Outcome plays a fresh level, applies an action, runs 3.2 s and names the end menu shown.
 * Alerted fakes a fresh load's alarm state for a level and lists the flags one RaiseAlarm sets.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests
{
	// The menu that the level shows once the action's outcome has played out.
	static string Outcome(int level, Action act)
	{
		Play.Level(level);
		act();
		Play.Run(3.2f);
		// Success is read before fail, so a level showing both menus reads as success.
		return Play.Menus.SuccessEndMenu.activeSelf ? "success" : Play.Menus.FailEndMenu.activeSelf ? "fail" : "none";
	}

	static void DestroyAll(string tag)
	{
		// Tagged returns an array taken before the loop, so the destroys don't disturb it.
		foreach (GameObject g in Play.Tagged(tag)) Object.Destroy(g);
	}

	[Fact]
	public void GameControllerEndsLevelsOneToThreeByTheirRules()
	{
		Assert.Equal("fail", Outcome(3, () => Object.Destroy(Play.Player)));
		Assert.Equal("fail", Outcome(2, () => ConvoyScript.currentpoint = 5));
		// Replayed after that loss, the level still ends by its rules.
		Assert.Equal("success", Outcome(2, () => { Play.Run(3.2f); DestroyAll("Enemy"); }));
		Assert.Equal("none", Outcome(1, () => { }));
	}

	[Fact]
	public void Scene2ControllerEndsLevelsFourToTenByTheirRules()
	{
		Assert.Equal("fail", Outcome(4, () => Object.Destroy(Play.Player)));
		Assert.Equal("success", Outcome(4, () => DestroyAll("Enemy")));
		Assert.Equal("fail", Outcome(5, AlarmScript.RaiseAlarm));
		Assert.Equal("fail", Outcome(5, () => Scene2Controller.PackageEscaped = true));
		Assert.Equal("success", Outcome(6, () => Object.Destroy(GameObject.Find("Officer"))));
		// On level 6 the escape flag outweighs the Officer's removal, and an arrived package plus
		// the alarm gives no outcome within 3.2 s.
		Assert.Equal("fail", Outcome(6, () => { Object.Destroy(GameObject.Find("Officer")); Scene2Controller.PackageEscaped = true; }));
		Assert.Equal("none", Outcome(6, () => { Scene2Controller.PackageArrived = true; AlarmScript.RaiseAlarm(); }));
		Assert.Equal("success", Outcome(7, () => DestroyAll("Gunship")));
		Assert.Equal("fail", Outcome(8, () => Play.Get<Scene2Controller>("GameManager").ParaDrops = 3));
		// Three drops lose level 8, and two don't yet.
		Assert.Equal("none", Outcome(8, () => Play.Get<Scene2Controller>("GameManager").ParaDrops = 2));
		Assert.Equal("success", Outcome(9, () => C130.failed = true));
		// Replayed after that win, it still ends by its rules.
		Assert.Equal("success", Outcome(9, () => { Play.Run(3.2f); C130.failed = true; }));
		Assert.Equal("success", Outcome(10, () => DestroyAll("Enemy")));
	}

	// Which groups one RaiseAlarm alerts on the level, from a fresh load's state.
	static string Alerted(int level, bool inRange = true)
	{
		// Fakes a fresh load: the level pref, firstFire true, the given range flag and all seven
		// group flags cleared, then one RaiseAlarm; flags left true are joined in the listed
		// order, so level 1 gives Enemy,EnemyWithGun.
		PlayerPrefs.SetInt("Current_level", level);
		AlarmScript.firstFire = true;
		AlarmScript.IsInRange = inRange;
		Enemy.alarm = EnemyWithGun.alarm = ConvoyScript.alarm = ConvoySoldier.alarm = EscapeScript.alarm = TowerSoldier.alarm = Commando.alarm = false;
		AlarmScript.RaiseAlarm();
		return string.Join(",", new[] { (Enemy.alarm, "Enemy"), (EnemyWithGun.alarm, "EnemyWithGun"), (ConvoyScript.alarm, "ConvoyScript"),
			(ConvoySoldier.alarm, "ConvoySoldier"), (EscapeScript.alarm, "EscapeScript"), (TowerSoldier.alarm, "TowerSoldier"), (Commando.alarm, "Commando") }
			.Where(a => a.Item1).Select(a => a.Item2));
	}

	[Fact]
	public void AlarmAlertsEachLevelsGroupsOncePerLoad()
	{
		Play.Bare();
		Assert.Equal("Enemy,EnemyWithGun", Alerted(1));
		Assert.Equal("ConvoyScript,ConvoySoldier", Alerted(2));
		Assert.Equal("Enemy,EscapeScript", Alerted(3));
		Assert.Equal("TowerSoldier", Alerted(4));
		Assert.Equal("Enemy,EscapeScript,TowerSoldier", Alerted(5));
		Assert.Equal("Commando", Alerted(6));
		Assert.Equal("", Alerted(7));
		// Out of range, level 2 alerts nothing and firstFire stays true, so a refused call doesn't
		// spend it.
		Assert.Equal("", Alerted(2, inRange: false));
		Assert.True(AlarmScript.firstFire);

		Commando.alarm = false;
		AlarmScript.RaiseAlarm();
		Assert.False(Commando.alarm);
		Alerted(1);
		// Alerted(1) leaves flags set; loading level 1 must clear them and restore firstFire, and
		// loading level 2 must clear IsInRange and the convoy flags.
		Play.Level(1);
		Assert.True(AlarmScript.firstFire);
		Assert.False(EnemyWithGun.alarm || Enemy.alarm);
		Alerted(2);
		Play.Level(2);
		Assert.False(AlarmScript.IsInRange || ConvoyScript.alarm || ConvoySoldier.alarm);
	}

	[Fact]
	public void ClearingALevelNeverLowersTheUnlock()
	{
		Play.Level(2, unlocked: 6);
		// The unlock only rises: clearing level 2 with 6 keeps 6, level 4 with 9 keeps 9, and
		// level 4 with 4 gives 5.
		Play.Get<GameController>("GameManager").level_clear();
		Assert.Equal(6, PlayerPrefs.GetInt("Unlocked_levels"));
		Play.Level(4, unlocked: 9);
		Play.Get<Scene2Controller>("GameManager").level_clear();
		Assert.Equal(9, PlayerPrefs.GetInt("Unlocked_levels"));
		Play.Level(4, unlocked: 4);
		Play.Get<Scene2Controller>("GameManager").level_clear();
		Assert.Equal(5, PlayerPrefs.GetInt("Unlocked_levels"));
	}

	[Fact]
	public void RifleAndSniperDamageDependsOnTheLevel()
	{
		Play.Level(4);
		GameObject shooter = Scenes.Make("Shooter", null, 0, 1, 20);
		EnemyFire rifle = shooter.AddComponent<EnemyFire>();
		SniperShoot sniper = shooter.AddComponent<SniperShoot>();
		Play.Run(0.1f);
		foreach ((int level, float rifleDamage, float sniperDamage) in new[] { (1, 0.8f, 10f), (2, 0.4f, 10f), (5, 0.4f, 1f) })
		{
			// The shooter stays in level 4's scene, yet damage follows the Current_level pref at
			// each Fire: level 1 costs 0.8 + 10, level 2 0.4 + 10 and level 5 0.4 + 1.
			PlayerPrefs.SetInt("Current_level", level);
			float health = Play.Health;
			rifle.Fire();
			Assert.Equal(health - rifleDamage, Play.Health, 3);
			sniper.Fire();
			Assert.Equal(health - rifleDamage - sniperDamage, Play.Health, 3);
		}
	}

	[Fact]
	public void PlayerDiesAtNoHealth()
	{
		Play.Level(1);
		Health health = Play.Player.GetComponent<Health>();
		// 99.5 leaves 0.5 and the player alive; both later hits count, so the slider reads 100 −
		// 101 = −1 and the player's object is gone.
		health.TakeDamage(99.5f);
		Play.Run(0.1f);
		Assert.True(health);
		health.TakeDamage(0.5f);
		health.TakeDamage(1);
		Play.Run(0.1f);
		Assert.False(health);
		Assert.Equal(-1, Play.Health);
	}

	[Fact]
	public void LevelSelectRefusesALockedLevel()
	{
		Play.Level(1, unlocked: 0);
		// With nothing unlocked, choosing level 2 changes neither Current_level (1 from
		// Play.Level) nor the briefing flag, and the select screen stays.
		PlayerPrefs.SetInt("Briefing", 0);
		SceneManager.LoadScene(0);
		Play.Run(0.1f);
		Play.Get<LevelSelect>("LevelSelect").SelectLevel(2);
		Play.Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Current_level"));
		Assert.Equal(0, PlayerPrefs.GetInt("Briefing"));
		Assert.NotNull(GameObject.Find("LevelSelect"));
	}
}
