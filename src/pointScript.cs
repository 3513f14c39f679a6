/*
 * Acts as a navigation node. For three seconds after start its Rigidbody behaves normally. Then it
 * is stopped, loses gravity, becomes kinematic and gets a trigger BoxCollider. When a
 * Janwar-tagged collider enters it, the node plays that object's AudioSource if there is one. It
 * then calls reload on the object's AI script, or passes neighbours to reloadNew.
 */
using UnityEngine;
using System.Collections;

public class pointScript : MonoBehaviour
{
    /// <summary>
    /// Written by idAssignerScript at start from this node's index in its tag search.
    /// </summary>
    public int id;
    public GameObject[] neighbours;
    public bool forTestingPurposes = true;

    void Start()
    {
        StartCoroutine(triggerer());
    }

    IEnumerator triggerer()
    {
        // The delay gives the node time to settle under physics before it is fixed in place.
        yield return new WaitForSeconds(3);
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<BoxCollider>().isTrigger = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // A Janwar-tagged collider carries ArtificialIntelligenceScript when forTestingPurposes is set,
        // else ArtificialIntelligenceScript2, which is handed this node's neighbours.
        if (other.tag == "Janwar")
        {
            if (other.GetComponent<AudioSource>())
                other.GetComponent<AudioSource>().Play();

            if (forTestingPurposes)
            {
                other.gameObject.GetComponent<ArtificialIntelligenceScript>().reload();
            }
            else
                other.gameObject.GetComponent<ArtificialIntelligenceScript2>().reloadNew(neighbours);
        }
    }
}
