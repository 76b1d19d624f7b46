/*
 * Plays the game's scenes end to end: most tests reset the engine, boot the managers as the
 * example does, load a scene in one frame and drive GameController directly, then read its texts,
 * active objects, PlayerPrefs and printed output. A scene change caused by finishing a level or
 * running out of levels waits for a later frame, so those tests step frames before reading
 * Application.loadedLevelName.
 */
using UnityEngine;
using Xunit;

// The scenes are laid out as the example lays them out.
public class GameTests : Host
{
	GameController game;

	/// <summary>
	/// Engine.Reset leaves PlayerPrefs alone, so the unlocked level is stored before Example.Boot
	/// creates the GameManager that reads it in Awake.
	/// </summary>
	static void Boot(int unlocked = 1)
	{
		Engine.Reset();
		if (unlocked > 1) PlayerPrefs.SetInt("highestUnlockedLevel", unlocked);
		Example.Boot();
	}

	/// <summary>
	/// One frame applies the pending load; the null-conditional leaves game null where the scene
	/// has no Game object, as in LevelCompleted.
	/// </summary>
	void Load(string scene)
	{
		Application.LoadLevel(scene);
		Frames(1);
		game = GameObject.Find("Game")?.GetComponent<GameController>();
	}

	static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void LevelStartBuildsTheLevelFromPrefabs()
	{
		Boot();
		Load("MasterLevel");
		Assert.Null(GameObject.Find("Cameras(Clone)").transform.parent);
		Transform root = game.transform;
		Assert.Equal(1f, GameObject.Find("Background").transform.position.z);
		Assert.Same(root, GameObject.Find("Boundaries").transform.parent);
		Assert.Same(root, GameObject.Find("Particle System").transform.parent);
		Assert.Equal(new Vector3(0, 0, -1), GameObject.Find("Player").transform.position);
		Assert.Equal(new Vector3(1.185f, -1.177f, -1), GameObject.Find("PlayerShadow").transform.position);
		Assert.Same(root, GameObject.Find("Enemy").transform.parent);
		Assert.Equal("0 / 5", TextOf("currentScore"));
		Assert.Equal("Level 1", TextOf("levelNumber"));
		Assert.False(Active("secondChance"));
	}

	[Fact]
	public void LevelCreatorShowsTheTextsWithoutBuildingTheTemplate()
	{
		Boot();
		Load("LevelCreator");
		Assert.Equal("0 / 5", TextOf("currentScore"));
		Assert.Equal("Level 1", TextOf("levelNumber"));
		Assert.False(Active("Player"));
	}

	[Fact]
	public void EscapesAndAMissCompleteTheLevel()
	{
		Boot();
		Load("MasterLevel");
		game.incrementScore();
		game.incrementScore();
		Assert.Equal("2 / 5", TextOf("currentScore"));
		game.resetScore();
		Assert.Equal("0 / 5", TextOf("currentScore"));
		// Seven half-second frames make the 3.5 s that the finished level is expected to record.
		Frames(7, 0.5f);
		for (int i = 0; i < 5; i++) game.incrementScore();
		Assert.Equal("5 / 5", TextOf("currentScore"));
		Assert.Contains("AudioSource: played levelCompletedSound1", output.ToString());
		Assert.Contains("Analytics: levelCompleted level=1, deathTimes=1", output.ToString());
		// The single miss shows up as one death, and finishing level 1 unlocks level 2.
		Assert.Equal(3.5f, GameManager.instance.getTimeNeededLastLevel());
		Assert.Equal(1, GameManager.instance.getDeathCounterLastLevel());
		Assert.Equal(2, PlayerPrefs.GetInt("highestUnlockedLevel", 1));
		Assert.Equal("MasterLevel", Application.loadedLevelName);
		// The completed screen is only pending when the last escape lands, so the scene name
		// changes after further frames.
		Frames(2);
		Assert.Equal("LevelCompleted", Application.loadedLevelName);
	}

	[Fact]
	public void SetScoreLeavesOneEscapeToComplete()
	{
		Boot();
		Load("MasterLevel");
		game.setScore();
		game.incrementScore();
		Assert.Contains("Analytics: levelCompleted", output.ToString());
	}

	[Fact]
	public void LevelCompletedScreenShowsTheRunAndKeepsTheBestTime()
	{
		Boot();
		// Saved while the level is 1, so the best time goes under the key Level1 that the
		// completed screen reads.
		GameManager.instance.saveLastLevelTime(3.5f);
		GameManager.instance.saveDeathCounterLastLevel(1);
		Load("LevelCompleted");
		Assert.Equal("Level 1 completed", TextOf("TextLevelCompleted"));
		Assert.Equal("Level 2", TextOf("Label"));
		// 3.5 s is shown as minutes, seconds and milliseconds: 00, 03 and 500.
		Assert.Equal("00:03:500", TextOf("TextScoreResult"));
		Assert.Equal("00:03:500", TextOf("TextBestResult"));
		Assert.Equal("You missed 1 shot", TextOf("deathTimes"));

		// A slower run shows its own time beside the best.
		GameManager.instance.saveLastLevelTime(5.25f);
		// 5.25 s is slower than the stored 3.5 s, so saveLastLevelTime keeps the old best.
		GameManager.instance.saveDeathCounterLastLevel(2);
		Load("LevelCompleted");
		Assert.Equal("00:05:250", TextOf("TextScoreResult"));
		Assert.Equal("00:03:500", TextOf("TextBestResult"));
		Assert.Equal("You missed 2 shots", TextOf("deathTimes"));
	}

