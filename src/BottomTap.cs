using UnityEngine;

public class BottomTap : MonoBehaviour {
    GameObject gameHolderObject;
    GameController gameControllerScript;

	// Use this for initialization
	void Start () {
        // Needs an active object named "Game" that carries a GameController.
        gameHolderObject = GameObject.Find("Game");
        gameControllerScript = gameHolderObject.GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
