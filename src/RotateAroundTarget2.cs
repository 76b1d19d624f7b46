/*
 * Orbits center about axis at rotationSpeed degrees per second while easing its distance from
 * center toward radius. Touching an "Enemy" trigger reverses the orbit when bounceRotationChange
 * is set.
 */
using UnityEngine;

public class RotateAroundTarget2 : MonoBehaviour {
    
    public Transform center;
    public Vector3 axis = Vector3.up;
    public Vector3 desiredPosition;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 80.0f;
    public bool bounceRotationChange = false;
    
    // Use this for initialization
    void Start () {
        // Snaps the object onto the circle at the start. If it begins exactly at center,
        // normalized yields zero and it stays at center.
        transform.position = (transform.position - center.position).normalized * radius + center.position;
    }
    
    // Update is called once per frame
    void Update () {
        transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        // MoveTowards moves at most radiusSpeed units per second toward the radius point, so a
        // radius change is reached gradually: with 0.5, a 1 unit gap closes in 2 s.
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
    }
    
    void OnTriggerEnter2D(Collider2D other){
		if (bounceRotationChange && other.gameObject.tag == "Enemy"){
            rotationSpeed *= -1;
		}
    }
}
