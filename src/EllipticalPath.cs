using UnityEngine;

public class EllipticalPath : MonoBehaviour {
	
	public Vector3 center = new Vector3(0, 0, 0);
	
	public float radiusA = 5.0f;
	public float radiusB = 10.0f;
	
	public float speed = 1.0f;
	
	private float angle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
		// Angle is in radians; at speed 1 one lap takes about 6.28 seconds.
		angle += speed * Time.deltaTime;
		
		float x = radiusA * Mathf.Cos(angle);
		float y = radiusB * Mathf.Sin(angle);
		
		// Sets the world position, so any movement of a parent is ignored.
		transform.position = center + (new Vector3(x, y, 0));
	}
}
