/*
 * Scales the object in x and y from startScale to finalScale over duration, shaped by curve.
 * gotoInitialScale makes the scale set in the scene the end value instead. Start snaps to
 * startScale at once, even while the delay is still counting down. Update samples DeltaTime
 * through Curve and then calls Reverse. Reverse swaps the two scales under repeat; without repeat,
 * CompletionCallback fires and the component removes itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScaleTween : MonoBehaviour {
    [HideInInspector]
    public float startTime;

    public float delay;
    public float duration = 2f;
    /// <summary>
    /// When set, the inspector finalScale is replaced by the scale the object is placed with.
    /// </summary>
    public bool gotoInitialScale;
    public Vector2 startScale;
    public Vector2 finalScale;
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    public bool repeat;
    public bool paused;

    private float pauseTime;

    public UnityEvent CompletionCallback = new UnityEvent();

    // Use this for initialization
    void Start () {        
        startTime = Time.time;

        if(gotoInitialScale)
            finalScale = transform.localScale;
        transform.localScale = startScale;
        
    }

    // Update is called once per frame
    void Update () {
        if (!paused) { 
	        if(delay <= 0f) {
	            transform.localScale = Curve(DeltaTime());
	            Reverse();
	        } else {
	            delay = delay - Time.deltaTime;
	            // The timer starts only once the delay ends, so the delay does not eat into
	            // duration.
	            if(delay <= 0f) {
	                startTime = Time.time;
	                delay = 0f;
	            }
	        }
	   }

    }
    

    float DeltaTime()
    {
        float diff = Time.time - startTime;
        if(diff < duration)
        {
            return diff / duration;
        }
        else
        {
            if (repeat == false)
            {

                //Callback on end
                if (CompletionCallback != null) {
                    CompletionCallback.Invoke();
                }

                Destroy(this);
            }
            return 1f;
        }
    }


    void Reverse()
    {
        // The exact comparison works because DeltaTime returns the literal 1f once time is up.
        if(repeat == true && DeltaTime() == 1f)
        {
            Vector2 temp = finalScale;
            finalScale = startScale;
            startScale = temp;
            startTime = Time.time;
        }
    }

    Vector2 Curve(float delta)
    {        
        // From (0,0) to (1,2) with a linear curve, a delta of 0.5 gives (0.5,1).
        return (finalScale - startScale) * curve.Evaluate(delta) + startScale;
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
            // Moves startTime forward by the paused span, so scaling continues from where it
            // stopped.
            startTime = Time.time - (pauseTime - startTime);
            pauseTime = 0f;
            paused = false;
        }
    }
}
