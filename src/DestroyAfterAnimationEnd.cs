/*
 * Removes its own game object animationDuration seconds after Start, by waiting in a coroutine and
 * then calling Destroy on it.
 */
using UnityEngine;
using System.Collections;


public class DestroyAfterAnimationEnd : MonoBehaviour {
    
    public float animationDuration = 1f;

	// Use this for initialization
	void Start () {
        StartCoroutine("DestroyAfterAnimation");
    }

    IEnumerator DestroyAfterAnimation()
    {
        yield return new WaitForSeconds(animationDuration);
        Destroy(this.gameObject);
    }
	
}
