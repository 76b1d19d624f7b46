using UnityEngine;

public class RotateAroundTarget : MonoBehaviour {
	
	public float degrees = 10f;
	public GameObject target;
	
	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		// Turns degrees per second about the Z axis; target must be assigned.
		transform.RotateAround(target.transform.position, Vector3.forward, degrees * Time.deltaTime);
	}
}
