/*
 * At Start, sends every child outward to a random nearby point using one coroutine per child. Fuse
 * pulls a child back to the world origin and then starts Errupt again.
 */
using UnityEngine;
using System.Collections;

public class entropyHandler : MonoBehaviour {

    // Use this for initialization
    void Start () {
        foreach (Transform child in transform){
            // The string form of StartCoroutine passes one argument, here the child, to Errupt.
            StartCoroutine("Errupt", child);
        }
    }

    IEnumerator Errupt(Transform child)
    {
        float tParam = 0f;
        float baseX = child.position.x;
        float baseY = child.position.y;
        // Float Random.Range includes both ends, so each axis moves by anything from -2 to 2
        // units.
        float goalX = baseX + Random.Range(-2f, 2f);
        float goalY = baseY + Random.Range(-2f, 2f);
        while (tParam < 1)
        {
            // A rate of 7 finishes the move in about 0.14 s, and Mathf.Lerp clamps t, so the child
            // ends exactly on its goal.
            tParam += Time.deltaTime * 7;
            float lerpValX = Mathf.Lerp(baseX, goalX, tParam);
            float lerpValY = Mathf.Lerp(baseY, goalY, tParam);
            // z is forced to 1 whatever the child's original depth was.
            child.position = new Vector3(lerpValX, lerpValY, 1);
            yield return null;
        }
        yield return new WaitForSeconds(1f);
    }

    IEnumerator Fuse(Transform child)
    {
        float tParam = 0f;
        float baseX = child.position.x;
        float baseY = child.position.y;
        // The goal is the world origin, not the parent's position.
        float goalX = 0;
        float goalY = 0;
        while (tParam < 1)
        {
            tParam += Time.deltaTime * 7;
            float lerpValX = Mathf.Lerp(baseX, goalX, tParam);
            float lerpValY = Mathf.Lerp(baseY, goalY, tParam);
            child.position = new Vector3(lerpValX, lerpValY, 1);
            yield return null;
        }
        yield return new WaitForSeconds(3f);
        StartCoroutine("Errupt");
    }
}
