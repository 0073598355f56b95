/*
 * Restarts the current level when a press and release both land on this object. A restart restores
 * the pause button, resets the dots, removes match points and explosions, unpauses input and
 * resumes shape animation. Update uses press and release flags and a five-frame countdown.
 * ResumeGamePlay reaches the other components through GetComponentInParent, so they must sit on
 * this object or one of its parents.
 */
using UnityEngine;

public class RestartLevelScript : MonoBehaviour {

    /// <summary>
    /// Five Updates, counting the one where the press-and-release completes, pass before
    /// ResumeGamePlay runs.
    /// </summary>
    private const int DELAY_CYCLES = 5;

    private bool startResumeGame = false;
    private int cycles;

    private bool touchStartHere = false;
    private bool touchEndHere = false;

    // Use this for initialization
    void Start () {
        cycles = DELAY_CYCLES;
    }
	
	// Update is called once per frame
	void Update () {
        

        bool touchDownDone = false;
        if (Input.touchCount == 0) {
            if (Input.GetMouseButtonDown(0)) {
                touchDownDone = true;
            }
        }
        else if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                touchDownDone = true;
            }
        }

        // A press elsewhere clears touchStartHere, so dragging onto the button and releasing does
        // not count; every press clears touchEndHere, so only a release after it counts.
        if (touchDownDone) {
            touchEndHere = false;
            if (touchOverHere(Input.mousePosition)) {
                touchStartHere = true;
            } else {
                touchStartHere = false;
            }

        }

        bool touchDone = false;
        if (Input.touchCount == 0) {
            if (Input.GetMouseButtonUp(0)) {
                touchDone = true;
            }
        }
        else if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                touchDone = true;
            }
        }

        if (touchDone) {
            if (touchOverHere(Input.mousePosition)) {
                touchEndHere = true;
            } else {
                touchEndHere = false;
            }
        }

        bool touchDownAndUpOverhere = touchStartHere && touchEndHere;
        if (touchDownAndUpOverhere) {
            // Both flags are cleared so one gesture triggers a single restart.
            touchEndHere = false;
            touchStartHere = false;

            Debug.Log("restarting level....");
            startResumeGame = true;
        }

        if (startResumeGame) {
            cycles--;
            if (cycles <= 0) {
                ResumeGamePlay();
                startResumeGame = false;
                cycles = DELAY_CYCLES;
            }
        }
    }

    /// <summary>
    /// Casts a ray from the screen point through the 2D physics scene. Returns true if any hit
    /// collider belongs to this object, even when other colliders lie in front of it.
    /// </summary>
    private bool touchOverHere(Vector2 position) {
        Ray r = Camera.main.ScreenPointToRay(position);
        RaycastHit2D[] hits = Physics2D.RaycastAll(r.origin, r.direction);
        foreach (RaycastHit2D hit in hits) {
            if (hit.collider != null && hit.collider.gameObject == this.gameObject) {
                return true;
            }
        }
        return false;
    }

    private void ResumeGamePlay()
    {
        AudioManager.instance.playButton(3);

        // Hides the buttons through Goal and only then shows the pause button, so the pause button
        // is left visible.
        this.GetComponentInParent<Goal>().hideButtons();
        this.GetComponentInParent<Goal>().showButton(Goal.PAUSE_BTN);

        this.GetComponentInParent<InitLevel>().resetDots();

        // FindGameObjectsWithTag searches the whole scene for active objects, so every active
        // object tagged MatchPoint is destroyed, not only this level's children.
        GameObject[] matchPoints = GameObject.FindGameObjectsWithTag("MatchPoint");
        if (matchPoints != null && matchPoints.Length > 0)
        {
            foreach (GameObject matchPoint in matchPoints)
            {
                Destroy(matchPoint);
            }
        }

        GameObject[] explosions = GameObject.FindGameObjectsWithTag("Explosion");
        if (explosions != null && explosions.Length > 0)
        {
            foreach (GameObject explosion in explosions)
            {
                Destroy(explosion);
            }
        }

        TouchScript ts = this.GetComponentInParent<TouchScript>();
        ts.pause = false;
        // Sets endPos equal to startPos so the two stored touch points coincide when play resumes.
        ts.endPos = ts.startPos;

        UtilsScript.resumeShapesAnimation();
    }

}
