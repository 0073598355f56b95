/*
 * Drives game scripts through simulated mouse and touch input, one engine frame per input change,
 * and checks what they move, show, print and play. Each test builds either a camera plus one
 * placed script or the whole level through LevelScene.Build, then reads positions, active flags,
 * renderer colours and counts of printed lines. Shapes gives a text snapshot of the shapes, so a
 * test can tell whether anything moved across a pause or restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InputTests : SceneTest {

    /// <summary>
    /// A press and a release at one spot, each taking its own frame, so every tap spends two frames
    /// before the test's next Frames call.
    /// </summary>
    private static void Tap(float x, float y) {
        Mouse(x, y, true);
        Mouse(x, y, false);
    }

    /// <summary>Each shape's position, angle and scale.</summary>
    private static string Shapes() {
        // Only objects active in the hierarchy are found, so hidden shapes drop out; comparing two
        // snapshots as strings catches any change of position, angle or scale.
        return string.Join(" ", GameObject.FindGameObjectsWithTag("GameShape").Select(s =>
            s.transform.position + " " + s.transform.localEulerAngles.z + " " + s.transform.localScale));
    }

    [Fact]
    public void FingerFollowerEasesTowardAHeldPressFreezesWhenPausedAndReturnsHome() {
        MainCamera();
        FingerFollower follower = Place<FingerFollower>(0f, 0f);
        // The follower sits at the origin and the press is two units right; after a second it must
        // be past halfway yet short of the finger, which shows easing rather than a jump.
        Mouse(2f, 0f, true);
        Seconds(1f);
        float x = follower.transform.position.x;
        Assert.InRange(x, 1f, 1.95f);
        // While paused the position has to stay exactly equal, not merely close.
        follower.Pause();
        Seconds(0.5f);
        Assert.Equal(x, follower.transform.position.x);
        follower.Resume();
        // After release it heads back to where it was placed, and six seconds is expected to
        // settle it within a hundredth.
        Mouse(2f, 0f, false);
        Seconds(6f);
        Assert.InRange(follower.transform.position.x, 0f, 0.01f);
    }

    [Fact]
    public void FingerRepulseFleesANearFingerUntilItIsReleasedOrFarAway() {
        MainCamera();
        FingerRepulse shape = Place<FingerRepulse>(0f, 0f);
        // Half a unit counts as near, so twenty frames must carry the shape left, away from the
        // finger.
        Mouse(0.5f, 0f, true);
        Frames(20);
        Assert.True(shape.transform.position.x < -0.05f);
        Mouse(0.5f, 0f, false);
        Seconds(6f);
        Assert.InRange(shape.transform.position.x, -0.01f, 0f);

        // Between one and two distances from the finger it keeps fleeing; beyond two it returns.
        Mouse(0.5f, 0f, true);
        while (shape.transform.position.x > -0.6f && Time.time < 20f) Engine.Frame();
        // The loop above stops at twenty seconds, so a shape that never gets this far fails the
        // next assertion instead of hanging the test.
        float x = shape.transform.position.x;
        Frames(5);
        Assert.True(shape.transform.position.x < x);
        while (shape.transform.position.x > -1.5f && Time.time < 20f) Engine.Frame();
        // One frame past the far threshold gives the shape a frame to turn round before the
        // sample.
        Frames(1);
        x = shape.transform.position.x;
        Frames(5);
        Assert.True(shape.transform.position.x > x);
    }

    [Fact]
    public void LinkDarkensAndClicksOnPressAndOpensItsUrlOnlyOnAReleaseOverIt() {
        LevelScene.Build();
        SpriteRenderer link = LevelScene.Find("Link").GetComponent<SpriteRenderer>();
        // World (-4, 4) is pixel (100, 900) by Pixel's mapping; the press alone darkens the red
        // channel to half and clicks once.
        Mouse(-4f, 4f, true);
        Assert.Equal(0.5f, link.color.r);
        Assert.Equal(1, Printed("play click"));
        Mouse(-4f, 4f, false);
        Assert.Equal(1f, link.color.r);
        Assert.Equal(1, Printed("OpenURL https://example.org/more-puzzles"));

        // Pressed on the link but dragged away and released at (0, -2): the colour comes back
        // while the open count stays at one.
        Mouse(-4f, 4f, true);
        Mouse(0f, -2f, true);
        Mouse(0f, -2f, false);
        Assert.Equal(1f, link.color.r);
        Assert.Equal(1, Printed("OpenURL https://example.org/more-puzzles"));
    }

    [Fact]
    public void PauseButtonShowsTheMenuAndPausesTheShapesFiveFramesAfterATapOnIt() {
        LevelScene.Build();
        Seconds(0.5f);
        GameObject menu = LevelScene.Find("PauseMenu");
        // The tap lands on the pause button; the menu is still hidden three frames after the
        // release and shown on the fourth.
        Tap(4f, 4f);
        Frames(3);
        Assert.False(menu.activeSelf);
        Frames(1);
        Assert.True(menu.activeSelf);
        Assert.Equal(1, Printed("play button3"));
        string shapes = Shapes();
        Seconds(1f);
        Assert.Equal(shapes, Shapes());

        // A press elsewhere released over the button does nothing.
        menu.SetActive(false);
        // The press starts away from the button, so releasing over it neither opens the menu nor
        // plays the button sound again.
        Mouse(0f, -2f, true);
        Mouse(4f, 4f, false);
        Frames(10);
        Assert.False(menu.activeSelf);
        Assert.Equal(1, Printed("play button3"));
    }

    [Fact]
    public void RestartButtonPutsTheLevelBackAndResumesTheShapes() {
        LevelScene.Build();
        Tap(4f, 4f);
        Frames(4);
        GameObject pauseButton = LevelScene.Find("PauseButton");
        // Each field disturbed here is one the restart has to put back.
        pauseButton.SetActive(false);
        GameObject dot = LevelScene.Find("Dot1");
        dot.transform.position = new Vector3(3f, 3f, 0f);
        dot.transform.localScale = Vector3.zero;
        dot.SetActive(false);
        TouchScript touch = LevelScene.Find("Level").GetComponent<TouchScript>();
        touch.pause = true;
        touch.startPos = new Vector3(1f, 2f, 0f);
        string shapes = Shapes();

        // With the menu open, (-1, 0) is where the restart button is hit.
        Tap(-1f, 0f);
        Frames(4);
        Assert.Equal(2, Printed("play button3"));
        Assert.True(pauseButton.activeSelf);
        Assert.False(LevelScene.Find("PauseMenu").activeSelf);
        Assert.True(dot.activeSelf);
        Assert.Equal(-1f, dot.transform.position.x);
        Assert.Equal(1f, dot.transform.localScale.x);
        Assert.Null(LevelScene.Find("MatchPoint"));
        Assert.Null(LevelScene.Find("Explosion"));
        Assert.False(touch.pause);
        // Compared as printed text rather than as vectors.
        Assert.Equal(touch.startPos.ToString(), touch.endPos.ToString());
        Frames(10);
        // Ten frames after the restart the shapes move again, so they differ from the paused
        // snapshot.
        Assert.NotEqual(shapes, Shapes());
    }

    [Fact]
    public void NextButtonTappedByTouchShrinksTheDotsAndLoadsTheNextLevelOnce() {
        LevelScene.Build();
        Tap(4f, 4f);
        Frames(4);
        for (int tap = 0; tap < 2; tap++) {
            foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended }) {
                // One touch per frame, first Began then Ended, at the next button's pixel.
                Input.touches = new[] { new Touch { phase = phase, position = Pixel(1f, 0f) } };
                Engine.Frame();
            }
            Input.touches = new Touch[0];
            Seconds(1f);
            Assert.Equal(0f, LevelScene.Find("Dot2").transform.localScale.x, 3);
            // The load is printed only once even after the second round of taps, and the button
            // sound stays at two: one for pause, one for next.
            Assert.Equal(1, Printed("LoadScene 1"));
            Assert.Equal(2, Printed("play button3"));
        }
    }
}
