/*
 * At start, numbers each active Node-tagged object by its index in the found array, from zero, and
 * stores that number in its pointScript id.
 */
using UnityEngine;

public class idAssignerScript : MonoBehaviour {
    GameObject[] nodes;

	// Use this for initialization
	void Start () {
        idSetting();
	}

    void idSetting()
    {
        nodes = GameObject.FindGameObjectsWithTag("Node");
        for (int index = 0; index < nodes.Length; index++)
        {
            nodes[index].GetComponent<pointScript>().id = index;
        }
    }
}
