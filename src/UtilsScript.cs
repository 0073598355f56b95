using UnityEngine;

/// <summary>
/// Pauses and resumes the animations of every active object tagged GameShape.
/// </summary>
public class UtilsScript {

    public static void pauseShapesAnimation () {
        sendToShapes("Pause");
    }

    public static void resumeShapesAnimation () {
        sendToShapes("Resume");
    }

    private static void sendToShapes (string message) {
        foreach (GameObject shape in GameObject.FindGameObjectsWithTag("GameShape")) {
            shape.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
