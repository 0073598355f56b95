/*
 * Slides a success or failure sprite in from the left, holds it, then slides it out to the right.
 * startEnterAnimation moves it in through AnimationHelper.Animate. Its completion callback starts
 * the startExitAnimation coroutine, so the exit begins only after the entry has finished.
 */
using UnityEngine;
using System.Collections;

public class FailureSuccessAnimationScript : MonoBehaviour {
    public Sprite failureSprite;

    public Sprite successSprite;

    public Vector3 startPosition = new Vector3(-15f, 0.0f, 0.0f);
    public Vector3 endPosition = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 exitFinalPosition = new Vector3(15f, 0.0f, 0.0f);

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void startEnterAnimation(bool success) {
        if (success) {
            this.GetComponent<SpriteRenderer>().sprite = successSprite;
        } else {
            this.GetComponent<SpriteRenderer>().sprite = failureSprite;
        }

        AnimationHelper.Animate(Time.time, 0.75f, (t) => {
            t = EasingFunctions.easeInOut(t, 2f);

            // Each coordinate runs from startPosition toward zero. With the default x of -15, x =
            // -15 - (-15)t = -15 + 15t, which gives -15 at t = 0 and 0 at t = 1. z stays fixed at
            // -10.
            this.gameObject.transform.position = new Vector3(startPosition.x - startPosition.x * t, startPosition.y - startPosition.y * t, -10.0f);
        }, () => {
            if (success) {
                // A success stays on screen 0.7 seconds before leaving; a failure stays only 0.05
                // seconds.
                StartCoroutine(startExitAnimation(0.7f, success));
            } else {
                StartCoroutine(startExitAnimation(0.05f, success));                
            }
            
        });
    }

    private IEnumerator startExitAnimation(float seconds, bool success) {
        yield return new WaitForSeconds(seconds);

        if (success) {
            this.GetComponent<SpriteRenderer>().sprite = successSprite;
        } else {
            this.GetComponent<SpriteRenderer>().sprite = failureSprite;
        }

        AnimationHelper.Animate(Time.time, 0.75f, (t) => {
            t = EasingFunctions.easeInOut(t, 2f);

            // Offsets endPosition by exitFinalPosition scaled by t, so with the defaults x = 0 +
            // 15t, running from 0 to 15.
            this.gameObject.transform.position = new Vector3(endPosition.x + exitFinalPosition.x * t, endPosition.y + exitFinalPosition.y * t, -10.0f);
        }, () => {
            
        });
    }
}
