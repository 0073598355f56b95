/*
 * A sprite button that dims to grey and plays a click sound when pressed, and opens url when the
 * press is released over it. Update restores the white tint on any release anywhere, so a press
 * dragged off the button still resets its look.
 */
using UnityEngine;

public class GoToURL : MonoBehaviour {

    public string url;
    public AudioClip clickSound;

    private void OnMouseUpAsButton()
    {
        deactivateButton();
        Application.OpenURL(url);
    }

    private void OnMouseDown()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.color = new Color(0.5f, 0.5f, 0.5f, 1f);

        playOKSound();
    }


    // Use this for initialization
    void Start()
    {
    }


    void Update()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            deactivateButton();
        }

        if (Input.touchCount == 0 && Input.GetMouseButtonUp(0))
        {
            deactivateButton();
        }
    }

    void deactivateButton()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.color = Color.white;
    }

    public void playOKSound()
    {
        AudioManager.instance.playUI(clickSound);
    }
}
