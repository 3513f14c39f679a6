/*
 * Sets up a round and then spawns animals on a timer. Start turns on one random Starter-tagged
 * object and moves the Player to it. It also deactivates each active Janwar-tagged object so that
 * these serve as spawn templates. Every difficulty seconds, FixedUpdate clones a random template
 * and activates the clone. canSpawn stops this once maxAnimalCount Janwar-tagged objects are
 * active.
 */
using UnityEngine;

public class gameEngineScript : MonoBehaviour {
    GameObject[] animals;
    GameObject[] starters;
    GameObject player;
    GameObject spawnedAnimal;
    GameObject[] liveAnimals;
    public int maxAnimalCount = 5;
    public float difficulty;
    float timer;

	// Use this for initialization
	void Start () {
	    //find starters
        starters = GameObject.FindGameObjectsWithTag("Starter");
        for (int index = 0; index < starters.Length; index++)
        {
            starters[index].SetActive(false);
        }

        // An integer Random.Range excludes the upper bound, so with 3 starters rndStarter is 0, 1
        // or 2.
        int rndStarter = Random.Range(0, starters.Length);
        Debug.Log(starters.Length + " | " + rndStarter);

        starters[rndStarter].SetActive(true);

        player = GameObject.FindGameObjectWithTag("Player");
        player.transform.position = starters[rndStarter].transform.position;

        //find animals
        animals = GameObject.FindGameObjectsWithTag("Janwar");
        for (int index = 0; index < animals.Length; index++)
        {
            animals[index].SetActive(false);
        }

        // difficulty is the spawn interval in seconds, so the first spawn check comes that long
        // after Start.
        timer = Time.time + difficulty;
	}
	
	void FixedUpdate () {
        if (timer < Time.time)
        {
            if (canSpawn())
            {
                int rndAnimal = Random.Range(0, animals.Length);
                spawnedAnimal = Instantiate(animals[rndAnimal]);
                spawnedAnimal.SetActive(true);
            }
            // The timer restarts even when nothing spawned, so while the field is full each retry
            // waits a full interval.
            timer = Time.time + difficulty;
        }
	}

    private bool canSpawn()
    {
        // FindGameObjectsWithTag returns only active objects. The deactivated templates are
        // therefore not counted, only the live clones.
        liveAnimals = GameObject.FindGameObjectsWithTag("Janwar");
        // No spawn once maxAnimalCount animals are live.
        if (liveAnimals.Length >= maxAnimalCount)
            return false;
        else
            return true;
    }

}
