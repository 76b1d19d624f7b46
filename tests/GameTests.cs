using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Host
{
	GameController game;
	List<GameObject> obstacles = new List<GameObject>();

	void Managers()
	{
		Make("GameManager").AddComponent<GameManager>();
		GameObject sound = Make("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>();
	}

	void Level()
	{
		game = Make("Game").AddComponent<GameController>();
		game.levelCompletedSound1 = new AudioClip { name = "levelCompletedSound1" };
		Make("currentScore").AddComponent<Text>();
		Make("levelNumber").AddComponent<Text>();
		Make("secondChance");
	}

	void LevelCompleted()
	{
		foreach (string name in new[] { "TextLevelCompleted", "TextScoreResult", "TextBestResult", "deathTimes" }) {
			Make(name).AddComponent<Text>();
		}
		Make("Label", Make("ButtonPlay").AddComponent<Button>().gameObject).AddComponent<Text>();
		Make("LevelCompletedController").AddComponent<LevelCompletedController>();
	}

	void Endless()
	{
		game = Make("Game").AddComponent<GameController>();
		GameObject overlay = Make("GameOverOverlay");
		Make("TextScoreNumber", overlay).AddComponent<Text>();
		Make("TextBestNumber", overlay).AddComponent<Text>();
		Make("endlessScore").AddComponent<Text>();
		foreach (string name in new[] { "EndlessLevel5", "EndlessLevel21", "EndlessLevel6", "EndlessLevel17", "EndlessLevel31", "EndlessOpenCircleRotationPoint",
				"EndlessLevel11", "EndlessLevel22", "EndlessLevel9", "EndlessLevel23", "EndlessLevel27", "EndlessMasterLevel" }) {
			Make(name);
		}
		string[][] lanes = { new[] { "10-1-1", "10-1-2" }, new[] { "10-2-1" }, new[] { "10-3", "30-3" }, new[] { "20-4" }, new[] { "20-5-1", "20-5-2" }, new[] { "20-6", "10-6" } };
		obstacles.Clear();
		for (int i = 0; i < lanes.Length; i++) {
			GameObject lane = Make("Lane" + (i + 1));
			foreach (string name in lanes[i]) {
				GameObject obstacle = Make(name, lane);
				obstacle.AddComponent<Rotate>();
				obstacles.Add(obstacle);
			}
		}
	}

	void StartLevel(int unlocked)
	{
		Engine.Reset();
		if (unlocked > 1) PlayerPrefs.SetInt("highestUnlockedLevel", unlocked);
		Managers();
		Load("MasterLevel", Level);
	}

	static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void LevelStartBuildsTheLevelFromPrefabs()
	{
		StartLevel(1);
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
		Managers();
		Load("LevelCreator", Level);
		Assert.Equal("0 / 5", TextOf("currentScore"));
		Assert.Equal("Level 1", TextOf("levelNumber"));
		Assert.False(Active("Player"));
	}

	[Fact]
	public void EscapesAndAMissCompleteTheLevel()
	{
		StartLevel(1);
		Engine.Scenes["LevelCompleted"] = LevelCompleted;
		game.incrementScore();
		game.incrementScore();
		Assert.Equal("2 / 5", TextOf("currentScore"));
		game.resetScore();
		Assert.Equal("0 / 5", TextOf("currentScore"));
		Frames(7, 0.5f);
		for (int i = 0; i < 5; i++) game.incrementScore();
		Assert.Equal("5 / 5", TextOf("currentScore"));
		Assert.Contains("AudioSource: played levelCompletedSound1", output.ToString());
		Assert.Contains("Analytics: levelCompleted level=1, deathTimes=1", output.ToString());
		Assert.Equal(3.5f, GameManager.instance.getTimeNeededLastLevel());
		Assert.Equal(1, GameManager.instance.getDeathCounterLastLevel());
		Assert.Equal(2, PlayerPrefs.GetInt("highestUnlockedLevel", 1));
		Assert.Equal("MasterLevel", Application.loadedLevelName);
		Frames(2);
		Assert.Equal("LevelCompleted", Application.loadedLevelName);
	}

	[Fact]
	public void SetScoreLeavesOneEscapeToComplete()
	{
		StartLevel(1);
		game.setScore();
		game.incrementScore();
		Assert.Contains("Analytics: levelCompleted", output.ToString());
	}

	[Fact]
	public void LevelCompletedScreenShowsTheRunAndKeepsTheBestTime()
	{
		Managers();
		GameManager.instance.saveLastLevelTime(3.5f);
		GameManager.instance.saveDeathCounterLastLevel(1);
		Load("LevelCompleted", LevelCompleted);
		Assert.Equal("Level 1 completed", TextOf("TextLevelCompleted"));
		Assert.Equal("Level 2", TextOf("Label"));
		Assert.Equal("00:03:500", TextOf("TextScoreResult"));
		Assert.Equal("00:03:500", TextOf("TextBestResult"));
		Assert.Equal("You missed 1 shot", TextOf("deathTimes"));

		// A slower run shows its own time beside the best.
		GameManager.instance.saveLastLevelTime(5.25f);
		GameManager.instance.saveDeathCounterLastLevel(2);
		Load("LevelCompleted", LevelCompleted);
		Assert.Equal("00:05:250", TextOf("TextScoreResult"));
		Assert.Equal("00:03:500", TextOf("TextBestResult"));
		Assert.Equal("You missed 2 shots", TextOf("deathTimes"));
	}

	[Fact]
	public void NoMoreLevelsLoadsEndlessMode()
	{
		Engine.Scenes["EndlessMode"] = Endless;
		StartLevel(2);
		Assert.Contains("Debug.Log: no more levels", output.ToString());
		Assert.False(Active("Enemy"));
		Frames(1);
		Assert.Equal("EndlessMode", Application.loadedLevelName);
	}

	[Fact]
	public void HighestUnlockedLevelIsOnlyRaised()
	{
		PlayerPrefs.SetInt("highestUnlockedLevel", 3);
		Managers();
		GameManager.instance.saveHighestUnlockedLevel(2);
		Managers();
		Assert.Equal(3, GameManager.instance.getLevel());
	}

	[Fact]
	public void ReviewIsAskedEveryFiveLevelsFromSix()
	{
		foreach (int level in new[] { 1, 5, 6, 7, 11 }) {
			output.GetStringBuilder().Clear();
			StartLevel(level);
			Assert.Equal(level == 6 || level == 11, output.ToString().Contains("RateMyApp: asked"));
		}
	}

	[Fact]
	public void SecondChancePopupShowsAndHides()
	{
		StartLevel(1);
		game.ShowSecondChancePopup();
		Assert.True(Active("secondChance"));
		game.HideSecondChancePopup();
		Assert.False(Active("secondChance"));
	}

	[Fact]
	public void EndlessModeStartsWithLaneOneAndTheFirstLevel()
	{
		Managers();
		Load("EndlessMode", Endless);
		Assert.False(Active("GameOverOverlay"));
		Assert.Equal("0", TextOf("endlessScore"));
		Assert.True(Active("Lane1"));
		for (int i = 2; i <= 6; i++) Assert.False(Active("Lane" + i));
		Assert.True(Active("EndlessLevel5"));
		Assert.False(Active("EndlessLevel21"));
		Assert.False(Active("EndlessMasterLevel"));
	}

	[Fact]
	public void EndlessProgressionTurnsOnLevelsLanesAndSpeeds()
	{
		Managers();
		Load("EndlessMode", Endless);
		game.randomizeObstacleRotationSpeeds();
		Assert.NotEqual(-50f, obstacles[0].GetComponent<Rotate>().rotateSpeed);
		Assert.Equal(-50f, obstacles[2].GetComponent<Rotate>().rotateSpeed);
		string[] levels = { "EndlessLevel5", "EndlessLevel21", "EndlessLevel6" };
		for (int score = 1; score <= 60; score++) {
			game.incrementEndlessScore();
			game.activateLane();
			if (score % 5 == 0 && score <= 10) {
				game.ActivateNextEndlessLevel();
				Assert.False(Active(levels[score / 5 - 1]));
				Assert.True(Active(levels[score / 5]));
			}
			if (score >= 56) Assert.True(Active("Lane" + (score - 54)));
		}
		Assert.Equal("60", TextOf("endlessScore"));
		game.randomizeObstacleRotationSpeeds();
		foreach (GameObject obstacle in obstacles) {
			float speed = obstacle.GetComponent<Rotate>().rotateSpeed;
			Assert.True(speed >= -125 && speed <= -51 || speed >= 50 && speed <= 124, obstacle.name + " " + speed);
		}
	}

	[Fact]
	public void EndlessGameOverShowsScoreAndTheBestOfAllRuns()
	{
		Managers();
		Load("EndlessMode", Endless);
		for (int i = 0; i < 3; i++) game.incrementEndlessScore();
		game.resetEndlessScore();
		Assert.Equal("3", TextOf("TextScoreNumber"));
		Assert.Equal("3", TextOf("TextBestNumber"));

		Load("EndlessMode", Endless);
		game.incrementEndlessScore();
		game.resetEndlessScore();
		Assert.Equal("1", TextOf("TextScoreNumber"));
		Assert.Equal("3", TextOf("TextBestNumber"));
	}
}
