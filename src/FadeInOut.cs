/*
 * Loops a sprite's alpha between fading out and fading in forever, using two coroutines that each
 * start the other when they finish. The polygon collider is switched off early in the fade-out and
 * back on for the fade-in.
 */
using UnityEngine;
using System.Collections;

public class FadeInOut : MonoBehaviour {
	
	private SpriteRenderer _spRenderer;
	private PolygonCollider2D _polCollider;
    public float startDelay = 1f;
    public float fadeOutDuration = 1f;
    public float fadeOutDelay = 1f;
	public float fadeInDuration = 1f;
    public float fadeInDelay = 1f;
	
	// Use this for initialization
	void Start () {
        _polCollider = GetComponent<PolygonCollider2D>();
		_spRenderer = GetComponent<SpriteRenderer>();
        StartCoroutine("FadeOut");
	}
	
	IEnumerator FadeOut()
	{
        yield return new WaitForSeconds(startDelay);
        // Zeroing startDelay makes the initial delay apply only to the first fade-out of the loop.
        startDelay = 0;
		float tParam = 0f;
		
		// fade out
		while (tParam < 1)
		{
			// fadeOutDuration works as a rate, not a length in seconds: at 2 the alpha reaches 0
			// in about 0.5 s, and at 0.5 it takes about 2 s.
			tParam += Time.deltaTime * fadeOutDuration;
			_spRenderer.color = new Color(1f, 1f, 1f, 1 - tParam);
            // The collider goes off once alpha drops below 0.75, so the sprite stops colliding
            // while it is still partly visible.
            if (_polCollider.enabled && tParam > .25)
            {
                _polCollider.enabled = false;
            }
            yield return null;
		}

		// wait some time
		yield return new WaitForSeconds(fadeInDelay);
		// fade in
		StartCoroutine("FadeIn");
	}

    IEnumerator FadeIn()
    {
        float tParam = 0f;
        _polCollider.enabled = true;
        // fade in
        while (tParam < 1)
        {
            tParam += Time.deltaTime * fadeInDuration;
            _spRenderer.color = new Color(1f, 1f, 1f, tParam);
            if (!_polCollider.enabled && tParam > .25)
            {
                _polCollider.enabled = true;
            }
            yield return null;
        }
        // wait some time
        yield return new WaitForSeconds(fadeOutDelay);
        // fade out
        StartCoroutine("FadeOut");
    }
}
