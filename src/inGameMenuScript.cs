/*
 * Runs the in-game menu buttons and the end-of-round sequences. death and victory write the score
 * from the scoreScript on this object into finalScore and then start maut. maut moves the second
 * camera to the first camera's pose, waits 1.5 seconds and calls aids.unityVideoAds. It then slows
 * time almost to a stop, disables the player and shows quitBox. victory also raises the stored
 * Locker count when the Wave just won equals it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class inGameMenuScript : MonoBehaviour {
    public Text finalScore;
    public GameObject pehlaCamera;
    public GameObject dusraCamera;
    public GameObject pauseBox;
    public GameObject quitBox;
    public GameObject pauseButt;
    public GameObject player;
    public GameObject scratches;
    public GameObject victoryImage;
    public GameObject sound;
    public adsManagerScript aids;

	// Use this for initialization
	void Start () {
	    //sound
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
            sound.SetActive(true);
        else
            sound.SetActive(false);

        // Resets time scale, which a pause or round end before a scene reload may have left near
        // zero.
        Time.timeScale = 1.0f;
        pauseBox.SetActive(false);
        quitBox.SetActive(false);
        scratches.SetActive(false);
        victoryImage.SetActive(false);
	}

    public void buttFunc(string name)
    {
        if(name == "Pause")
        {
            player.SetActive(false);
            pauseBox.SetActive(true);
            pauseButt.SetActive(false);
            // A tiny time scale rather than zero nearly freezes play, and disabling the player
            // stops its scripts.
            Time.timeScale = 0.0001f;
        }

        else if(name == "Resume")
        {
            Time.timeScale = 1.0f;
            player.SetActive(true);
            pauseBox.SetActive(false);
            pauseButt.SetActive(true);           
        }

        else if (name == "Replay")
        {
            Time.timeScale = 1.0f;
            // Time is restored before loading so that the reloaded scene does not start slowed.
            Application.LoadLevel(Application.loadedLevelName);
        }

        else if (name == "Menu")
        {
            aids.admobADS();
            Time.timeScale = 1.0f;
            Application.LoadLevel(1);
        }

        else if (name == "Rate")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.huntinggame");
        }

    }

    public void death()
    {
        finalScore.text = "Final Score : " + gameObject.GetComponent<scoreScript>().score.ToString();
        scratches.SetActive(true);
        StartCoroutine(maut());
    }

    public void victory()
    {
        int locker = PlayerPrefs.GetInt("Locker", 1);
        int lvl = PlayerPrefs.GetInt("Wave", 1);
        Debug.Log(locker+"|"+ lvl);
        
        // Example: with Locker 3 and Wave 3, Locker becomes 4, which unlocks the next level;
        // winning Wave 2 again leaves Locker at 3.
        if (lvl == locker)
        {
            locker = locker + 1;
            PlayerPrefs.SetInt("Locker", locker);
            locker = PlayerPrefs.GetInt("Locker");
            Debug.Log(locker + "|" + lvl);
        }

        finalScore.text = "Final Score : " + gameObject.GetComponent<scoreScript>().score.ToString();
        victoryImage.SetActive(true);
        StartCoroutine(maut());
    }

    IEnumerator maut()
    {
        dusraCamera.transform.position = pehlaCamera.transform.position;
        dusraCamera.transform.rotation = pehlaCamera.transform.rotation;
        dusraCamera.SetActive(true);      
        // This wait runs at normal speed because time is slowed only after it.
        yield return new WaitForSeconds(1.5f);

        //unity ad
        aids.unityVideoAds();

        Time.timeScale = 0.0001f;

        pauseButt.SetActive(false);
        player.SetActive(false);
        quitBox.SetActive(true);
    }
	
}
