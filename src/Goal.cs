using UnityEngine;

/// <summary>
/// Holds the level's buttons, the pause button at PAUSE_BTN.
/// </summary>
public class Goal : MonoBehaviour {

    public const int PAUSE_BTN = 0;

    public GameObject[] buttons;

    public void hideButtons () {
        foreach (GameObject button in buttons) {
            button.SetActive(false);
        }
    }

    public void showButton (int index) {
        buttons[index].SetActive(true);
    }
}
