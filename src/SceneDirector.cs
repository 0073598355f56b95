using UnityEngine;

/// <summary>
/// Shows the scene's pause menu.
/// </summary>
public class SceneDirector : MonoBehaviour {

    public static SceneDirector instance;

    public GameObject pauseMenu;

    void Awake () {
        instance = this;
    }

    public void showMenu () {
        pauseMenu.SetActive(true);
    }
}
