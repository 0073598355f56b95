/*
 * Turns a click or tap released over this object into a move to the next level a few frames later.
 * Update detects the release, checkTouch raycasts it against this object, and a frame countdown
 * then calls GotoNextLevel.
 */
using UnityEngine;

public class NextLevelScript : MonoBehaviour {

    private const int DELAY_CYCLES = 5;

    private bool startGotoNextLevel = false;
    private int cycles;

    public bool locked = false;

    // Use this for initialization
    void Start () {
        cycles = DELAY_CYCLES;
    }
	
	// Update is called once per frame
	void Update () {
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
            checkTouch(Input.mousePosition);
        }

        // The countdown starts on the hit frame, taking cycles from 5 to 4. GotoNextLevel
        // therefore runs on the fifth Update, counting that frame.
        if (startGotoNextLevel) {
            cycles--;
            if (cycles <= 0) {
                GotoNextLevel();
                startGotoNextLevel = false;
                cycles = DELAY_CYCLES;
            }
        }
    }

    private void checkTouch(Vector2 position)
    {
        Ray r = Camera.main.ScreenPointToRay(position);
        RaycastHit2D[] hits = Physics2D.RaycastAll(r.origin, r.direction);
        foreach (RaycastHit2D hit in hits)
        {
            // Any hit along the ray counts, so other colliders in front do not block this object.
            if (hit.collider != null && hit.collider.gameObject == this.gameObject)
            {
                startGotoNextLevel = true;
                break;
            }
        }
    }

    private void GotoNextLevel()
    {
        Debug.Log("next level....");
        this.GetComponentInParent<InitLevel>().animateExitDots();
        // animateExitDots runs on every activation, but the sound and level load happen only while
        // locked is false, and then it is set to true.
        if (!locked) {
            AudioManager.instance.playButton(3);
            LevelsManager.instance.loadNextLevel();
            locked = true;
        }
    }
}
