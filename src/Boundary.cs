using UnityEngine;

public class Boundary : MonoBehaviour {


	// Use this for initialization
	void Start () {
		float height = Camera.main.orthographicSize * 2f ;
		
		// Stays float from left to right: height 10 at 1080x1920 gives 5.625.
		float worldScreenWidth = height * Screen.width / Screen.height ; //your planes width in world unit
		Vector3 theScale = new Vector3(worldScreenWidth, height, 0.1f);
		this.transform.localScale = theScale;
	}
}
