// Plays the host's part: lays out the objects the game's scenes would hold, and plays the game through.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Order in which GameController is expected to find the endless levels; in GameTests only the
	/// first is active when the scene starts and each ActivateNextEndlessLevel moves on one step.
	/// </summary>
	static readonly string[] endlessLevels = { "EndlessLevel5", "EndlessLevel21", "EndlessLevel6", "EndlessLevel17", "EndlessLevel31",
		"EndlessOpenCircleRotationPoint", "EndlessLevel11", "EndlessLevel22", "EndlessLevel9", "EndlessLevel23", "EndlessLevel27", "EndlessMasterLevel" };
	/// <summary>
	/// Obstacle names per lane: row i becomes the children of Lane(i + 1), six lanes in all.
	/// </summary>
	static readonly string[][] laneObstacles = { new[] { "10-1-1", "10-1-2" }, new[] { "10-2-1" }, new[] { "10-3", "30-3" },
		new[] { "20-4" }, new[] { "20-5-1", "20-5-2" }, new[] { "20-6", "10-6" } };

	public static GameObject Make(string name, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	// Before the first scene: the screen and the two managers, which keep themselves across loads.
	public static void Boot()
	{
		// 1080 by 1920 gives the 9:16 ratio that BehaviourTests' boundary check works from.
		Screen.SetResolution(1080, 1920, false);
		Make("GameManager").AddComponent<GameManager>();
		GameObject sound = Make("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>();
		// Each key is the name Application.LoadLevel takes, and its action lays the scene out on
		// the next frame.
		Engine.Scenes["MasterLevel"] = MasterLevel;
		// LevelCreator gets the same objects as MasterLevel; GameTests expects it to show the
		// texts but build no Player.
		Engine.Scenes["LevelCreator"] = MasterLevel;
		Engine.Scenes["LevelCompleted"] = LevelCompleted;
		Engine.Scenes["EndlessMode"] = EndlessMode;
	}

	static void MasterLevel()
	{
		// The clip is given a name so that the stub AudioSource prints it when the completed-level
		// sound plays.
		Make("Game").AddComponent<GameController>().levelCompletedSound1 = new AudioClip { name = "levelCompletedSound1" };
		Make("currentScore").AddComponent<Text>();
		Make("levelNumber").AddComponent<Text>();
		// Bare marker object; GameTests expects it to be hidden once the scene starts and toggled
		// by the second-chance popup calls.
		Make("secondChance");
		Make("BottomTap").AddComponent<BottomTap>();
		Make("CenterTap").AddComponent<CenterTap>();
	}

	static void LevelCompleted()
	{
		foreach (string name in new[] { "TextLevelCompleted", "TextScoreResult", "TextBestResult", "deathTimes" }) {
			Make(name).AddComponent<Text>();
		}
		// Label sits under ButtonPlay, and GameObject.Find still reaches it by name because it
		// searches every active object.
		Make("Label", Make("ButtonPlay").AddComponent<Button>().gameObject).AddComponent<Text>();
		Make("LevelCompletedController").AddComponent<LevelCompletedController>();
	}

	static void EndlessMode()
	{
		Make("Game").AddComponent<GameController>();
		GameObject overlay = Make("GameOverOverlay");
		Make("TextScoreNumber", overlay).AddComponent<Text>();
		Make("TextBestNumber", overlay).AddComponent<Text>();
		Make("endlessScore").AddComponent<Text>();
		// The endless levels are bare objects, so they count as shown only while active.
		foreach (string name in endlessLevels) Make(name);
		// Lanes are named from 1, so index 0 becomes Lane1; every obstacle gets a Rotate for the
		// speed randomizing to change.
		for (int i = 0; i < laneObstacles.Length; i++) {
			GameObject lane = Make("Lane" + (i + 1));
			foreach (string name in laneObstacles[i]) Make(name, lane).AddComponent<Rotate>();
		}
	}

	/// <summary>
	/// Each frame is 0.125 s, so eight frames make one second of game time.
	/// </summary>
	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame(0.125f);
	}

	/// <summary>
	/// GameObject.Find returns null for an inactive or absent object, so the name must be active
	/// and hold a Text or this throws a NullReferenceException.
	/// </summary>
	static string Show(string name)
	{
		return name + ": \"" + GameObject.Find(name).GetComponent<Text>().text + "\"";
	}

	/// <summary>
	/// A miss calls resetScore and an escape incrementScore; the eight frames after each put one
	/// second between shots.
	/// </summary>
	static void Escape(GameController game, bool miss = false)
	{
		if (miss) game.resetScore();
		else game.incrementScore();
		Console.WriteLine((miss ? "Miss" : "Escape") + " -> " + Show("currentScore"));
		Frames(8);
	}

	public static void Main()
	{
		Boot();
		// LoadLevel only marks the scene pending; the next frame lays it out and runs Start.
		Application.LoadLevel("MasterLevel");
		Frames(1);
		GameController game = GameObject.Find("Game").GetComponent<GameController>();
		Console.WriteLine("MasterLevel: " + Show("levelNumber") + ", " + Show("currentScore"));
		// Two escapes, a miss back to zero, then five escapes, the count GameTests shows completes
		// a level.
		Escape(game);
		Escape(game);
		Escape(game, true);
		for (int i = 0; i < 5; i++) Escape(game);
		while (Application.loadedLevelName != "LevelCompleted") Frames(1);
		Console.WriteLine("LevelCompleted: " + Show("TextLevelCompleted") + ", " + Show("Label") + ", "
			+ Show("TextScoreResult") + ", " + Show("TextBestResult") + ", " + Show("deathTimes"));

		// GameManager is kept across the load, so the finished level's results stay with it.
		Application.LoadLevel("EndlessMode");
		Frames(1);
		game = GameObject.Find("Game").GetComponent<GameController>();
		// ActivateNextEndlessLevel is called at scores 5 and 10, two steps past the first level.
		for (int score = 1; score <= 10; score++) {
			game.incrementEndlessScore();
			if (score % 5 == 0) game.ActivateNextEndlessLevel();
			game.randomizeObstacleRotationSpeeds();
			Frames(1);
		}
		Console.WriteLine("EndlessMode: " + Show("endlessScore") + ", lane 1 speeds "
			+ GameObject.Find("10-1-1").GetComponent<Rotate>().rotateSpeed + " and " + GameObject.Find("10-1-2").GetComponent<Rotate>().rotateSpeed);
		// Find skips inactive objects, so only the endless levels still on are printed.
		foreach (string name in endlessLevels) {
			if (GameObject.Find(name) != null) Console.WriteLine("EndlessMode: " + name + " is active");
		}
		// Ends the run; GameTests expects it to fill the game-over overlay with this score and the
		// best of all runs.
		game.resetEndlessScore();
		Console.WriteLine("Game over: " + Show("TextScoreNumber") + ", " + Show("TextBestNumber"));
	}
}
