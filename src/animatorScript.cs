/*
 * Shows tutorial arrows on the first launch only: rot appears at once, mov after 2.5 seconds and
 * zoom after 5, and all three hide at 9 seconds. Later launches hide the arrows right away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class animatorScript : MonoBehaviour {

	public GameObject rot,mov, zoom, player;
    bool virgin;
    public bool inEditor = true;
    // Use this for initialization
    void Start () {
        // A missing key reads as 1, which means the first launch; storing 2 makes every later
        // launch skip the arrows.
        if(PlayerPrefs.GetInt("Virgin", 1) == 1)
        {
            PlayerPrefs.SetInt("Virgin", 2);
            virgin = true;
        }
        else
        {
            virgin = false;
        }

        if(virgin)
        {
            rot.SetActive(true);
            // All three coroutines start together, so each delay counts from Start.
            StartCoroutine(showMoveArrow());
            StartCoroutine(showZoomArrow());
            StartCoroutine(arrowDestroyer());
        }
        else
        {
            rot.SetActive(false);
            mov.SetActive(false);
            zoom.SetActive(false);
        }
	}

    IEnumerator showMoveArrow()
    {
        yield return new WaitForSeconds(2.5f);
        mov.SetActive(true);
    }

    IEnumerator showZoomArrow()
    {
        yield return new WaitForSeconds(5.0f);
        zoom.SetActive(true);
    }

    IEnumerator arrowDestroyer()
    {
        yield return new WaitForSeconds(9.0f);
        rot.SetActive(false); 
        mov.SetActive(false);
        zoom.SetActive(false);
    }
}
