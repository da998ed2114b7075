/*
 * Drives the game through Host.Do as typed lines would, then checks the text Host.Show returns
 * along with the scene's objects, PlayerPrefs and engine statics. The constructor points
 * PlayerPrefs at a temporary file, deletes it, sets a 1920×1080 screen and boots a fresh Loader,
 * so each test starts with nothing stored. Engine, Input, Time and PlayerPrefs are static and
 * shared, so the assembly attribute below turns off parallel runs. Several tests move the player
 * away, destroy the spawner, or set its timer or the score directly, to reach a case within a few
 * frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new start of the host, with typed lines touching where the labels are.
public class GameTests
{
	/// <summary>
	/// Each touch is a label's viewport position times the screen size: Play at 0.5, 0.8 gives 960,
	/// 864, and Volume at 0.5, 0.5 gives 960, 540.
	/// </summary>
	const string Play = "touch 960 864", Credits = "touch 960 756", Howto = "touch 960 648", Volume = "touch 960 540";
	/// <summary>
	/// Empty at 100, 100 lies outside every label's box, so it only spends frames.
	/// </summary>
	const string Quit = "touch 960 432", Return = "touch 960 216", Empty = "touch 100 100";
	/// <summary>
	/// Pause at 0.9, 0.9 gives 1728, 972, and Retry at 0.4, 0.4 gives 768, 432.
	/// </summary>
	const string Pause = "touch 1728 972", Unpause = "touch 1728 864", Retry = "touch 768 432", ToMenu = "touch 1152 432";

	public GameTests()
	{
		// A file of its own, deleted first, keeps the values of a real run out of the test, and
		// GetString then gives "" for every key.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "space-shooter-test-prefs.txt");
		File.Delete(PlayerPrefs.path);
		Screen.width = 1920;
		Screen.height = 1080;
		Host.Boot();
	}

	/// <summary>
	/// Only the output of the last line is returned; the earlier lines still run their frames.
	/// </summary>
	static string Do(params string[] lines)
	{
		string shown = "";
		foreach (string line in lines) shown = Host.Do(line);
		return shown;
	}

	static EnemySpawner Spawner() { return GameObject.Find("EnemySpawner").GetComponent<EnemySpawner>(); }

	/// <summary>
	/// Moving to y -100 puts the ship far below every spawn, so nothing meets it.
	/// </summary>
	static void MovePlayerAway() { GameObject.Find("Player").transform.position = new Vector3(-7, -100); }

	[Fact]
	public void LoaderLoadsTheMenuWithVolumeOn()
	{
		// The first frame builds Loader, and Menu must be loaded within the frames that follow.
		string shown = Do("wait 5");
		Assert.StartsWith("scene Menu", shown);
		Assert.Contains("label \"Volume On\"", shown);
	}

	[Fact]
	public void MusicManagerMutesAStoredFalseAndOutlivesLoads()
	{
		PlayerPrefs.SetString("Volume", "False");
		Do("wait 1");
		Assert.Equal(0, AudioListener.volume);
		// Credits and then Return load two more scenes, and the MusicManager must still be there
		// afterwards.
		Do("wait 1", Credits, Return);
		Assert.NotNull(GameObject.Find("MusicManager"));
	}

	[Fact]
	public void VolumeLabelTogglesTheStoredSetting()
	{
		Do("wait 2");
		Assert.Equal("True", PlayerPrefs.GetString("Volume"));
		string off = Do(Volume);
		Assert.Contains("label \"Volume Off\"", off);
		Assert.DoesNotContain("sounds", off);
		Assert.Equal(0, AudioListener.volume);
		// A touch brings one more GUI call in a frame; the label must still show the setting.
		GameObject.Find("volume").GetComponent<GUIText>().BroadcastMessage("OnGUI", SendMessageOptions.DontRequireReceiver);
		Assert.Contains("label \"Volume Off\"", Do("wait 1"));
		// A new boot keeps the prefs file, so the stored "False" must show again.
		Host.Boot();
		Assert.Contains("label \"Volume Off\"", Do("wait 2"));
		string on = Do(Volume);
		Assert.Contains("label \"Volume On\"", on);
		Assert.Contains("sounds button", on);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("True", PlayerPrefs.GetString("Volume"));
	}

	[Theory]
	[InlineData(Play, "scene Game", true)]
	[InlineData(Credits, "scene credits", false)]
	[InlineData(Howto, "scene Howto", false)]
	[InlineData(Empty, "scene Menu", false)]
	public void MenuLabelsLoadTheirScenes(string tap, string scene, bool buttonSound)
	{
		// Two frames let the menu load and its scripts start before the touch arrives.
		string shown = Do("wait 2", tap);
		Assert.StartsWith(scene, shown);
		Assert.Equal(buttonSound, shown.Contains("sounds button"));
	}

	[Theory]
	[InlineData(Quit)]
	[InlineData("escape")]
	[InlineData(Credits, "escape")]
	[InlineData(Howto, "escape")]
	[InlineData(Play, "escape")]
	public void QuitAndEscapeEndTheGame(params string[] lines)
	{
		Do("wait 2");
		Assert.EndsWith("quit\n", Do(lines));
	}

	[Theory]
	[InlineData(Credits)]
	[InlineData(Howto)]
	public void ReturnLabelGoesBackToTheMenu(string screen)
	{
		Assert.DoesNotContain("scene Menu", Do("wait 2", screen, Empty));
		Assert.StartsWith("scene Menu", Do(Return));
	}

	[Theory]
	[InlineData(1920, 1080, 5.4)]
	[InlineData(1440, 1080, 7.2)]
	public void CameraFitsTheScreen(int width, int height, double size)
	{
		Screen.width = width;
		Screen.height = height;
		// The touch x is half the width, so Play is hit at either width.
		Do("wait 2", "touch " + width / 2 + " 864");
		// Both rows keep size × width at 10368: 5.4 × 1920 = 7.2 × 1440.
		Assert.Equal(size, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void HeldTouchSteersAndFiresBulletsThatLeave()
	{
		Do("wait 2", Play);
		// A size of 5.4 gives 0.01 world units a pixel, so y 972 maps to (972 − 540) × 0.01 =
		// 4.32, which is above the 4.2 checked.
		string shown = Do("touch 300 972 30");
		Assert.True(GameObject.Find("Player").transform.position.y > 4.2f);
		Assert.Equal(2, Engine.objects.Count(o => o.name == "Bullet(Clone)"));
		Assert.Contains("sounds shot, shot", shown);
		Do("wait 90");
		Assert.Null(GameObject.Find("Bullet(Clone)"));
	}

	[Fact]
	public void MonstersFlyLeftAndLeaveWhileShipsFire()
	{
		Do("wait 2", Play);
		MovePlayerAway();
		GameObject[] monsters = Spawner().Monsters;
		Object.Destroy(GameObject.Find("EnemySpawner"));
		// Monsters are placed at x 10 and y -4, -2, 0, 2, 4, one row apart.
		for (int i = 0; i < monsters.Length; i++) Object.Instantiate(monsters[i], new Vector3(10, 2 * i - 4), Quaternion.identity);
		string shown = Do("wait 90");
		Assert.Contains("body EnemyBullet(Clone)", shown);
		Assert.Contains("enemy shot", shown);
		Assert.Contains("ally shot", shown);
		Assert.DoesNotContain("(Clone)", Do("wait 240"));
	}

	// Shot by the player's bullets: the hit sound while it lives, then its explosion and its score.
	[Theory]
	[InlineData(0, "10", "AsteroidExplosion", true)]
	[InlineData(1, "50", "ShipExplosion", false)]
	[InlineData(2, "1000", "ShipExplosion", true)]
	[InlineData(3, "-500", "ShipExplosion", false)]
	[InlineData(4, "15000", "AsteroidExplosion", true)]
	public void ShotMonsterExplodesAndScores(int monster, string score, string explosion, bool hit)
	{
		Do("wait 2", Play);
		// The touch at screen centre maps to world 0, 0, which keeps the ship level with the
		// monster at 8, 0 while it fires.
		Object.Instantiate(Spawner().Monsters[monster], new Vector3(8, 0), Quaternion.identity);
		Object.Destroy(GameObject.Find("EnemySpawner"));
		string shown = Do("touch 960 540 90");
		Assert.Contains("label \"" + score + "\"", shown);
		Assert.Contains("explosion", shown);
		Assert.Equal(hit, shown.Contains("hit"));
		Assert.NotNull(GameObject.Find(explosion + "(Clone)"));
		Do("wait 300");
		Assert.Null(GameObject.Find(explosion + "(Clone)"));
	}

	[Fact]
	public void FivePhasesThenEndShowsTheNewBest()
	{
		Do("wait 2", Play);
		MovePlayerAway();
		Color[] backgrounds = { Color.black, Color.blue, Color.green, Color.red, Color.grey };
		for (int phase = 1; phase <= 5; phase++)
		{
			// The first phase is checked after 300 frames (5 s at 60 a second), each later phase
			// after 600 (10 s).
			string shown = Do(phase == 1 ? "wait 300" : "wait 600");
			Assert.Contains("label \"phase " + phase + "\"", shown);
			Assert.Contains("label \"4.9", shown);
			Assert.Equal(backgrounds[phase - 1], Camera.main.backgroundColor);
		}
		GameObject.Find("gui_score").GetComponent<Score>().score = 1234;
		string end = Do("wait 600");
		Assert.StartsWith("scene End", end);
		Assert.Contains("label \"BEST: 1234\"", end);
	}

	// Held in one phase long enough to meet every kind it may spawn, and no other.
	[Theory]
	[InlineData(5, 1)]
	[InlineData(15, 2)]
	[InlineData(25, 3)]
	[InlineData(35, 4)]
	[InlineData(45, 5)]
	public void EachPhaseSpawnsItsFirstMonsters(float timer, int kinds)
	{
		Do("wait 2", Play);
		MovePlayerAway();
		EnemySpawner spawner = Spawner();
		List<string> clones = spawner.Monsters.Select(m => m.name + "(Clone)").ToList();
		var spawned = new HashSet<string>();
		for (int frame = 0; frame < 3000; frame++)
		{
			// Resetting the timer every frame holds the spawner in one phase for all 3000 frames
			// (50 s).
			spawner.timer = timer;
			Do("wait 1");
			spawned.UnionWith(Engine.objects.Select(o => o.name).Where(clones.Contains));
		}
		// Phase k must spawn exactly the first k entries of Monsters.
		Assert.Equal(clones.Take(kinds).OrderBy(n => n), spawned.OrderBy(n => n));
	}

	[Fact]
	public void PauseStopsTimeUntilUnpaused()
	{
		Do("wait 2", Play);
		MovePlayerAway();
		string paused = Do("wait 200", Pause, "wait 1");
		Assert.Contains("label \"Resume\"", paused);
		Assert.DoesNotContain("label \"Pause\"", paused);
		Assert.Contains("body Asteroid(Clone)", paused);
		// Identical output after 200 more frames means neither time nor any body moved while
		// paused.
		Assert.Equal(paused, Do("wait 200"));
		string running = Do(Unpause);
		Assert.Contains("label \"Pause\"", running);
		Assert.NotEqual(running, Do("wait 1"));
	}

	[Theory]
	[InlineData(0, 500)]
	[InlineData(1000, 1000)]
	public void EnemyMeetingTheShipEndsTheRun(int best, int stored)
	{
		PlayerPrefs.SetInt("Highscore", best);
		Do("wait 2", Play);
		// Touching the menu label while the ship lives must leave the run in the Game scene.
		Assert.StartsWith("scene Game", Do(ToMenu));
		GameObject.Find("gui_score").GetComponent<Score>().score = 500;
		// The asteroid is placed on the ship, so the two overlap in the next frame.
		Object.Instantiate(Spawner().Monsters[0], GameObject.Find("Player").transform.position, Quaternion.identity);
		string dead = Do("wait 1");
		Assert.Contains("label \"Game Over\"", dead);
		Assert.Contains("label \"Retry\"", dead);
		Assert.Contains("sounds explosion", dead);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("PlayerExplosion(Clone)"));
		// The stored best is the larger of the old best and 500: 0 gives 500, and 1000 stays 1000.
		Assert.Equal(stored, PlayerPrefs.GetInt("Highscore"));
		string again = Do(Retry);
		Assert.StartsWith("scene Game", again);
		Assert.DoesNotContain("Game Over", again);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EndShowsTheStoredBestAndNavigates()
	{
		PlayerPrefs.SetInt("Highscore", 777);
		Do("wait 2", Play);
		// At 49.9 the timer passes 50 within the ten frames that follow, which brings the End
		// scene.
		Spawner().timer = 49.9f;
		Assert.Contains("label \"BEST: 777\"", Do("wait 10"));
		Assert.StartsWith("scene Game", Do(Retry));
		Host.Boot();
		Do("wait 2", Play);
		Spawner().timer = 49.9f;
		Assert.Contains("label \"BEST: 777\"", Do("wait 10"));
		Assert.StartsWith("scene Menu", Do(ToMenu));
	}
}
