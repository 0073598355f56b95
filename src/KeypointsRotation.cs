/*
 * Rotates the object about z, either between two angles or through the angle list in steps,
 * bouncing back at each end. With steps set, Start puts the current angle into steps[0] and heads
 * for steps[1]. Each time a segment's time runs out, CheckMultistep moves to the next index.
 * Update calls CheckMultistep, sets the angle from the curve, then calls Reverse, in that order.
 * startTime is reset after the delay and at each new segment, and is shifted on Resume.
 */
using UnityEngine;
using UnityEngine.Events;

public class KeypointsRotation : MonoBehaviour {
    [HideInInspector]
    public float startTime;

    public float delay;
    public float duration = 2f;
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    public bool paused;

    public float[] steps;

    private float pauseTime;
    private float finalRotation;
    private bool repeat;
    private float startRotation;
    /// <summary>
    /// Starts at 1 because index 0 holds the starting angle.
    /// </summary>
    private int currentStep = 1;
    private bool isStepReversed;

    private UnityEvent CompletionCallback = new UnityEvent();

    // Use this for initialization
    void Start () {
        startTime = Time.time;
        startRotation = transform.localEulerAngles.z;
        if (isMultisteps()) {
            // A non-empty steps array needs at least two entries, because steps[1] is read next.
            steps[0] = startRotation;
            finalRotation = steps[1];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!paused) {
            if (delay <= 0f)
            {
                CheckMultistep();
                // The angle is interpolated linearly with no wrap-around, so going from 350 to 10
                // passes back through 180 rather than crossing 0.
                transform.localEulerAngles = new Vector3(0f, 0f, Curve(DeltaTime()));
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

    float DeltaTime()
    {
        // Gives progress from 0 to 1 for the current segment. Once duration has passed, it returns
        // the literal 1f.
        float diff = Time.time - startTime;
        if (diff < duration)
        {
            return diff / duration;
        }
        else
        {
            if (isMultisteps() == false)
            {
                if (repeat == false)
                {
                    //Callback on end
                    if (CompletionCallback != null)
                    {
                        CompletionCallback.Invoke();
                    }

                    // Removes only this component, not the GameObject, and does so at the end of
                    // the frame.
                    Destroy(this);
                }

                return 1f;
            } else
            {
                return 1f;
            } 
        } 
    }

    void CheckMultistep ()
    {
        // The exact comparison works because DeltaTime returns the literal 1f at the end; while
        // running, diff / duration is always below 1.
        if (isMultisteps() && DeltaTime() == 1)
        {
            nextStep();
            startRotation = finalRotation;
            finalRotation = steps[currentStep];
            startTime = Time.time;
        }
    }

    void Reverse()
    {
        if (isMultisteps() == false && repeat == true && DeltaTime() == 1f)
        {
            float temp = finalRotation;
            finalRotation = startRotation;
            startRotation = temp;
            startTime = Time.time;
        }
    }

    float Curve(float delta)
    {        
        return (finalRotation - startRotation) * curve.Evaluate(delta) + startRotation;
    }

    bool isMultisteps ()
    {
        return steps.Length > 0;
    }

    /// <summary>
    /// With three steps the target index goes 1, 2, then 3 turns the walk backward and drops it to
    /// 1, then 0, then -1 turns it forward to 1, giving 1, 2, 1, 0, 1, 2 and so on.
    /// </summary>
    void nextStep ()
    {
        if (isStepReversed)
        {
            currentStep = currentStep - 1;
        } else
        {
            currentStep = currentStep + 1;
        }

        if (currentStep == -1)
        {
            isStepReversed = false;
            currentStep = 1;
        }
        else if (currentStep >= steps.Length)
        {
            isStepReversed = true;
            if (isStepReversed)
            {
                currentStep = currentStep - 2;
            } else
            {
                currentStep = 0;
            }
            
        }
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
            // Moves startTime forward by the paused span so progress picks up where it stopped.
            // For example, start 10, pause at 11 and resume at 15 gives a startTime of 14, so
            // elapsed time is still 1.
            startTime = Time.time - (pauseTime - startTime);
            pauseTime = 0f;
            paused = false;
        }
    }
}
