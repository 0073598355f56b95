using UnityEngine;

/// <summary>
/// The level's touch state: whether touches are paused, and where the last one started and ended.
/// </summary>
public class TouchScript : MonoBehaviour {

    public bool pause;
    public Vector3 startPos;
    public Vector3 endPos;
}
