/*
 * Spins the object about z at rotateSpeed degrees per second. It flips direction on a timer when
 * changeRotationDirectionTime is positive, and on touching an "Enemy" trigger when
 * bounceRotationChange is set.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public float rotateSpeed = -50f;
	public float changeRotationDirectionTime = 0f;

	public bool bounceRotationChange = false;
    
	// Use this for initialization
	void Start () {
		if (changeRotationDirectionTime > 0){
			// The first flip comes after changeRotationDirectionTime seconds, and another follows
			// at every further interval of that length.
			InvokeRepeating("ChangeRotationDirection", changeRotationDirectionTime, changeRotationDirectionTime);
		}
        

	}
	
	// Update is called once per frame
	void FixedUpdate () {
        transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
	}
	
	void ChangeRotationDirection(){
        rotateSpeed *= -1;
	}
	
	
	void OnTriggerEnter2D(Collider2D other){
		if (bounceRotationChange && other.gameObject.tag == "Enemy"){
            rotateSpeed *= -1;
		}
    }
}
