/*
 * Fills the level-completed screen's labels once at startup from GameManager results and the best
 * time stored in PlayerPrefs, showing times as minutes, seconds and milliseconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelCompletedController : MonoBehaviour {

    private Text textLevelCompleted;
    private Button buttonPlay;
    private Text textScoreResult;
    private Text textBestResult;
    private Text deathTimes;

    // Use this for initialization
    void Start () {
        textLevelCompleted = GameObject.Find("TextLevelCompleted").GetComponent<Text>();
        textLevelCompleted.text = "Level " + GameManager.instance.getLevel() + " completed";

        buttonPlay = GameObject.Find("ButtonPlay").GetComponent<Button>();
        // Labels the button with the next level's number, so finishing level 3 shows Level 4.
        buttonPlay.GetComponentInChildren<Text>().text = "Level " + (GameManager.instance.getLevel()+1);

        textScoreResult = GameObject.Find("TextScoreResult").GetComponent<Text>();
        textScoreResult.text = FormatTime(GameManager.instance.getTimeNeededLastLevel());

        textBestResult = GameObject.Find("TextBestResult").GetComponent<Text>();
        // The best time is stored under the key Level plus the level number; with no stored value
        // it reads 0 and shows 00:00:00.
        textBestResult.text = FormatTime(PlayerPrefs.GetFloat("Level" + GameManager.instance.getLevel()));

        int deaths = GameManager.instance.getDeathCounterLastLevel();
        deathTimes = GameObject.Find("deathTimes").GetComponent<Text>();
        deathTimes.text = "You missed " + deaths + (deaths == 1 ? " shot" : " shots");
    }
	private string FormatTime(float time)
	{
		TimeSpan ts = TimeSpan.FromSeconds (time);
		// Hours are dropped and milliseconds can take three digits, so 3725.5 seconds shows
		// 02:05:500.
		return String.Format("{0:D2}:{1:D2}:{2:D2}", ts.Minutes, ts.Seconds, ts.Milliseconds);
	}
}
