/*
 * Builds one level scene in code and lets the host find its objects by name. Build clears the
 * engine's scene first and then makes each object. Each object joins Engine.objects in the order
 * it was made, which is the order Find searches and show prints. Make, Sprite, Button and Shape
 * build on one another: Sprite adds a SpriteRenderer, Button adds a BoxCollider2D so clicks can
 * hit it, and Shape tags the object GameShape so UtilsScript's pause and resume reach it.
 */
using UnityEngine;

/// <summary>
/// One level scene, built in code as Unity would load it from a scene file. The camera's screen is
/// 1000 x 1000 pixels with an orthographic size of 5, so world (x, y) is at pixel
/// (500 + 100 x, 500 + 100 y).
/// </summary>
public static class LevelScene {

    public static void Build () {
        // Without this, a second Build would keep the old objects, and Find would return the old
        // one because it was made first.
        Engine.NewScene();

        GameObject camera = Make("Main Camera", null, 0f, 0f);
        // Camera.main finds the camera only by this tag, and the engine maps every click to world
        // space through Camera.main.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();

        GameObject managers = Make("Managers", null, 0f, 0f);
        managers.AddComponent<AudioManager>().buttonSounds = new[] { Clip("button0"), Clip("button1"), Clip("button2"), Clip("button3") };
        managers.AddComponent<LevelsManager>();
        SceneDirector director = managers.AddComponent<SceneDirector>();

        // The level: its dots, its pause button, and the pause menu with the restart and next buttons.
        GameObject level = Make("Level", null, 0f, 0f);
        Goal goal = level.AddComponent<Goal>();
        // InitLevel records each dot's active state, position and scale in its Start, during the
        // first frame, so these values are what resetDots restores.
        level.AddComponent<InitLevel>().dots = new[] { Sprite("Dot1", level, -1f, -4f), Sprite("Dot2", level, 0f, -4f), Sprite("Dot3", level, 1f, -4f) };
        level.AddComponent<TouchScript>();
        // The box is 1 x 1 at scale 1, so it takes clicks within 0.5 of (4, 4), which is pixels
        // 850 to 950 on each axis.
        GameObject pauseButton = Button("PauseButton", level, 4f, 4f);
        pauseButton.AddComponent<PauseScript>();
        GameObject menu = Make("PauseMenu", level, 0f, 0f);
        Button("RestartButton", menu, -1f, 0f).AddComponent<RestartLevelScript>();
        Button("NextButton", menu, 1f, 0f).AddComponent<NextLevelScript>();
        // While the menu is off, its restart and next buttons are inactive in the hierarchy, so
        // raycasts skip them and their Start waits until showMenu turns the menu on.
        menu.SetActive(false);
        director.pauseMenu = menu;
        // Index 0 is the pause button, as Goal.PAUSE_BTN expects, and hideButtons switches off
        // both it and the menu.
        goal.buttons = new[] { pauseButton, menu };

        // The shapes, each tagged GameShape.
        PositionTween position = Shape("PositionShape", -3f, 2f).AddComponent<PositionTween>();
        position.startPosition = new Vector2(0f, -1f);
        position.isRelative = true;
        position.repeat = true;
        RotationTween rotation = Shape("RotationShape", -1f, 2f).AddComponent<RotationTween>();
        rotation.finalRotation = 90f;
        rotation.repeat = true;
        ScaleTween scale = Shape("ScaleShape", 1f, 2f).AddComponent<ScaleTween>();
        scale.startScale = new Vector2(0.5f, 0.5f);
        scale.gotoInitialScale = true;
        scale.repeat = true;
        GameObject path = Shape("PathShape", 3f, 2f);
        // Make sets the position after the parent, so these points sit at world (4, 2) and (4, 3),
        // not at offsets from the shape.
        Make("PathPoint1", path, 4f, 2f);
        Make("PathPoint2", path, 4f, 3f);
        path.AddComponent<KeypointsTween>().repeat = true;
        Shape("StepsShape", -3f, -1f).AddComponent<KeypointsRotation>().steps = new[] { 0f, 30f, 60f, 90f };
        GameObject tutorial = Shape("TutorialShape", -1f, -1f);
        tutorial.AddComponent<TrailRenderer>();
        TutorialPositionTween hint = tutorial.AddComponent<TutorialPositionTween>();
        hint.startPosition = new Vector2(-1f, 0f);
        hint.isRelative = true;
        hint.repeat = true;
        hint.jumpBack = true;
        hint.fixedZ = -1;
        Shape("Follower", 1f, -1f).AddComponent<FingerFollower>();
        Shape("Repulser", 3f, -1f).AddComponent<FingerRepulse>();
        // This object is made with Make rather than Shape, so it has no SpriteRenderer. The tag is
        // set here by hand so pause and resume still reach it.
        GameObject shape3D = Make("Shape3D", null, 0f, 3f);
        shape3D.tag = "GameShape";
        shape3D.AddComponent<MeshRenderer>();
        shape3D.AddComponent<GameShape3D>();

        GoToURL link = Button("Link", null, -4f, 4f).AddComponent<GoToURL>();
        link.url = "https://example.org/more-puzzles";
        link.clickSound = Clip("click");

        // An x of -15 puts the banner at pixel -1000, off the screen.
        GameObject banner = Sprite("Banner", null, -15f, 0f);
        FailureSuccessAnimationScript result = banner.AddComponent<FailureSuccessAnimationScript>();
        result.successSprite = new Sprite { name = "success" };
        result.failureSprite = new Sprite { name = "failure" };

        Make("MatchPoint", null, 2f, -3f).tag = "MatchPoint";
        Make("Explosion", null, -2f, -3f).tag = "Explosion";
    }

    public static GameObject Find (string name) {
        // Returns the first object with that name in the order made, or null when none matches.
        return Engine.objects.Find(o => o.name == name);
    }

    private static GameObject Make (string name, GameObject parent, float x, float y) {
        GameObject go = new GameObject(name);
        if (parent != null) {
            go.transform.parent = parent.transform;
        }
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    private static GameObject Sprite (string name, GameObject parent, float x, float y) {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    private static GameObject Button (string name, GameObject parent, float x, float y) {
        GameObject go = Sprite(name, parent, x, y);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    private static GameObject Shape (string name, float x, float y) {
        GameObject go = Sprite(name, null, x, y);
        go.tag = "GameShape";
        return go;
    }

    // Sprites and clips are blank placeholders with names.
    private static AudioClip Clip (string name) {
        return new AudioClip { name = name };
    }
}
