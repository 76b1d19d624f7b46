/*
 * Drives two modes, chosen by scene name in Start. In "MasterLevel" and "LevelCreator" it counts
 * escapes toward five. On the fifth it records the level time, death count and next unlocked level
 * through GameManager and loads "LevelCompleted". In "EndlessMode" it looks up the lanes, the
 * obstacle groups and the endless level objects by name, then hides all but the first of each. Its
 * public methods read the endless score to decide which lanes, levels and obstacle speeds to
 * switch on. The score texts shown on screen are rewritten each time a score changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{	
	private Text scoreText;
    private Text endlessScoreText;
    private Text levelText;
    private Image bottomPart;
    private Text bottomText;
	private Button tapHere;
	private Button centerButton;
	private GameObject secondChance;

    public AudioClip levelCompletedSound1;
    int _score = 0;
	int _endlessScore = 0;
    int _levelDeathTimes = 0;
    float levelTime;
    /// <summary>
    /// Score at which incrementScore treats the level as completed, and the denominator shown in
    /// the "x / 5" score text.
    /// </summary>
    private int escapesNeededForLevelCompletion = 5;
    int[] sizes = new int[]{0, 1, 10, 20, 30, 40, 50, 55, 60, 70, 80, 90};
    int[] sizeids = new int[]{0,2,3,1,5,1,1};

    /// <summary>
    /// Each obstacle array is sized to match the number of names Start assigns to it.
    /// randomizeObstacleRotationSpeeds walks every slot, so each slot must hold an object that has
    /// a Rotate component.
    /// </summary>
    GameObject[] lane1_obstacles = new GameObject[2];
    GameObject[] lane2_obstacles = new GameObject[1];
    GameObject[] lane3_obstacles = new GameObject[2];
    GameObject[] lane4_obstacles = new GameObject[1];
    GameObject[] lane5_obstacles = new GameObject[2];
    GameObject[] lane6_obstacles = new GameObject[2];

	GameObject[] lanes = new GameObject[6];
    /// <summary>
    /// Start fills indices 0 to 11. ActivateNextEndlessLevel picks the slot from the endless score
    /// divided by five.
    /// </summary>
    GameObject[] level = new GameObject[15];
    GameObject tapAnimation;
    GameObject pointUpAnimation;

    int notBottomTapped = 0;
    GameObject randomObstacle;
    int randRing;
	GameObject gameOverOverlay;


    /// <summary>
    /// Builds the level scene at runtime from prefabs in Resources and parents each instance to
    /// this object. Each instance is renamed so that it can be found later by a plain name.
    /// </summary>
    void LoadLevelTemplate()
    {
        // Camera gameobject
        GameObject cameraGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Cameras"));

        // BACKGROUND

        GameObject _BackgroundGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Background"));
        _BackgroundGameObject.transform.parent = this.transform;
        // The background sits at z 1 and the player and its shadow at z -1, putting them at
        // different depths along z.
        _BackgroundGameObject.transform.position = new Vector3(0,0, 1);
        _BackgroundGameObject.name = "Background";

        // BOUNDARIES
        GameObject _BoundariesGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Boundary"));
        _BoundariesGameObject.transform.parent = this.transform;
        _BoundariesGameObject.transform.position = new Vector3(0,0, 0);
        _BoundariesGameObject.name = "Boundaries";

        //PARTICLE SYSTEM
        GameObject _ParticleSystemGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Particle System"));
        _ParticleSystemGameObject.transform.parent = this.transform;
        _ParticleSystemGameObject.transform.position = new Vector3(0,0,0);
        _ParticleSystemGameObject.name = "Particle System";

        // PLAYER
        GameObject _PlayerGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Player"));
        _PlayerGameObject.transform.parent = this.transform;
        _PlayerGameObject.transform.position = new Vector3(0,0,-1);
        _PlayerGameObject.name = "Player";

        // Player shadow
        GameObject _PlayerShadowGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/PlayerShadow"));
        _PlayerShadowGameObject.transform.parent = this.transform;
        _PlayerShadowGameObject.transform.position = new Vector3(1.185f, -1.177f, -1);
        _PlayerShadowGameObject.name = "PlayerShadow";
        
        
        // LEVEL ENEMIES
        // load level based on the player level, set name to "Enemy"
		GameObject testLoadGameObject = (GameObject)(Resources.Load("Prefabs/LevelEnemies/Level" + GameManager.instance.getLevel()));
        if (testLoadGameObject == null) {
            Debug.Log("no more levels");
            GameManager.instance.NoMoreLevelsAvailable();
        }       
        else {
            GameObject _EnemyGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/LevelEnemies/Level" + GameManager.instance.getLevel()));
            _EnemyGameObject.transform.parent = this.transform;
            _EnemyGameObject.transform.position = new Vector3(0,0,0);
            _EnemyGameObject.name = "Enemy";
        }       
    }

    // Use this for initialization
    void Start () {
		if (Application.loadedLevelName.Equals("MasterLevel") || Application.loadedLevelName.Equals("LevelCreator")){
			if (Application.loadedLevelName.Equals("MasterLevel")){
				// Only "MasterLevel" builds the template; "LevelCreator" expects its objects to be
				// in the scene already.
				LoadLevelTemplate();
			}

			scoreText = GameObject.Find("currentScore").GetComponent<Text>();
			levelText = GameObject.Find("levelNumber").GetComponent<Text>();
			scoreText.text = "0 / " + escapesNeededForLevelCompletion;
			levelText.text = "Level " + GameManager.instance.getLevel().ToString();

			secondChance = GameObject.Find("secondChance");
			// The popup is found first and hidden afterwards, because GameObject.Find only returns
			// active objects and could not locate it once it is inactive.
			HideSecondChancePopup();

            // ask for review every 5 levels
            if (GameManager.instance.getLevel() >= 6) {
                // Asks on levels 6, 11, 16 and so on: for level 11, (11 - 1) % 5 is 0. The check
                // above keeps level 1 from matching.
                if ( ( (GameManager.instance.getLevel() - 1) % 5 ) == 0) {
                    NPBinding.Utility.RateMyApp.AskForReview();
                }
            }
		}
		else if (Application.loadedLevelName.Equals("EndlessMode")){
			// Found before it is deactivated, since GameObject.Find cannot see inactive objects.
			// The same reason applies to the lanes and levels, which are all looked up before any
			// are hidden.
			gameOverOverlay = GameObject.Find("GameOverOverlay");
			gameOverOverlay.SetActive(false);

            endlessScoreText = GameObject.Find("endlessScore").GetComponent<Text>();              
            endlessScoreText.text = "0"; 

			// The slot order is not the order of the names. Slot k is the level shown while the
			// endless score is between 5k and 5k + 4.
			level[0] = GameObject.Find ("EndlessLevel5");
            level[1] = GameObject.Find ("EndlessLevel21");
			level[2] = GameObject.Find ("EndlessLevel6");
            level[3] = GameObject.Find ("EndlessLevel17");
			level[4] = GameObject.Find ("EndlessLevel31");
            level[5] = GameObject.Find ("EndlessOpenCircleRotationPoint");
			level[6] = GameObject.Find ("EndlessLevel11");
			level[7] = GameObject.Find ("EndlessLevel22");
			level[8] = GameObject.Find ("EndlessLevel9");
			level[9] = GameObject.Find ("EndlessLevel23");
			level[10] = GameObject.Find ("EndlessLevel27");
			level[11] = GameObject.Find ("EndlessMasterLevel");

			lanes[0] = GameObject.Find("Lane1");
			lanes[1] = GameObject.Find("Lane2");
			lanes[2] = GameObject.Find("Lane3");
			lanes[3] = GameObject.Find("Lane4");
			lanes[4] = GameObject.Find("Lane5");
			lanes[5] = GameObject.Find("Lane6");

			lane1_obstacles[0] = GameObject.Find("10-1-1");
			lane1_obstacles[1] = GameObject.Find("10-1-2");

			lane2_obstacles[0] = GameObject.Find("10-2-1");

			lane3_obstacles[0] = GameObject.Find("10-3");
			lane3_obstacles[1] = GameObject.Find("30-3");

			lane4_obstacles[0] = GameObject.Find("20-4");

			lane5_obstacles[0] = GameObject.Find("20-5-1");
			lane5_obstacles[1] = GameObject.Find("20-5-2");

			lane6_obstacles[0] = GameObject.Find("20-6");

			lane6_obstacles[1] = GameObject.Find("10-6");
		
            // deactivate all lanes except lane 1
            lanes[1].SetActive(false);
            lanes[2].SetActive(false);
            lanes[3].SetActive(false);
            lanes[4].SetActive(false);
            lanes[5].SetActive(false);

            // deactivate all levels except level 1
			level[1].SetActive(false);
			level[2].SetActive(false);
			level[3].SetActive(false);
			level[4].SetActive(false);
			level[5].SetActive(false);
			level[6].SetActive(false);
			level[7].SetActive(false);
			level[8].SetActive(false);
			level[9].SetActive(false);
			level[10].SetActive(false);
			level[11].SetActive(false);
        }
	}

	/// <summary>
	/// After a 3 s pause, fades the bottom text and image over 2 s, updating their alpha once per
	/// frame.
	/// </summary>
	IEnumerator fadeOutBottomPart(){
		yield return new WaitForSeconds (3f);
		float elapsed = 0.0f;
		float duration = 2.0f;
		Color bottomImageColor = bottomPart.color;
		Color textColor = bottomText.color;

		while(elapsed < duration) {
			elapsed += Time.deltaTime;
			float percentComplete = elapsed / duration;

			// Text alpha falls linearly from 0.78. For example, at 1 s in (half way) it is 0.28.
			textColor.a = 0.78f - percentComplete;
			if (percentComplete > 0.7f){
				// The image alpha only drops during the last 30% (the final 0.6 s), by a fifth of
				// each frame's time, which comes to about 0.12 in total.
				bottomImageColor.a = bottomImageColor.a - (Time.deltaTime/5);
			}

            bottomText.color = textColor;
			bottomPart.color = bottomImageColor;
			
		    yield return null;
		}
    }
        
    public void incrementScore() {
        _score += 1;
        
        // Equality means the completion steps run once, when the score first reaches exactly five.
        // They can run again only after resetScore sets the score back to zero.
        if (_score == escapesNeededForLevelCompletion) {
            if (Application.loadedLevelName.Equals("MasterLevel") || Application.loadedLevelName.Equals("LevelCreator")) {
                SoundManager.instance.RandomizeSfx(this.levelCompletedSound1);
                // Analytics //
                Analytics.CustomEvent(
                    "levelCompleted",
                    new Dictionary<string, object>()
                    {
                        { "level", GameManager.instance.getLevel() },
                        { "deathTimes", _levelDeathTimes }
                    }
                );

                GameManager.instance.saveLastLevelTime (levelTime);
                GameManager.instance.saveDeathCounterLastLevel(_levelDeathTimes);
                // Unlocks the level after the current one, so completing level 4 saves 5 as the
                // highest unlocked level.
                GameManager.instance.saveHighestUnlockedLevel(GameManager.instance.getLevel() + 1);
                // The coroutine runs only up to its first yield here, so the scene load happens
                // after incrementScore has returned and updateScore has run.
                StartCoroutine("WaitLoad"); 
            }
        }
		updateScore ();
	}

    /// <summary>
    /// Returns a speed whose magnitude is at least minRotationSpeed. With the defaults,
    /// Random.Range gives -75 to 74, then 50 is added to non-negative values or subtracted from
    /// negative ones. So 10 becomes 60, -10 becomes -60, and the result lies in -125..-51 or
    /// 50..124.
    /// </summary>
    int getRandomRotationSpeed(int min = -75, int max = 75, int minRotationSpeed = 50){
		int tempRotationSpeed = Random.Range(min, max);
		if (tempRotationSpeed < 0){
			tempRotationSpeed = tempRotationSpeed - minRotationSpeed;
        }
        else {
			tempRotationSpeed = tempRotationSpeed + minRotationSpeed;
		}
		return tempRotationSpeed;
	}

	/// <summary>
	/// Lane 1 obstacles always get new speeds. Each later lane joins only once the endless score
	/// reaches its threshold (56 to 60), the same scores at which activateLane turns that lane on.
	/// </summary>
	public void randomizeObstacleRotationSpeeds(){
		// level 1: lane 1
		foreach (GameObject obstacle in lane1_obstacles){
			obstacle.GetComponent<Rotate>().rotateSpeed = getRandomRotationSpeed();
		}
		// level 2: lane 2
		if (getEndlessScore() >= 56){
			foreach (GameObject obstacle in lane2_obstacles){
				obstacle.GetComponent<Rotate>().rotateSpeed = getRandomRotationSpeed();
			}
		}
		// level 3: lane 3
		if (getEndlessScore() >= 57){
			foreach (GameObject obstacle in lane3_obstacles){
				obstacle.GetComponent<Rotate>().rotateSpeed = getRandomRotationSpeed();
			}
		}
		// level 4: lane 4
		if (getEndlessScore() >= 58){
			foreach (GameObject obstacle in lane4_obstacles){
				obstacle.GetComponent<Rotate>().rotateSpeed = getRandomRotationSpeed();
			}
		}
		// level 5: lane 5
		if (getEndlessScore() >= 59){
			foreach (GameObject obstacle in lane5_obstacles){
				obstacle.GetComponent<Rotate>().rotateSpeed = getRandomRotationSpeed();
			}
		}
		// level 6: lane 6
		if (getEndlessScore() >= 60){
			foreach (GameObject obstacle in lane6_obstacles){
				obstacle.GetComponent<Rotate>().rotateSpeed = getRandomRotationSpeed();
			}
		}
	}

	public void ActivateNextEndlessLevel(){
		// Integer division turns the score into a level slot: a score of 10 to 14 gives 2, which
		// hides level[1] and shows level[2]. The index must be at least 1 and no more than 11, the
		// last filled slot, which means a score of 5 to 59.
		int tempLevelHolder = getEndlessScore () / 5;
		level[tempLevelHolder-1].SetActive(false);
		level[tempLevelHolder].SetActive(true);
	}

	public void activateLane(){
		// Exact equality means each lane turns on only if this is called while the score is
		// exactly 56, 57, 58, 59 or 60. Lanes that are turned on are never hidden again here.
		if (_endlessScore == 56) {
			lanes[1].SetActive(true);
		}

		if (_endlessScore == 57) {
			lanes[2].SetActive(true);
		}

		if (_endlessScore == 58) {
			lanes[3].SetActive(true);
		}

		if (_endlessScore == 59) {
			lanes[4].SetActive(true);
		}

		if (_endlessScore == 60) {
			lanes[5].SetActive(true);
		}
	}

	public void incrementEndlessScore() {
        // Only bumps the score and its text; the lane, level and speed changes are left to the
        // other public methods.
        _endlessScore += 1;
		updateEndlessScore ();
    }
	
	IEnumerator WaitLoad()
    {
        yield return new WaitForSeconds(0.0f);  
        Application.LoadLevel("LevelCompleted");      
    }
	
    public int getScore() {
		return _score;
    }

    public int getEndlessScore() {
		return _endlessScore;
    }

	public void setScore() {
		// Puts the score one short of escapesNeededForLevelCompletion, so the next incrementScore
		// completes the level.
		this._score = 4;
    }

	public void updateScore() {
        // update Level Completed Text
        scoreText.text = _score.ToString() + " / " + escapesNeededForLevelCompletion;
    }

	public void updateEndlessScore() {
        // update endless score.
		endlessScoreText.text = _endlessScore.ToString();
    }

	/// <summary>
	/// Counts a death and restarts the level timer and score. _levelDeathTimes is never cleared
	/// here, so it keeps growing across retries for the life of this component.
	/// </summary>
	public void resetScore(){
        _levelDeathTimes += 1;
        
        levelTime = 0f;
        _score = 0;
		scoreText.text = "0 / " + escapesNeededForLevelCompletion;
	}

	/// <summary>
	/// Does not zero the endless score. It saves the score as a possible best, shows the game-over
	/// overlay, and fills in the current and best values. The best label reads back from
	/// GameManager after the save, so it shows the stored high score.
	/// </summary>
	public void resetEndlessScore(){
		GameManager.instance.saveHighestEndlessScore (getEndlessScore ());
		gameOverOverlay.SetActive (true);

		GameObject scoreTextObject = GameObject.Find("TextScoreNumber");
		scoreTextObject.GetComponent<Text>().text = getEndlessScore().ToString();
		GameObject highestScoreTextObject = GameObject.Find("TextBestNumber");
		highestScoreTextObject.GetComponent<Text>().text = GameManager.instance.getHighestEndlessScore().ToString();
	}

    void Update() {
        // Time since the scene loaded or since the last resetScore; it is saved when the level is
        // completed.
        levelTime += Time.deltaTime;
    }

	public void ShowSecondChancePopup(){
		this.secondChance.SetActive(true);
	}

	public void HideSecondChancePopup(){
		this.secondChance.SetActive(false);
	}
};
