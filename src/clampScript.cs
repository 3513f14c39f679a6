/*
 * Keeps the object inside a cube of half-width limit around the position it has one second after
 * Start. The coroutine records that position and clears stopper. Until then FixedUpdate leaves the
 * object alone; after that it clamps each axis on every physics step.
 */
using UnityEngine;
using System.Collections;

public class clampScript : MonoBehaviour
{

    public float limit;
    public Vector3 originalPosition;
    private Vector3 clampedPosition;
    bool stopper = true;

    void Start()
    {
        StartCoroutine(afterEarth());
    }

    IEnumerator afterEarth()
    {
        yield return new WaitForSeconds(1);
        originalPosition = this.transform.position;
        stopper = false;
    }

    void FixedUpdate()
    {

        if (stopper == false)
        {
            clampedPosition = this.transform.position;
            // Example: with originalPosition.x 10 and limit 2, an x of 13 becomes 12 and an x of 9
            // is left at 9.
            clampedPosition.x = Mathf.Clamp(this.transform.position.x, originalPosition.x - limit, originalPosition.x + limit);
            clampedPosition.y = Mathf.Clamp(this.transform.position.y, originalPosition.y - limit, originalPosition.y + limit);
            clampedPosition.z = Mathf.Clamp(this.transform.position.z, originalPosition.z - limit, originalPosition.z + limit);
            this.transform.position = clampedPosition;
        }
    }
}
