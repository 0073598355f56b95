/*
 * Animates the object in 2D over duration seconds, shaped by curve, from startPosition to the spot
 * where it was placed in the scene. Start takes the placed position as the end, can offset the
 * start from it, and jumps the object to the start. Update samples DeltaTime through Curve and
 * then calls Reverse. When time runs out without repeat, CompletionCallback fires and the
 * component removes itself. With repeat, jumpBack restarts from the start; otherwise Reverse swaps
 * the ends.
 */
using UnityEngine;
using UnityEngine.Events;

public class PositionTween : MonoBehaviour {
    [HideInInspector]
    public float startTime;
    private Vector2 finalPosition;
    
    public float delay;
    public float duration = 2f;
    public Vector2 startPosition;
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    public bool isRelative;
    public bool repeat;
    public bool jumpBack;
    public bool paused;

    private float pauseTime;

    public UnityEvent CompletionCallback = new UnityEvent();

    // Use this for initialization
    void Start () {        
        startTime = Time.time;
        // Stored as a Vector2, so z is dropped. Assigning Vector2 values to transform.position
        // later sets z to 0.
        finalPosition = transform.position;
        if (isRelative)
        {
            // If the object is placed at (3,1) with startPosition (-2,0), it starts at (1,1) and
            // moves to (3,1).
            startPosition = finalPosition + startPosition;
        }
        transform.position = startPosition;
    }

    // Update is called once per frame
    void Update () {
        if (!paused) {
            if (delay <= 0f)
            {
                transform.position = Curve(DeltaTime());
                Reverse();
            }
            else
            {
                delay = delay - Time.deltaTime;
                if (delay <= 0f)
                {
                    startTime = Time.time;
                    delay = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Reads transform.position at the time of the call, so the relative result depends on where
    /// the object is at that moment.
    /// </summary>
    public Vector3 calculateStartPosition()
    {
        if (isRelative)
        {
            return new Vector3 (startPosition.x, startPosition.y) + transform.position;
        } else
        {
            return startPosition;
        }
    }

    float DeltaTime()
    {
        float diff = Time.time - startTime;
        if(diff < duration)
        {
            // With duration 2, half a second after the start this returns 0.25.
            return diff / duration;
        } else
        {
            if (repeat == false)
            {

                //Callback on end
                if (CompletionCallback != null) {
                    CompletionCallback.Invoke();
                }

            	Destroy(this);
            }

            // Resetting startTime and returning 0 snaps the object to startPosition this frame.
            // The second DeltaTime call in Reverse then sees a fresh timer and returns 0, so no
            // swap happens.
            if (jumpBack)
            {
                startTime = Time.time;
                return 0f;
            }

            return 1f;
        }
    }


    void Reverse()
    {
        // With repeat, DeltaTime is called a second time here. Without jumpBack, it returns 1 at
        // the end, and this swap ping-pongs the endpoints.
        if(repeat == true && DeltaTime() == 1f)
        {
            Vector2 temp = finalPosition;
            finalPosition = startPosition;
            startPosition = temp;
            startTime = Time.time;
        }
    }

    Vector2 Curve(float delta)
    {        
        return (finalPosition - startPosition) * curve.Evaluate(delta) + startPosition;
    }


    public void Pause () {
        if (paused == false)
        {
            pauseTime = Time.time;
            paused = true;
        }
    }

    public void Resume () {
        if (paused)
        {
            // Moves startTime forward by the paused span. For example, start 10, pause at 11 and
            // resume at 15 gives a startTime of 14, so elapsed time is still 1.
            startTime = Time.time - (pauseTime - startTime);
            pauseTime = 0f;
            paused = false;
        }
    }
}
