using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the levels, one scene each in build order.
/// </summary>
public class LevelsManager : MonoBehaviour {

    public static LevelsManager instance;

    void Awake () {
        instance = this;
    }

    public void loadNextLevel () {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