	[Fact]
	public void NoMoreLevelsLoadsEndlessMode()
	{
		// Level 2 is unlocked, so the level to play is 2, which here has nothing left to build.
		Boot(2);
		Load("MasterLevel");
		Assert.Contains("Debug.Log: no more levels", output.ToString());
		Assert.False(Active("Enemy"));
		Frames(1);
		Assert.Equal("EndlessMode", Application.loadedLevelName);
	}

	[Fact]
	public void HighestUnlockedLevelIsOnlyRaised()
	{
		// No Engine.Reset here, so the second Example.Boot adds a fresh GameManager whose Awake
		// reads the stored level again.
		PlayerPrefs.SetInt("highestUnlockedLevel", 3);
		Example.Boot();
		GameManager.instance.saveHighestUnlockedLevel(2);
		Example.Boot();
		Assert.Equal(3, GameManager.instance.getLevel());
	}

	[Fact]
	public void ReviewIsAskedEveryFiveLevelsFromSix()
	{
		// Each pass resets and boots afresh, so only the level booted into decides whether a
		// review is asked.
		foreach (int level in new[] { 1, 5, 6, 7, 11 }) {
			output.GetStringBuilder().Clear();
			Boot(level);
			Load("MasterLevel");
			Assert.Equal(level == 6 || level == 11, output.ToString().Contains("RateMyApp: asked"));
		}
	}

	[Fact]
	public void SecondChancePopupShowsAndHides()
	{
		Boot();
		Load("MasterLevel");
		game.ShowSecondChancePopup();
		Assert.True(Active("secondChance"));
		game.HideSecondChancePopup();
		Assert.False(Active("secondChance"));
	}

	[Fact]
	public void EndlessModeStartsWithLaneOneAndTheFirstLevel()
	{
		Boot();
		Load("EndlessMode");
		Assert.False(Active("GameOverOverlay"));
		Assert.Equal("0", TextOf("endlessScore"));
		Assert.True(Active("Lane1"));
		for (int i = 2; i <= 6; i++) Assert.False(Active("Lane" + i));
		Assert.True(Active("EndlessLevel5"));
		Assert.False(Active("EndlessLevel21"));
		Assert.False(Active("EndlessMasterLevel"));
	}

	static float Speed(string obstacle)
	{
		return GameObject.Find(obstacle).GetComponent<Rotate>().rotateSpeed;
	}

	[Fact]
	public void EndlessProgressionTurnsOnLevelsLanesAndSpeeds()
	{
		Boot();
		Load("EndlessMode");
		game.randomizeObstacleRotationSpeeds();
		Assert.NotEqual(-50f, Speed("10-1-1"));
		string[] levels = { "EndlessLevel5", "EndlessLevel21", "EndlessLevel6" };
		for (int score = 1; score <= 60; score++) {
			game.incrementEndlessScore();
			game.activateLane();
			if (score % 5 == 0 && score <= 10) {
				game.ActivateNextEndlessLevel();
				// At score 5 the first level gives way to the second, and at 10 the second to the
				// third: index score / 5 - 1 goes off and score / 5 comes on.
				Assert.False(Active(levels[score / 5 - 1]));
				Assert.True(Active(levels[score / 5]));
			}
			// From score 56 one more lane is expected on at each score: 56 gives Lane2 and 60
			// gives Lane6.
			if (score >= 56) Assert.True(Active("Lane" + (score - 54)));
		}
		Assert.Equal("60", TextOf("endlessScore"));
		// Lane 2 was off at the first randomizing, so its speed stayed.
		Assert.Equal(-50f, Speed("10-2-1"));
		// All six lanes are on now, so every obstacle should take a new speed, on either side of
		// zero.
		game.randomizeObstacleRotationSpeeds();
		for (int lane = 1; lane <= 6; lane++) {
			foreach (Transform obstacle in GameObject.Find("Lane" + lane).transform) {
				float speed = Speed(obstacle.name);
				Assert.True(speed >= -125 && speed <= -51 || speed >= 50 && speed <= 124, obstacle.name + " " + speed);
			}
		}
	}

	[Fact]
	public void EndlessGameOverShowsScoreAndTheBestOfAllRuns()
	{
		Boot();
		Load("EndlessMode");
		for (int i = 0; i < 3; i++) game.incrementEndlessScore();
		game.resetEndlessScore();
		Assert.Equal("3", TextOf("TextScoreNumber"));
		Assert.Equal("3", TextOf("TextBestNumber"));

		// Reloading starts a new run, while the best score stays in PlayerPrefs, so a run of 1
		// still shows a best of 3.
		Load("EndlessMode");
		game.incrementEndlessScore();
		game.resetEndlessScore();
		Assert.Equal("1", TextOf("TextScoreNumber"));
		Assert.Equal("3", TextOf("TextBestNumber"));
	}
}
