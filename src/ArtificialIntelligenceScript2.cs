/*
 * Drives a waypoint-following enemy that moves once per rendered frame and turns smoothly toward
 * its target instead of snapping to it. Start places it at a random spawner and picks the nearest
 * node through reload1; Update checks the attack distance, rotates with rotator and steps toward
 * currentNode. The next target is set from outside, either through reload, which searches every
 * node and keeps a visit history in previousNodes, or through reloadNew, which chooses from a
 * given neighbour array. A collision with a bullet or the player sets maut and ends movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArtificialIntelligenceScript2 : MonoBehaviour {

    public GameObject player;
    public float speed;
    bool attack;
    public float attackDist;
    GameObject[] nodes, paths;
    GameObject currentNode;
    public List<int> previousNodes = new List<int>();
    /// <summary>
    /// This is scaled by Time.deltaTime, so each frame turns that small fraction of the remaining
    /// angle, and turning slows as the enemy nears the target direction.
    /// </summary>
    public float rotSpeed = 0.5f;
    bool maut = false;

    void Start () {
        player = GameObject.FindGameObjectWithTag("Player");

        GameObject[] spawners = GameObject.FindGameObjectsWithTag("Spawner");

        int objIndex = Random.Range(0, spawners.Length);

        transform.position = spawners[objIndex].transform.position;

        nodes = GameObject.FindGameObjectsWithTag("Node");
        reload1();

    }

    void Update()
    {
        attackMode();
        if(!maut)
        {
            if(!attack)
            {
                rotator();
                // Kinematic, so the physics engine does not push the body while the script moves
                // the transform directly.
                GetComponent<Rigidbody>().isKinematic = true;
                // Moves at most speed units per frame.
                transform.position = Vector3.MoveTowards(transform.position, currentNode.transform.position, speed);
            }
            if(attack)
            {
                rotator();
                GetComponent<Animation>().Play("run");
                GetComponent<Rigidbody>().isKinematic = true;
                transform.position = Vector3.MoveTowards(transform.position, currentNode.transform.position, speed * 2);
            }
        }
        
    }

    /// <summary>
    /// Turns only around the vertical axis; if the target is directly above or below, direction is zero
    /// and LookRotation gets a zero vector.
    /// </summary>
    void rotator()
    {
        Vector3 direction = currentNode.transform.position - transform.position;
        // Zeroing y keeps the enemy upright when the target is higher or lower than it.
        direction.y = 0;
        Quaternion rotation = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, rotSpeed * Time.deltaTime);
    }
    //pralenkam distanci
    void attackMode()
    {
        if(!attack && Vector3.Distance(player.transform.position, transform.position) < attackDist)
        {
            attack = true;
            // Keeps only the newest visited id so the attack search can revisit the other nodes;
            // reload1 has already added one id in Start, so the list is not empty here.
            int last = previousNodes[previousNodes.Count - 1];
            previousNodes.Clear();
            previousNodes.Add(last);
        }
        
    }

    /// <summary>
    /// While attacking, it takes the nearest neighbour and heads for it unless the player is closer
    /// to currentNode than that neighbour is. For example, a neighbour 4 units from currentNode
    /// with the player 2 away sends the enemy straight at the player. While roaming, a random
    /// neighbour is chosen and previousNodes is left untouched.
    /// </summary>
    public void reloadNew(GameObject[] neighbours)
    {
        if(attack)
        {
            int indexOfNextNode = 0;
            float currentDistance = Mathf.Infinity;
            // Finds the nearest neighbour and heads for it.
            for(int i = 0; i < neighbours.Length; i++)
            {
                // Unlike the search over all nodes, ids already in previousNodes are not excluded
                // here, and strict less-than keeps the earlier of equally near neighbours.
                if(Vector3.Distance(transform.position, neighbours[i].transform.position) < currentDistance)
                {
                    indexOfNextNode = i;
                    currentDistance = Vector3.Distance(transform.position, neighbours[i].transform.position);
                }
            }
            float nextNodeToCurrent = Vector3.Distance(neighbours[indexOfNextNode].transform.position, currentNode.transform.position);
            float currentToPlayer = Vector3.Distance(currentNode.transform.position, player.transform.position);
            if(nextNodeToCurrent <= currentToPlayer)
            {
                previousNodes.Add(neighbours[indexOfNextNode].GetComponent<pointScript>().id);
                currentNode = neighbours[indexOfNextNode];
            }
            else
            {
                currentNode = player;
            }
        }
        else
        {
            int objIndex = Random.Range(0, neighbours.Length);
            currentNode = neighbours[objIndex];
        }
        
    }

    //Kad ģenerē. Tikai viens cikls.
    public void reload1()
    {
        // Takes the nearest node overall, visited or not, and records its id so that attackMode
        // always finds at least one entry.
        float currentDistance = Mathf.Infinity;
        int indexOfNextNode = 0; 
        for(int i = 0; i < nodes.Length; i++)
        {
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

    void ifAttackIsTrue()
    {
         // This is the same nearest-unvisited search as in the roaming branch, but ties go to the
         // later node through <=, and if every id is already visited node 0 is used.
         if(attack)
        {
            float currentDistance = Mathf.Infinity;
            int indexOfNextNode = 0; 
            for(int i = 0; i < nodes.Length; i++)
            {
                int id = nodes[i].GetComponent<pointScript>().id;
                if(previousNodes.Contains(id) == false)
                if(Vector3.Distance(transform.position, nodes[i].transform.position) <= currentDistance )
                {
                    indexOfNextNode = i;
                    currentDistance = Vector3.Distance(transform.position, nodes[i].transform.position);
                } 
            }

            float nextNodeToCurrent = Vector3.Distance(nodes[indexOfNextNode].transform.position, currentNode.transform.position);
            float currentToPlayer = Vector3.Distance(currentNode.transform.position, player.transform.position);
            // Heads to the node only if it is no farther from currentNode than the player is:
            // distances of 3 versus 5 pick the node, while 6 versus 5 switch the target to the
            // player.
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
            // With one id added per call, index 5 is the newest once the count passes five, so the
            // rest of the history is released.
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
        // Switching off the box collider stops later bullet contacts from reaching this handler
        // and scoring again during the two-second delay.
        if(other.gameObject.tag == "Bullet")
        {
            Debug.Log(other.gameObject.name);
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            GetComponent<Animation>().Play("death");
            GameObject go = GameObject.FindGameObjectWithTag("Manager");
            go.GetComponent<scoreScript>().increment();
            maut = true;
            GetComponent<BoxCollider>().enabled = false;
            
            StartCoroutine(death());
        }
        else if(other.gameObject.tag == "Player")
        {
            print("gameover");
            // Hands the body back to physics now that maut has stopped the scripted movement.
            GetComponent<Rigidbody>().isKinematic = false;
            maut = true;
            GameObject go = GameObject.FindGameObjectWithTag("Manager");
            go.GetComponent<inGameMenuScript>().death();
        }
    }
}
