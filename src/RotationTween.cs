/*
 * Turns the object about its local z axis from the angle it was placed at to finalRotation over
 * duration, shaped by curve. Update turns elapsed time into an angle through DeltaTime and Curve,
 * then calls Reverse, which swaps the two angles when repeat is set so the motion goes back and
 * forth. Without repeat, CompletionCallback fires at the end and the component removes itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class RotationTween : MonoBehaviour {
    [HideInInspector]
    public float startTime;

    public float delay;
    public float duration = 2f;
    public float startRotation;
    public float finalRotation;
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    public bool repeat;
    public bool paused;

    private float pauseTime;

    public UnityEvent CompletionCallback = new UnityEvent();

    // Use this for initialization
    void Start () {
        startTime = Time.time;
        // The inspector startRotation is overwritten with the angle the object is placed at.
        startRotation = transform.localEulerAngles.z;
        Debug.Log(startRotation);
    }

    // Update is called once per frame
    void Update()
    {
        if (!paused) {
            if (delay <= 0f)
            {
                // The angle is interpolated linearly with no wrap-around. Because
                // localEulerAngles.z reads as 0 to 360, an object placed at -30 starts at 330, and
                // a tween to 10 turns the long way.
                transform.localRotation = Quaternion.Euler(0f, 0f, Curve(DeltaTime()));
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
        float diff = Time.time - startTime;
        if (diff < duration)
        {
            // With duration 2, one second after the start this returns 0.5.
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

            return 1f;
        }
    }

    void Reverse()
    {
        // The exact comparison works because DeltaTime returns the literal 1f once time is up;
        // while running, the ratio is always below 1.
        if(repeat == true && DeltaTime() == 1f)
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
            // Moves startTime forward by the paused span, so the rotation continues from the angle
            // it had when paused.
            startTime = Time.time - (pauseTime - startTime);
            pauseTime = 0f;
            paused = false;
        }
    }
}
