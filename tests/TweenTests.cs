/*
 * Exercises the tween scripts frame by frame: position, rotation and scale tweens, the tutorial
 * variant with its trail, keypoint paths and rotations, and the easing curves. Each test places a
 * tween on a fresh object, sets its fields before the first frame, then counts frames and checks
 * the transform, how often the completion callback ran and whether the component removed itself.
 * With a duration of one, these tests expect 31 frames to reach halfway and 62 the end.
 */
using System;
using UnityEngine;
using Xunit;

public class TweenTests : SceneTest {

    [Fact]
    public void PositionTweenStartsRelativeCarriesOnAfterAPauseThenCallsBackAndGoes() {
        PositionTween tween = Place<PositionTween>(2f, 3f);
        tween.startPosition = new Vector2(0f, -5f);
        tween.isRelative = true;
        tween.duration = 1f;
        int calls = 0;
        tween.CompletionCallback.AddListener(() => calls++);
        // A relative start is added to the placed position: y 3 plus -5 gives -2, and the tween
        // runs from there back to y 3.
        Assert.Equal(-2f, tween.calculateStartPosition().y, 3);

        Frames(31);
        Assert.Equal(0.5f, tween.transform.position.y, 2);
        tween.Pause();
        Seconds(1f);
        Assert.Equal(0.5f, tween.transform.position.y, 2);
        // Fifteen more frames reach 1.75, three quarters of the way from -2 to 3, so the paused
        // second was not counted.
        tween.Resume();
        Frames(15);
        Assert.Equal(1.75f, tween.transform.position.y, 2);
        Assert.Equal(0, calls);

        // Past the end it sits exactly at the placed position, has called back once and removed
        // itself.
        Frames(20);
        Assert.Equal(2f, tween.transform.position.x, 3);
        Assert.Equal(3f, tween.transform.position.y, 3);
        Assert.Equal(1, calls);
        Assert.Null(tween.GetComponent<PositionTween>());
    }

    [Theory]
    [InlineData(false, 0.75f)]
    [InlineData(true, 0.25f)]
    public void PositionTweenRepeatsBackOrJumpsBackToTheStart(bool jumpBack, float y) {
        PositionTween tween = Place<PositionTween>(0f, 1f);
        tween.duration = 1f;
        tween.repeat = true;
        tween.jumpBack = jumpBack;
        // Seventy-seven frames is about a quarter into the second pass toward the placed y of 1:
        // jumping back gives 0.25, going back the other way 0.75.
        Frames(77);
        Assert.Equal(y, tween.transform.position.y, 1);
    }

    [Fact]
    public void RotationTweenTurnsThereAndBackWithoutAJump() {
        RotationTween tween = Place<RotationTween>(0f, 0f);
        tween.finalRotation = 90f;
        tween.duration = 1f;
        tween.repeat = true;
        // Tracks the angle each frame to catch any step over two degrees, then checks the peak of
        // 90 and the return near zero.
        float last = 0f, largest = 0f;
        for (int frame = 0; frame < 122; frame++) {
            Engine.Frame();
            float angle = tween.transform.localEulerAngles.z;
            Assert.True(Math.Abs(angle - last) < 2f, "jumped from " + last + " to " + angle);
            largest = Math.Max(largest, angle);
            last = angle;
        }
        Assert.Equal(90f, largest, 1);
        Assert.InRange(last, 0f, 2f);
    }

    [Fact]
    public void RotationTweenTurnsFromItsPlacedAngleThenCallsBackAndGoes() {
        RotationTween tween = Place<RotationTween>(0f, 0f);
        // The placed 90 is where the turn starts, so halfway to 180 is 135.
        tween.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
        tween.finalRotation = 180f;
        tween.duration = 1f;
        int calls = 0;
        tween.CompletionCallback.AddListener(() => calls++);
        Frames(31);
        Assert.Equal(135f, tween.transform.localEulerAngles.z, 1);
        Frames(31);
        Assert.Equal(180f, tween.transform.localEulerAngles.z, 1);
        Assert.Equal(1, calls);
        Assert.Null(tween.GetComponent<RotationTween>());
    }

    [Fact]
    public void ScaleTweenGrowsBackToThePlacedScaleThenCallsBackAndGoes() {
        ScaleTween tween = Place<ScaleTween>(0f, 0f);
        // The placed scale of 2 is the target, so from 0.5 the halfway point is 1.25.
        tween.transform.localScale = new Vector3(2f, 2f, 1f);
        tween.startScale = new Vector2(0.5f, 0.5f);
        tween.gotoInitialScale = true;
        tween.duration = 1f;
        int calls = 0;
        tween.CompletionCallback.AddListener(() => calls++);
        Frames(31);
        Assert.Equal(1.25f, tween.transform.localScale.x, 2);
        Frames(31);
        Assert.Equal(2f, tween.transform.localScale.y, 3);
        Assert.Equal(1, calls);
        Assert.Null(tween.GetComponent<ScaleTween>());
    }

