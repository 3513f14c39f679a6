/*
 * Drives the level selection screen. Start applies the Sound setting and hides the first Locker
 * entries of locked. On each physics step, slideStrip moves the button strip left by 10 units
 * until the furthest unlocked level's offset is reached, and Escape loads scene 0. buttFunc calls
 * aids.admobADS and then stores two values. Level holds the animal target that scoreScript reads,
 * and Wave holds the level number that victory compares with Locker. It then loads scene 2 for
 * levels 1 to 5, scene 3 for levels 6 to 10 and scene 4 for levels 11 to 15.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelSelectionScript : MonoBehaviour
{
    public GameObject sound;
    public GameObject buttonHolder;
    public GameObject[] locked;
    public int maxLevels;
    public adsManagerScript aids;
    /// <summary>
    /// Stays true until the strip has reached its target; after that, sliding stops for the rest of
    /// the screen's life.
    /// </summary>
    bool startCheck = true;


    // Use this for initialization 
    void Start()
    {
        //sound
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
            sound.SetActive(true);
        else
            sound.SetActive(false);

        //locking
        int locker = PlayerPrefs.GetInt("Locker", 1);
        // Caps the count at maxLevels. With maxLevels 15, a stored Locker of 16 gives 15, so 15
        // entries are hidden.
        if (locker > maxLevels - 1)
            locker = maxLevels;
        for (int index = 0; index < locker; index++)
        {
            locked[index].SetActive(false);
        }
    }

    void FixedUpdate()
    {
        slideStrip();
        if (Input.GetKey(KeyCode.Escape))
            Application.LoadLevel(0);
    }

    void slideStrip()
    {
        if (startCheck) //method in start to move panel
        {
            int locker = PlayerPrefs.GetInt("Locker", 1);
            // Zero-based index of the highest unlocked level. At 0 only the first level is open,
            // so no scroll is needed. Above maxLevels - 1 the scroll is also skipped.
            locker = locker - 1;

            if (locker > maxLevels - 1 || locker == 0)
            {
                startCheck = false;
            }
            else
            {
                // The target x offset is 400 units per level index. Example: Locker 4 gives index
                // 3 and a target of -1200, and the strip moves left until its anchoredPosition.x
                // is no longer above that.
                int position = locker * 400;
                position = -position;
                if (buttonHolder.GetComponent<RectTransform>().anchoredPosition.x > position)
                    buttonHolder.transform.Translate(-10, 0, 0);
                else
                    startCheck = false;
            }
            
        }
    }

    public void buttFunc(string name)
    {
        //ad
        aids.admobADS();

        if (name == "Level 1")
        {
            // Level 1 needs 2 animals; the later levels ask for 3 up to 15.
            PlayerPrefs.SetInt("Level", 2);
            PlayerPrefs.SetInt("Wave", 1);
            Application.LoadLevel(2);
        }
        else if (name == "Level 2")
        {
            PlayerPrefs.SetInt("Level", 3);
            PlayerPrefs.SetInt("Wave", 2);
            Application.LoadLevel(2);
        }
        else if (name == "Level 3")
        {
            PlayerPrefs.SetInt("Level", 5);
            PlayerPrefs.SetInt("Wave", 3);
            Application.LoadLevel(2);
        }
        else if (name == "Level 4")
        {
            PlayerPrefs.SetInt("Level", 5);
            PlayerPrefs.SetInt("Wave", 4);
            Application.LoadLevel(2);
        }

        else if (name == "Level 5")
        {
            PlayerPrefs.SetInt("Level", 6);
            PlayerPrefs.SetInt("Wave", 5);
            Application.LoadLevel(2);
        }

        //scene2
        else if (name == "Level 6")
        {
            PlayerPrefs.SetInt("Level", 7);
            PlayerPrefs.SetInt("Wave", 6);
            Application.LoadLevel(3);
        }

        else if (name == "Level 7")
        {
            PlayerPrefs.SetInt("Level", 9);
            PlayerPrefs.SetInt("Wave", 7);
            Application.LoadLevel(3);
        }

        else if (name == "Level 8")
        {
            PlayerPrefs.SetInt("Level", 10);
            PlayerPrefs.SetInt("Wave", 8);
            Application.LoadLevel(3);
        }

        else if (name == "Level 9")
        {
            PlayerPrefs.SetInt("Level", 10);
            PlayerPrefs.SetInt("Wave", 9);
            Application.LoadLevel(3);
        }

        else if (name == "Level 10")
        {
            PlayerPrefs.SetInt("Level", 15);
            PlayerPrefs.SetInt("Wave", 10);
            Application.LoadLevel(3);
        }

        //scene3
        else if (name == "Level 11")
        {
            PlayerPrefs.SetInt("Level", 15);
            PlayerPrefs.SetInt("Wave", 11);
            Application.LoadLevel(4);
        }

        else if (name == "Level 12")
        {
            PlayerPrefs.SetInt("Level", 15);
            PlayerPrefs.SetInt("Wave", 12);
            Application.LoadLevel(4);
        }

        else if (name == "Level 13")
        {
            PlayerPrefs.SetInt("Level", 15);
            PlayerPrefs.SetInt("Wave", 13);
            Application.LoadLevel(4);
        }

        else if (name == "Level 14")
        {
            PlayerPrefs.SetInt("Level", 15);
            PlayerPrefs.SetInt("Wave", 14);
            Application.LoadLevel(4);
        }

        else if (name == "Level 15")
        {
            PlayerPrefs.SetInt("Level", 15);
            PlayerPrefs.SetInt("Wave", 15);
            Application.LoadLevel(4);
        }

    }
}
