using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part, which Unity plays in the game: builds the level scene, then reads commands from
/// standard input, one a line, plays frames at 60 fps and prints what happens.
///   down X Y, move X Y, up X Y   the mouse in screen pixels, then one frame
///   wait SECONDS                 frames for that long
///   show                         each object: name, active, position, z angle, scale, colour
///   success, failure             the result banner
///   gizmos                       the gizmos, as the editor draws them
/// A line that starts with # is a comment.
/// </summary>
public static class Program {

    public static void Main () {
        LevelScene.Build();
        FailureSuccessAnimationScript banner = LevelScene.Find("Banner").GetComponent<FailureSuccessAnimationScript>();
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) {
                continue;
            }
            Console.WriteLine("> " + line);
            switch (words[0]) {
                case "down":
                case "move":
                case "up":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
                    Input.mouseButtonHeld = words[0] != "up";
                    Engine.Frame();
                    break;
                case "wait":
                    for (int frames = (int)Math.Round(Number(words[1]) / Engine.FrameTime); frames > 0; frames--) {
                        Engine.Frame();
                    }
                    break;
                case "show":
                    foreach (GameObject go in Engine.objects) {
                        Console.WriteLine(Describe(go));
                    }
                    break;
                case "success":
                case "failure":
                    banner.startEnterAnimation(words[0] == "success");
                    break;
                case "gizmos":
                    Engine.DrawGizmos();
                    break;
                default:
                    if (!words[0].StartsWith("#")) {
                        Console.WriteLine("unknown command: " + words[0]);
                    }
                    break;
            }
        }
    }

    private static float Number (string word) {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static string Describe (GameObject go) {
        Transform t = go.transform;
        string text = string.Format(CultureInfo.InvariantCulture, "  {0}: active {1}, position {2}, angle {3:F1}, scale {4}",
            go.name, go.activeInHierarchy, t.position, t.localEulerAngles.z, t.localScale);
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) {
            text += ", colour " + sprite.color + (sprite.sprite != null ? ", sprite " + sprite.sprite.name : "");
        }
        MeshRenderer mesh = go.GetComponent<MeshRenderer>();
        if (mesh != null) {
            text += ", material " + mesh.materials[0].color;
        }
        return text;
    }
}
