using UnityEngine;

public class objectReflectionBounce : MonoBehaviour {
    
    public float speed = 25f;
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += transform.up * Time.deltaTime * speed;
	}
	void OnTriggerExit2D(Collider2D other){
		// Leaving any trigger reverses travel along the object's up axis.
		speed *= -1;
	}
}
