/*
 * Animates the object in x and y from startPosition to the spot where it was placed, over duration
 * and shaped by curve, while keeping z at fixedZ. Start takes the placed position as the end and
 * can offset the start from it. Update samples DeltaTime through Curve and then calls Reverse.
 * Without repeat, the end fires CompletionCallback and removes the component. With repeat,
 * jumpBack restarts from the start and clears the TrailRenderer so the jump leaves no trail;
 * otherwise Reverse swaps the ends.
 */
using UnityEngine;
using UnityEngine.Events;

public class TutorialPositionTween : MonoBehaviour {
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
    /// <summary>
    /// Z coordinate applied to every position set in Update.
    /// </summary>
    public int fixedZ;

    private float pauseTime;

    public UnityEvent CompletionCallback = new UnityEvent();

    // Use this for initialization
    void Start () {        
        startTime = Time.time;
        finalPosition = transform.position;
        if (isRelative)
        {
            // If the object is placed at (3,1) with startPosition (-2,0), it starts at (1,1) and
            // moves to (3,1).
            startPosition = finalPosition + startPosition;
        }
        // This first placement converts from Vector2, so z is 0 until Update applies fixedZ.
        transform.position = startPosition;
    }

    // Update is called once per frame
    void Update () {
        if (!paused) {
            if (delay <= 0f)
            {
                Vector2 pos = Curve(DeltaTime());
                transform.position = new Vector3(pos.x, pos.y, fixedZ);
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

    public Vector3 calculateStartPosition()
    {
        if (isRelative)
        {
            return new Vector3(startPosition.x, startPosition.y) + transform.position;
        }
        else
        {
            return startPosition;
        }
    }

    float DeltaTime()
    {
        float diff = Time.time - startTime;
        if (diff < duration)
        {
            // With duration 2, half a second after the start this returns 0.25.
            return diff / duration;
        }
        else
        {
            if (repeat == false)
            {

                //Callback on end
                if (CompletionCallback != null)
                {
                    CompletionCallback.Invoke();
                }

                Destroy(this);
            }

            if (jumpBack)
            {
                startTime = Time.time;
                Debug.Log("CLEAR TRAIL RENDERER: " + GetComponent<TrailRenderer>());
                // With jumpBack set, this object needs a TrailRenderer, since the result is used
                // directly.
                GetComponent<TrailRenderer>().Clear();
                return 0f;
            }

            return 1f;
        }
    }


    void Reverse()
    {
        // After a jumpBack reset, this second DeltaTime call sees a fresh timer and returns 0, so
        // the ends are swapped only when jumpBack is off.
        if (repeat == true && DeltaTime() == 1f)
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
            // resume at 15 gives a startTime of 14.
            startTime = Time.time - (pauseTime - startTime);
            pauseTime = 0f;
            paused = false;
        }
    }
}
