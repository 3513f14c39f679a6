/*
 * Counts animals taken against the target stored under Level, which defaults to 2, and shows the
 * count as "Lions : n/target". When the count reaches the target, it calls victory on the
 * Manager-tagged object's inGameMenuScript.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class scoreScript : MonoBehaviour {

    public Text scoreText;
    public int score;
    int maxNumOfAnimals;

	// Use this for initialization
	void Start () {
        maxNumOfAnimals = PlayerPrefs.GetInt("Level", 2);
        scoreText.text = "Lions : 0/" + maxNumOfAnimals.ToString();
	}

    public void increment()
    {        
        score = score + 1;
        scoreText.text = "Lions : " + score.ToString() + "/" + maxNumOfAnimals.ToString();
        // Because the check is >=, each further increment past the target calls victory again.
        if (score >= maxNumOfAnimals)
        {
            GameObject.FindGameObjectWithTag("Manager").GetComponent<inGameMenuScript>().victory();
        }
    }

    IEnumerator delayedDeath()
    {
        // Waits two seconds of scaled time before the Manager's death sequence.
        yield return new WaitForSeconds(2);
        GameObject.FindGameObjectWithTag("Manager").GetComponent<inGameMenuScript>().death();
    }

}
