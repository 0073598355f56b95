/*
 * Makes the object drift toward the first touch or the mouse pointer while it is held, then glide
 * back to where it started once released. Each frame TrackInput turns touch phases or mouse button
 * events into the handle* calls, which set the state and the world-space target, and Update then
 * eases the position according to that state. Start must run first so the home position is
 * recorded. Pause and Resume only gate Update, so presses made during a pause are never seen.
 */
using UnityEngine;

public class FingerFollower : MonoBehaviour {

    /// <summary>
    /// Multiplies Time.deltaTime to give the Lerp fraction per frame: at 2 and 60 fps, about 3.3%
    /// of the remaining gap is closed each frame.
    /// </summary>
    public float attraction = 2f;
    public float returningSpeed = 1f;

    /// <summary>
    /// Starts as Idle, the enum's 0 value, until the first press.
    /// </summary>
    private State currentState;
    private Vector3 initialPosition;
    private Vector3 fingerPosition;
    private bool paused;

    enum State
    {
        Idle = 0,
        Following,
        Returning
    }

    // Use this for initialization
    void Start () {
        initialPosition = transform.position;        
    }
	
	// Update is called once per frame
	void Update () {

        if (!paused) {
            TrackInput();

            switch (currentState)
            {
                case State.Following:
                    // A frame-scaled Lerp shrinks the gap by the same fraction each frame and
                    // never fully closes it, so Following has no end condition of its own. The
                    // Vector2 result sets z to 0.
                    transform.position = Vector2.Lerp(transform.position, fingerPosition, Time.deltaTime * attraction);
                    break;

                case State.Idle:
                    break;

                case State.Returning:
                    transform.position = Vector2.Lerp(transform.position, initialPosition, Time.deltaTime * returningSpeed);

                    // The 0.01 threshold is what ends Returning, since the exponential approach
                    // alone would never reach the start exactly.
                    if (Vector2.Distance(transform.position, initialPosition) < 0.01f)
                    {
                        currentState = State.Idle;
                    }
                    break;
            }
        }
    }

    void TrackInput () {

        // Only the first touch is read, and the else-if chain calls at most one handler per frame;
        // Stationary and Canceled phases call nothing.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            handleTouchStart(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
        }
        else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            handleTouchMove(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
        }
        else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            handleTouchEnd(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
        }

        // Mouse input
        if (Input.touchCount == 0) 
        {
            if (Input.GetMouseButtonDown(0))
            {
                handleTouchStart(Input.mousePosition);
            }

            if (Input.GetMouseButton(0))
            {
                handleTouchMove(Input.mousePosition);
            }

            if (Input.GetMouseButtonUp(0))
            {
                handleTouchEnd(Input.mousePosition);
            }
        }
    }


    void handleTouchStart (Vector2 pos)
    {
        currentState = State.Following;
        // Only x and y of this point matter, because Update interpolates in 2D.
        fingerPosition = Camera.main.ScreenToWorldPoint(pos);

    }

    void handleTouchMove(Vector2 pos)
    {
        fingerPosition = Camera.main.ScreenToWorldPoint(pos);
    }

    void handleTouchEnd(Vector2 pos)
    {
        // Release starts the return even from Idle; the position is not used.
        currentState = State.Returning;
    }

    public void Pause () {
        paused = true;
    }

    public void Resume () {
        paused = false;
    }
}