    [Fact]
    public void TutorialTweenPinsZAndClearsItsTrailWhenItJumpsBack() {
        GameObject hint = new GameObject("Hint");
        hint.transform.position = new Vector3(1f, 0f, 0f);
        // The trail records one point per frame, so 31 frames leave 31 points; the jump back
        // clears it, leaving only the points since.
        TrailRenderer trail = hint.AddComponent<TrailRenderer>();
        TutorialPositionTween tween = hint.AddComponent<TutorialPositionTween>();
        tween.duration = 1f;
        tween.repeat = true;
        tween.jumpBack = true;
        tween.fixedZ = -2;
        int calls = 0;
        tween.CompletionCallback.AddListener(() => calls++);
        Frames(31);
        Assert.Equal(0.5f, hint.transform.position.x, 2);
        Assert.Equal(-2f, hint.transform.position.z);
        Assert.Equal(31, trail.positionCount);
        Frames(35);
        Assert.InRange(hint.transform.position.x, 0f, 0.1f);
        Assert.InRange(trail.positionCount, 1, 6);
        // With repeat and jumpBack off, the current pass ends the tween: one callback and the
        // component removes itself.
        tween.repeat = false;
        tween.jumpBack = false;
        Frames(60);
        Assert.Equal(1, calls);
        Assert.Null(hint.GetComponent<TutorialPositionTween>());
    }

    [Theory]
    [InlineData(true, "OABAOA")]
    [InlineData(false, "OABOAB")]
    public void KeypointsTweenWalksItsPointsAndReversesOnRepeat(bool repeat, string order) {
        // The path's own position is point O and its two children are A and B.
        GameObject path = new GameObject("Path") { tag = "GameShape" };
        Vector3[] points = { Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(1f, 1f, 0f) };
        for (int i = 1; i < points.Length; i++) {
            GameObject point = new GameObject("Point" + i);
            point.transform.position = points[i];
            point.transform.parent = path.transform;
        }
        path.AddComponent<KeypointsTween>().repeat = repeat;
        Frames(1);
        Engine.DrawGizmos();
        // A gizmo line joins the child points, white at half alpha.
        Assert.Equal(1, Printed("gizmo line (1.00, 0.00, 0.00) to (1.00, 1.00, 0.00) RGBA(1.000, 1.000, 1.000, 0.500)"));

        string visited = "";
        for (int frame = 0; frame < 360; frame++) {
            for (int i = 0; i < points.Length; i++) {
                // Records a point when the path comes within 0.12 of it, skipping a repeat of the
                // last letter: with repeat the walk reverses, without it it starts over.
                if (Vector3.Distance(path.transform.position, points[i]) < 0.12f && !visited.EndsWith("OAB"[i])) {
                    visited += "OAB"[i];
                }
            }
            Engine.Frame();
        }
        Assert.StartsWith(order, visited);
    }

    [Fact]
    public void KeypointsRotationWalksItsStepsBackAndForth() {
        KeypointsRotation rotation = Place<KeypointsRotation>(0f, 0f);
        rotation.steps = new[] { 0f, -20f, 20f, 40f };
        rotation.duration = 1f;
        // Three quarters into each step of targets 1, 2, 3, 2, 1, 0, 1, read back in 0..360: the
        // walk swings through zero to and from the negative step.
        Frames(46);
        // Each check then advances 60 frames, one step: 0 toward -20 at three quarters is -15,
        // read as 345; -20 toward 20 gives 10.
        foreach (float angle in new[] { 345f, 10f, 35f, 25f, 350f, 355f, 345f }) {
            Assert.InRange(rotation.transform.localEulerAngles.z, angle - 5f, angle + 5f);
            Frames(60);
        }
    }

    [Fact]
    public void KeypointsRotationWithoutStepsRunsOneTweenAndGoes() {
        KeypointsRotation rotation = Place<KeypointsRotation>(0f, 0f);
        // With no steps there is one turn from the placed 60 to zero, 30 at halfway, and the
        // paused second is not counted.
        rotation.transform.localEulerAngles = new Vector3(0f, 0f, 60f);
        rotation.steps = new float[0];
        rotation.duration = 1f;
        Frames(31);
        Assert.Equal(30f, rotation.transform.localEulerAngles.z, 1);
        rotation.Pause();
        Seconds(1f);
        rotation.Resume();
        Frames(31);
        Assert.Equal(0f, rotation.transform.localEulerAngles.z, 1);
        Assert.Null(rotation.GetComponent<KeypointsRotation>());
    }

    [Fact]
    public void EasingCurvesBendByTheirPower() {
        // The values match easeIn as t to the power, 0.5 squared is 0.25, and easeOut as its
        // mirror; easeInOut gives 0.125 at a quarter and 0.875 at three quarters, and power one is
        // linear.
        Assert.Equal(0.25f, EasingFunctions.easeIn(0.5f, 2f), 4);
        Assert.Equal(0.75f, EasingFunctions.easeOut(0.5f, 2f), 4);
        Assert.Equal(0.125f, EasingFunctions.easeInOut(0.25f, 2f), 4);
        Assert.Equal(0.875f, EasingFunctions.easeInOut(0.75f, 2f), 4);
        Assert.Equal(0.3f, EasingFunctions.easeOut(0.3f, 1f), 4);
    }
}
