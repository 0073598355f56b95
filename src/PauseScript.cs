/*
 * Treats a press and release that both land on this object as a pause request. A few frames later
 * it plays a button sound, shows the menu and pauses shape animation. Update records whether the
 * latest press and the latest release hit this object through touchOverHere. The countdown to
 * PauseGame starts only when both records are true.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

    private const int DELAY_CYCLES = 5;

    private bool startPause = false;
    private int cycles;

    /// <summary>
    /// Set when the latest press hit this object, while touchEndHere records the latest release.
    /// Both must be true at the same time to pause.
    /// </summary>
    private bool touchStartHere = false;
    private bool touchEndHere = false;

    // Use this for initialization
    void Start () {
        cycles = DELAY_CYCLES;
    }
	
	// Update is called once per frame
	void Update () {



        bool touchDownDone = false;
        // With no touches the mouse button is read; otherwise only the first touch's phase is
        // read.
        if (Input.touchCount == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                touchDownDone = true;
            }
        }
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                touchDownDone = true;
            }
        }

        // Every new press re-decides touchStartHere and clears touchEndHere, so a press elsewhere
        // cancels a pending pause and only a release after the press counts.
        if (touchDownDone)
        {
            touchEndHere = false;
            if (touchOverHere(Input.mousePosition)) {
                touchStartHere = true;
            } else {
                touchStartHere = false;
            }
            
        }

        bool touchDone = false;
        if (Input.touchCount == 0)
        {
            if (Input.GetMouseButtonUp(0))
            {
                touchDone = true;
            }
        }
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                touchDone = true;
            }
        }

        if (touchDone)
        {
            if (touchOverHere(Input.mousePosition))
            {
                touchEndHere = true;
            }
            else
            {
                touchEndHere = false;
            }
        }

        bool touchDownAndUpOverhere = touchStartHere && touchEndHere;
        if (touchDownAndUpOverhere)
        {
            // Clearing both flags makes one press-and-release fire only once, so the next pause
            // needs a new press over the object.
            touchEndHere = false;
            touchStartHere = false;

            Debug.Log("pausing level....");
            startPause = true;
        }

        if (startPause) {
            // Counts down from 5, starting on the frame the press-and-release completes. PauseGame
            // runs on the fifth Update including that frame, and the counter is then reset for the
            // next pause.
            cycles--;
            if (cycles <= 0) {
                PauseGame();
                startPause = false;
                cycles = DELAY_CYCLES;
            }
        }
    }

    private bool touchOverHere(Vector2 position)
    {
        Ray r = Camera.main.ScreenPointToRay(position);
        RaycastHit2D[] hits = Physics2D.RaycastAll(r.origin, r.direction);
        foreach (RaycastHit2D hit in hits)
        {
            if (hit.collider != null && hit.collider.gameObject == this.gameObject)
            {
                return true;
            }
        }
        return false;
    }


    private void PauseGame()
    {
        AudioManager.instance.playButton(3);

        SceneDirector.instance.showMenu();

        UtilsScript.pauseShapesAnimation();
    }
}
