/*
 * Runs the main menu. Start restores the saved Sound preference into the on and off icons and the
 * sound object. While Escape is held, FixedUpdate opens quitBox. buttFunc loads the level
 * selection scene, opens store pages, toggles sound or handles the quit prompt.
 */
using UnityEngine;

public class mainMenuScript : MonoBehaviour {
    public GameObject sON;
    public GameObject sOFF;
    public GameObject sound;
    public GameObject quitBox;
    public adsManagerScript aids;

	// Use this for initialization
	void Start () {
        quitBox.SetActive(false);
        //sound
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            sON.SetActive(true);
            sOFF.SetActive(false);
            sound.SetActive(true);
        }
        else
        {
            sON.SetActive(false);
            sOFF.SetActive(true);
            sound.SetActive(false);
        }
	}

    void FixedUpdate()
    {
        // GetKey is true on every step the key is held, so quitBox is reactivated each step, which
        // has no further effect.
        if (Input.GetKey(KeyCode.Escape))
            quitBox.SetActive(true);
    }

    public void buttFunc(string name)
    {
        if (name == "Play")
            Application.LoadLevel(1);

        else if (name == "More")
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

        else if (name == "Rate")
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.huntinggame");

        else if (name == "Sound On")
        {
            // Sound On is the icon shown while sound is on, so pressing it mutes sound and stores
            // 0. Sound Off does the reverse and stores 1. The menu scripts' Start methods read
            // this key with a default of 1.
            PlayerPrefs.SetInt("Sound",0);
            sound.SetActive(false);
            sON.SetActive(false);
            sOFF.SetActive(true);
        }

        else if (name == "Sound Off")
        {
            PlayerPrefs.SetInt("Sound", 1);
            sound.SetActive(true);
            sON.SetActive(true);
            sOFF.SetActive(false);
        }

        else if (name == "Yes")
            Application.Quit();

        else if (name == "No")
        {
            // Declining to quit calls aids.admobADS before the prompt is hidden.
            aids.admobADS();
            quitBox.SetActive(false);
        }

        else if (name == "Link")
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");

        
    }
}
