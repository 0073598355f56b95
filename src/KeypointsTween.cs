/*
 * Moves the object through a path of points taken from its own position and the world positions of
 * its children, skipping any tagged GameShape. In play mode Start takes the snapshot once, so the
 * path does not follow children that move later. Update eases toward keypoints[currentPoint] and
 * advances the index once within minDistance. With repeat the walk goes back and forth; without
 * it, the index wraps to 0. The gizmo callbacks draw the path in the editor and re-read the
 * children when not playing.
 */
using UnityEngine;

public class KeypointsTween : MonoBehaviour {

    /// <summary>
    /// Starts at 0, the object's own starting position.
    /// </summary>
    private int currentPoint;
    private Vector3[] keypoints;
    private bool isReversed;

    [Header("PLAY SETTINGS")]
    public bool paused;
    public float delay;
    public bool repeat;

    [Header("EDITOR SETTINGS")]
    public Color gizmoColor = Color.red;
    public bool editMode = true;
    public float speed = 1f;
    /// <summary>
    /// Distance at which a point counts as reached; the approach modes that use Lerp need it to
    /// finish.
    /// </summary>
    public float minDistance = 0.1f;
    [Tooltip("linear, inout, in or out")]
    public string mode = "linear";

    // Use this for initialization
    void Start () {

        if (Application.isPlaying)
        {
            keypoints = transformsToPosition(GetComponentsInChildrenNoGameShape());
        }

    }

    void Update () {
        if (!paused) {
            if (delay <= 0f)
            {
                // Measured before this frame's move, so the index advances on the frame after the
                // object comes within range.
                float errMargin = Vector3.Distance(keypoints[currentPoint], transform.position);
                
                if (mode == "inout") {
                    // Closes a frame-scaled fraction of the gap each frame, which slows down near
                    // the point.
                    transform.position = Vector3.Lerp(transform.position, keypoints[currentPoint], Time.deltaTime * speed);
                } else if (mode == "out") {
                    transform.position = Vector3.Lerp(transform.position, keypoints[currentPoint], EasingFunctions.easeOut(Time.deltaTime, 1f) * speed);
                } else if (mode == "in") {
                    transform.position = Vector3.Lerp(transform.position, keypoints[currentPoint], EasingFunctions.easeIn(Time.deltaTime, 1f) * speed);
                } else {
                    // Moves at most speed units per second and never overshoots; at speed 1 and 60
                    // fps that is about 0.017 per frame.
                    transform.position = Vector3.MoveTowards(transform.position, keypoints[currentPoint], Time.deltaTime * speed);
                }
                
                

                if (errMargin < minDistance)
                {
                    if (repeat)
                    {
                        if (isReversed)
                        {
                            currentPoint--;
                        } else
                        {
                            currentPoint++;
                        }
                        
                    } else
                    {
                        currentPoint++;
                    }
                    
                }

                // With three points and repeat, the visits go 0, 1, 2, then 3 turns the walk
                // backward to 2, then 1, 0, and -1 turns it forward to 1. Without repeat, 3 wraps
                // to 0 and the object heads straight back to the first point.
                if (currentPoint == -1)
                {
                    isReversed = false;
                    currentPoint = 1;
                } else if (currentPoint >= keypoints.Length)
                {
                    if (repeat)
                    {
                        isReversed = true;
                        if (isReversed)
                        {
                            currentPoint--;
                        }
                        else
                        {
                            currentPoint = 0;
                        }
                    }
                    else
                    {
                        currentPoint = 0;
                    }

                }

            }
            else
            {
                // Only a countdown is needed here; movement uses per-frame deltas, so there is no
                // start time to reset.
                delay = delay - Time.deltaTime;
                if (delay <= 0f)
                {
                    delay = 0f;
                }
            }
        }
    }


    /// <summary>
    /// With editMode set the path is always drawn; otherwise it is drawn only while the object is
    /// selected.
    /// </summary>
    void OnDrawGizmos()
    {
        if (editMode)
        {
            drawEditor();
        }        
    }

    void OnDrawGizmosSelected()
    {
        if (editMode == false)
        {
            drawEditor();
        }
    }

    void drawEditor()
    {
        // Outside play mode the path is re-read on every draw, so moving children in the editor
        // updates it live.
        if (Application.isPlaying == false)
        {
            keypoints = transformsToPosition(GetComponentsInChildrenNoGameShape());
        }

        // The initial zero is never drawn, because lines start at i = 1.
        Vector3 lastPoint = new Vector3();
        if (keypoints.Length > 0)
        {
            for (int i = 0; i < keypoints.Length; i++)
            {
                Gizmos.color = gizmoColor;
                Gizmos.DrawWireSphere(keypoints[i], 0.1f);

                if (i > 0)
                {
                    Gizmos.color = new Color(1f, 1f, 1f, 0.5f);
                    Gizmos.DrawLine(lastPoint, keypoints[i]);
                }

                lastPoint = keypoints[i];
            }
        }
    }

    Transform[] GetComponentsInChildrenNoGameShape ()
    {
        System.Collections.Generic.List<Transform> transforms = new System.Collections.Generic.List<Transform>();

        transforms.Add(transform); 
        // GetComponentsInChildren also returns this transform, so unless it is tagged GameShape,
        // the object's position appears both first and second.
        Transform[] childs = GetComponentsInChildren<Transform>();
        foreach (Transform t in childs)
        {
            GameObject go = t.gameObject;
            if (go.tag != "GameShape")
            {
                transforms.Add(t);
            }
        }

        return transforms.ToArray();
    }

    Vector3[] transformsToPosition(Transform[] transforms)
    {
        Vector3[] vectors = new Vector3[transforms.Length];
        for (int i = 0; i < transforms.Length; i++)
        {
            vectors[i] = transforms[i].position;
        }

        return vectors;
    }

    /// <summary>
    /// No time is recorded, because movement depends only on per-frame deltas.
    /// </summary>
    public void Pause () {
        if (paused == false)
        {
            paused = true;
        }
    }

    public void Resume () {
        if (paused)
        {
            paused = false;
        }
    }
}
