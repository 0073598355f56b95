/*
 * Pushes the object away from a pointer that comes close to it, and brings it home once the
 * pointer moves far enough off or is released. TrackInput maps touch or mouse events to the
 * handle* calls. handleTouchMove measures the distance to the pointer and switches between
 * Escaping and Returning, and Update moves the object according to that state. The home position
 * captured in Start anchors both the escape target and the return.
 */
using UnityEngine;

public class FingerRepulse : MonoBehaviour {
    /// <summary>
    /// Radius that starts an escape. The pointer must then get past twice this distance to end it,
    /// which stops the state from flickering at the edge.
    /// </summary>
    public float distance = 1f;
    /// <summary>
    /// Scales both how far the target is pushed and how fast the object moves toward it.
    /// </summary>
    public float fear = 2f;
    public float returningSpeed = 1f;

    private State currentState;
    private Vector3 initialPosition;
    private Vector3 fingerPosition;
    private bool paused;

    enum State
    {
        Idle = 0,
        Escaping,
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
                case State.Escaping:
                    // Target is home plus the pointer-to-object offset scaled by fear. With home
                    // (0,0), object (0.5,0), pointer (0,0) and fear 2, it is (1,0). As the object
                    // moves out the offset grows, so the target keeps receding until the state
                    // changes.
                    Vector2 fearedPos = initialPosition + (transform.position - fingerPosition) * fear;
                    // Visible in the Scene view only; it has no effect on movement.
                    Debug.DrawLine(transform.position, fearedPos, Color.red);
                    transform.position = Vector2.Lerp(transform.position, fearedPos, Time.deltaTime * fear);
                    break;

                case State.Idle:
                    break;

                case State.Returning:
                    transform.position = Vector2.Lerp(transform.position, initialPosition, Time.deltaTime * returningSpeed);

                    // The 0.01 threshold is what ends Returning, since the Lerp alone never lands
                    // exactly on the start.
                    if (Vector2.Distance(transform.position, initialPosition) < 0.01f)
                    {
                        currentState = State.Idle;
                    }
                    break;
            }
        }
    }

    void TrackInput () {

        // Only the first touch is read, one handler per frame.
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
            // While the button is held, handleTouchMove runs every frame even if the mouse is
            // still, so the distance check is redone as the object moves.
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
        // Pressing only records the pointer; whether to escape is decided on movement.
        fingerPosition = Camera.main.ScreenToWorldPoint(pos);

    }

    void handleTouchMove(Vector2 pos)
    {
        fingerPosition = Camera.main.ScreenToWorldPoint(pos);

        float distToMyBall = Vector2.Distance(transform.position, fingerPosition);
        // With distance 1: under 1 starts Escaping, between 1 and 2 keeps the current state, and
        // over 2 while Escaping starts Returning.
        if (distToMyBall < distance)
        {
            
            currentState = State.Escaping;
        }
        else
        {
            if (currentState == State.Escaping && distToMyBall > distance * 2f) {
                currentState = State.Returning;
            }
        }
    }

    void handleTouchEnd(Vector2 pos)
    {
        // Releasing always sends the object home.
        currentState = State.Returning;
    }

    public void Pause () {
        paused = true;
    }

    public void Resume () {
        paused = false;
    }
}
