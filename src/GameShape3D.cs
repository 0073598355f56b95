using UnityEngine;

public class GameShape3D : MonoBehaviour {

    public Color color = Color.green;

    // Use this for initialization
    void Start () {
        // Reading materials gives this renderer its own copies, so the colour does not touch the
        // shared material.
        this.GetComponent<MeshRenderer>().materials[0].color = color;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrawGizmos()
    {
        drawEditor();
    }

    void OnDrawGizmosSelected()
    {
        drawEditor();
    }

    private void drawEditor()
    {
        Gizmos.color = color;
        Gizmos.DrawSphere(this.transform.position, 0.2f);
    }
}
