/*
 * Pulses the object's scale forever: it grows from the starting x scale to growthScale, waits
 * pauseShrink, shrinks back, waits pauseGrowth and repeats. The two coroutines start each other in
 * turn. Both x and y follow the lerped value, while z is set to 1.
 */
using UnityEngine;
using System.Collections;

public class GrowShrink : MonoBehaviour {
	
	public float speed = 1.0f;
    public float pauseStart = 0.0f;
    public float pauseGrowth = 0.0f;
    public float pauseShrink = 0.0f;
    public float growthScale = 2f;
    public float growthSpeed = 0.3f;
    public float shrinkSpeed = 0.3f;
	Vector3 scale_base ;
	int grow_direction = 0 ;
    
	// Use this for initialization
	void Start () {
        // Captured once, so every grow and shrink measures from the scale the object had at Start.
        scale_base = transform.localScale;
		StartCoroutine("Grow");
	}

    IEnumerator Grow()
    {
        yield return new WaitForSeconds(pauseStart);
        // Zeroing pauseStart makes the initial delay apply only to the first grow.
        pauseStart = 0;
        float tParam = 0f;
        float valToBeLerped = 0f;
        // grow
        while (tParam < 1)
        {
            // growthSpeed is a rate: at 0.3 the grow takes about 3.3 s. Mathf.Lerp clamps t, so
            // overshooting 1 ends exactly at growthScale.
            tParam += Time.deltaTime * growthSpeed;
            valToBeLerped = Mathf.Lerp(scale_base.x, growthScale, tParam);
            transform.localScale = new Vector3(valToBeLerped, valToBeLerped, 1);
            yield return null;
        }
        yield return new WaitForSeconds(pauseShrink);
        // shrink
        StartCoroutine("Shrink");
    }

    IEnumerator Shrink()
    {
        float tParam = 0f;
        float valToBeLerped = 0f;
        // The shrink starts from whatever size the grow reached, not from growthScale.
        float current_size = transform.localScale.x;
        // shrink
        while (tParam < 1)
        {
            tParam += Time.deltaTime * shrinkSpeed;
            valToBeLerped = Mathf.Lerp(current_size, scale_base.x, tParam);
            transform.localScale = new Vector3(valToBeLerped, valToBeLerped, 1);
            yield return null;
        }
        yield return new WaitForSeconds(pauseGrowth);
        // grow
        StartCoroutine("Grow");
    }
}
