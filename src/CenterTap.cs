using UnityEngine;
using UnityEngine.EventSystems;

public class CenterTap : MonoBehaviour {

    private GameObject gameHolderObject;
    private GameController gameControllerScript;

	// Use this for initialization
	void Start () {
        // Requires an active "Game" object; Find returns null otherwise and the next line throws.
        gameHolderObject = GameObject.Find("Game");
        gameControllerScript = gameHolderObject.GetComponent<GameController>();

    }
	
	// Update is called once per frame
	void Update () {
	
	}

}
