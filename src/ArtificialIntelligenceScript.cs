/*
 * Moves an enemy from a random spawner along tagged waypoint nodes, and chases the player once
 * close enough. Start places it and picks the nearest node through reload1; FixedUpdate calls
 * attackMode and then steps toward currentNode. The public reload picks the next node: while
 * roaming it takes the nearest node not yet in previousNodes, and while attacking it also weighs
 * how far the player is. previousNodes holds pointScript ids of visited nodes and is shared by all
 * three node pickers. A bullet or player collision sets maut, which stops all movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArtificialIntelligenceScript : MonoBehaviour {

    public GameObject player;
    public float speed;
    bool attack;
    public float attackDist;
    GameObject[] nodes, paths;
    GameObject currentNode;
    /// <summary>
    /// Ids of visited nodes, newest last; a node whose id is in this list is skipped when the next
    /// node is picked.
    /// </summary>
    public List<int> previousNodes = new List<int>();
    /// <summary>
    /// Set on either kind of death; it blocks movement and any further collision handling.
    /// </summary>
    bool maut = false;

    void Start () {
        player = GameObject.FindGameObjectWithTag("Player");

        GameObject[] spawners = GameObject.FindGameObjectsWithTag("Spawner");

        // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can be
        // chosen.
        int objIndex = Random.Range(0, spawners.Length);

        transform.position = spawners[objIndex].transform.position;

        nodes = GameObject.FindGameObjectsWithTag("Node");
        reload1();

    }

    void FixedUpdate()
    {
        attackMode();
        if(!maut)
        {
            if(!attack)
            {
                transform.LookAt(currentNode.transform);
                // speed is a distance per fixed step, and MoveTowards stops exactly on the target
                // rather than overshooting it.
                transform.position = Vector3.MoveTowards(transform.position, currentNode.transform.position, speed);
            }
            if(attack)
            {
                transform.LookAt(currentNode.transform);
                GetComponent<Animation>().Play("run");
                // The step is doubled while attacking, and currentNode may be the player object
                // itself.
                transform.position = Vector3.MoveTowards(transform.position, currentNode.transform.position, speed * 2);
            }
        }
        
    }

    //pralenkam distanci
    void attackMode()
    {
        // This is checked every step but acts only once, since nothing here sets attack back to
        // false.
        if(!attack && Vector3.Distance(player.transform.position, transform.position) < attackDist)
        {
            Debug.Log(Vector3.Distance(player.transform.position, transform.position) + ":Attack!!");
            attack = true;
            // Keeps only the newest visited id so the attack search can reuse the other nodes;
            // Start has already added one id, so the list is not empty here.
            int last = previousNodes[previousNodes.Count - 1];
            previousNodes.Clear();
            previousNodes.Add(last);
        }   
    }
    

    public void reload1()
    {
        float currentDistance = Mathf.Infinity;
        int indexOfNextNode = 0; 
        for(int i = 0; i < nodes.Length; i++)
        {
            // Strict less-than keeps the first of equally near nodes.
            if(Vector3.Distance(transform.position, nodes[i].transform.position) < currentDistance )
            {
                indexOfNextNode = i;
                currentDistance = Vector3.Distance(transform.position, nodes[i].transform.position);
            } 
        }

            previousNodes.Add(nodes[indexOfNextNode].GetComponent<pointScript>().id);
            currentNode = nodes[indexOfNextNode];
    }

    public void reload()
    {
        ifAttackIsTrue();
        ifAttackIsFalse();
    }

    /// <summary>
    /// Picks the nearest unvisited node, then heads for it only if it is no farther from
    /// currentNode than the player is; otherwise the target becomes the player. For example, with
    /// the candidate 3 units from currentNode and the player 5 away, the candidate is taken and
    /// recorded. If every id is already visited, the index stays 0 and node 0 is used.
    /// </summary>
    void ifAttackIsTrue()
    {
         if(attack)
        {
            float currentDistance = Mathf.Infinity;
            int indexOfNextNode = 0; 
            for(int i = 0; i < nodes.Length; i++)
            {
                int id = nodes[i].GetComponent<pointScript>().id;
                // Using <= lets the later of equally near nodes win.
                if(previousNodes.Contains(id) == false)
                if(Vector3.Distance(transform.position, nodes[i].transform.position) <= currentDistance )
                {
                    indexOfNextNode = i;
                    currentDistance = Vector3.Distance(transform.position, nodes[i].transform.position);
                } 
            }

            float nextNodeToCurrent = Vector3.Distance(nodes[indexOfNextNode].transform.position, currentNode.transform.position);
            float currentToPlayer = Vector3.Distance(currentNode.transform.position, player.transform.position);

            Debug.Log("D1: " + nextNodeToCurrent + " " + "D2:" + currentToPlayer);
            if(nextNodeToCurrent <= currentToPlayer)
            {
                previousNodes.Add(nodes[indexOfNextNode].GetComponent<pointScript>().id);
                currentNode = nodes[indexOfNextNode];
            }
            else
            {
                currentNode = player;
            }

        }
    }
    void ifAttackIsFalse()
    {
        if(!attack)
        {
            // Once more than five ids are stored, only the one at index 5 is kept; with one id
            // added per call, that is the newest, and the other nodes become selectable again.
            if(previousNodes.Count > 5)
            {
                int last = previousNodes[5];
                previousNodes.Clear();
                previousNodes.Add(last);
            }
            float currentDistance = Mathf.Infinity;
            int indexOfNextNode = 0; 
            for(int i = 0; i < nodes.Length; i++)
            {
                int id = nodes[i].GetComponent<pointScript>().id;
                if(previousNodes.Contains(id) == false)
                if(Vector3.Distance(transform.position, nodes[i].transform.position) < currentDistance )
                {
                    indexOfNextNode = i;
                    currentDistance = Vector3.Distance(transform.position, nodes[i].transform.position);
                } 
            }

            previousNodes.Add(nodes[indexOfNextNode].GetComponent<pointScript>().id);
            currentNode = nodes[indexOfNextNode];
        }
    }

    IEnumerator death()
    {
        yield return new WaitForSeconds(2.0f);
        Destroy(gameObject);
    }

    void OnCollisionEnter(Collision other)
    {
        // The maut check lets only the first collision count, so one enemy adds to the score at
        // most once.
        if(!maut && other.gameObject.tag == "Bullet")
        {
            Debug.Log(other.gameObject.name);
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            GetComponent<Animation>().Play("death");
            GameObject go = GameObject.FindGameObjectWithTag("Manager");
            go.GetComponent<scoreScript>().increment();
            maut = true;
            // Destroys the object two seconds later, which leaves time for the death animation.
            StartCoroutine(death());
        }
        else if(!maut && other.gameObject.tag == "Player")
        {
            maut = true;
            GameObject go = GameObject.FindGameObjectWithTag("Manager");
            go.GetComponent<inGameMenuScript>().death();
        }    
        
    }

    
}
