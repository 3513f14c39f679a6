/*
 * Scrolls a level strip sideways by mouse drag. Update calls NewSwipe each frame, which moves
 * levels by the pointer's horizontal motion since the previous frame, clamps its anchored x, and
 * shifts the background along with it. Swipe and MobileSwipe sort a whole press, made with the
 * mouse or the first touch, into up, down, left or right from its normalized start-to-end vector;
 * only Swipe moves levels.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour {

    public GameObject levels;
    public GameObject background;
    /// <summary>
    /// Two entries, the minimum and then the maximum for the anchored x of levels.
    /// </summary>
    public float[] clamp;
    public float multiplyer;

	void Start () {
        
	}
	
	
	void Update () {
        NewSwipe();
    }

    bool isDragging = false;
    Vector3 mouseLastFramePosition;
    public void NewSwipe()
    {
        
        if(Input.GetMouseButtonDown(0))
        {
            mouseLastFramePosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            isDragging = true;
        }
        
        if(isDragging)
        {
            // Viewport units run from 0 to 1 across the screen, so dragging across half its width
            // gives a distance.x of 0.5, which becomes a move of 0.5 * multiplyer.
            Vector3 distance = Camera.main.ScreenToViewportPoint(Input.mousePosition) - mouseLastFramePosition;
            mouseLastFramePosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            levels.transform.Translate(distance.x * multiplyer, 0, 0);

            Debug.Log(levels.GetComponent<RectTransform>().anchoredPosition);
            Vector3 pos = levels.GetComponent<RectTransform>().anchoredPosition;
            // Clamping after Translate takes back, in the same frame, any move past the bounds.
            pos.x = Mathf.Clamp(pos.x, clamp[0], clamp[1]);
            levels.GetComponent<RectTransform>().anchoredPosition = pos;

            // The background shift uses a fixed factor of 10 and is not clamped.
            background.transform.Translate(distance.x * 10, 0, 0);
        }
        if(Input.GetMouseButtonUp(0))
        {
            isDragging = false;
        }
    }

    bool singlePress;
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;

    public void Swipe()
    {
        if(Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if(Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            // After normalizing only the direction is left: a diagonal of (0.71, 0.71) passes both
            // the up and the right tests, and a press without movement passes none.
            currentSwipe.Normalize();

            if(currentSwipe.y > 0.5)
            {
                Debug.Log("up swipe");
            }
            if(currentSwipe.y < -0.5)
            {
                Debug.Log("down swipe");
            }
            if(currentSwipe.x < -0.5)
            {
                Debug.Log("left swipe");
                // A left swipe moves levels 5 units to the right, and a right swipe moves them 5
                // units to the left.
                levels.transform.Translate(5f, 0, 0);
            }
            if(currentSwipe.x > 0.5)
            {
                Debug.Log("right swipe");
                levels.transform.Translate(-5, 0, 0);
            }
        }
    }

    public void MobileSwipe()
    {
        if(Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if(t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }
            if(t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                currentSwipe.Normalize();

                // Here the thresholds are zero, so any nonzero component is logged, and nothing is
                // moved.
                if(currentSwipe.y > 0)
                {
                    Debug.Log("up swipe");
                }
                if(currentSwipe.y < 0)
                {
                    Debug.Log("down swipe");
                }
                if(currentSwipe.x < 0)
                {
                    Debug.Log("left swipe");
                }
                if(currentSwipe.x > 0)
                {
                    Debug.Log("right swipe");
                }
            }
        }
    }
}
