using UnityEngine;

public class bounceDirectionChange : MonoBehaviour {
	
	private Rotate rotateScript;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Enemy"){
			// Needs a Rotate on this same object; each Enemy entry flips its sign.
			rotateScript = this.GetComponent<Rotate>();
			rotateScript.rotateSpeed = -rotateScript.rotateSpeed;
		}
    }
	
	// Update is called once per frame
	void Update () {
	}
}
