using UnityEngine;

/// <summary>
/// Keeps the level's dots as they were at Start, to put them back on a restart, and shrinks them
/// away when the level is left.
/// </summary>
public class InitLevel : MonoBehaviour {

    private const float EXIT_DURATION = 0.5f;

    public GameObject[] dots;

    private bool[] initialActive;
    private Vector3[] initialPositions;
    private Vector3[] initialScales;

    void Start () {
        initialActive = new bool[dots.Length];
        initialPositions = new Vector3[dots.Length];
        initialScales = new Vector3[dots.Length];
        for (int i = 0; i < dots.Length; i++) {
            initialActive[i] = dots[i].activeSelf;
            initialPositions[i] = dots[i].transform.position;
            initialScales[i] = dots[i].transform.localScale;
        }
    }

    public void resetDots () {
        for (int i = 0; i < dots.Length; i++) {
            dots[i].SetActive(initialActive[i]);
            dots[i].transform.position = initialPositions[i];
            dots[i].transform.localScale = initialScales[i];
        }
    }

    public void animateExitDots () {
        foreach (GameObject dot in dots) {
            ScaleTween tween = dot.AddComponent<ScaleTween>();
            tween.startScale = dot.transform.localScale;
            tween.finalScale = Vector2.zero;
            tween.duration = EXIT_DURATION;
        }
    }
}
