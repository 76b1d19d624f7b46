/*
 * Keeps the player's progress across scene loads: the level to play, read from PlayerPrefs once in
 * Awake, and the time and miss count of the last finished level, which other scenes read back
 * through the getters. The best time per level, the highest unlocked level and the best endless
 * score go to PlayerPrefs and are written only when the new value beats the stored one.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;

	/// <summary>
	/// Set only in Awake, so a raised highestUnlockedLevel changes the level played only once a new
	/// GameManager wakes.
	/// </summary>
	int level;
	float timeNeededLastLevel;
	int deathCounterLastLevel;

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
		// Play goes on from the highest level unlocked so far.
		level = PlayerPrefs.GetInt("highestUnlockedLevel", 1);
	}

	public int getLevel() {
		return level;
	}

	public void NoMoreLevelsAvailable() {
		Application.LoadLevel("EndlessMode");
	}

	public void saveLastLevelTime(float time) {
		timeNeededLastLevel = time;
		// Only the fastest time of a level is kept, under the key LevelCompletedController reads.
		string key = "Level" + level;
		// A missing key counts as beaten, so a level's first run is always stored.
		if (!PlayerPrefs.HasKey(key) || time < PlayerPrefs.GetFloat(key)) {
			PlayerPrefs.SetFloat(key, time);
		}
	}

	public float getTimeNeededLastLevel() {
		return timeNeededLastLevel;
	}

	public void saveDeathCounterLastLevel(int deaths) {
		deathCounterLastLevel = deaths;
	}

	public int getDeathCounterLastLevel() {
		return deathCounterLastLevel;
	}

	public void saveHighestUnlockedLevel(int unlockedLevel) {
		if (unlockedLevel > PlayerPrefs.GetInt("highestUnlockedLevel", 1)) {
			PlayerPrefs.SetInt("highestUnlockedLevel", unlockedLevel);
		}
	}

	public void saveHighestEndlessScore(int score) {
		// With no stored score the best is 0, so any positive score is saved.
		if (score > getHighestEndlessScore()) {
			PlayerPrefs.SetInt("highestEndlessScore", score);
		}
	}

	public int getHighestEndlessScore() {
		return PlayerPrefs.GetInt("highestEndlessScore", 0);
	}
}
