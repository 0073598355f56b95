using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a timed animation: update gets the progress from 0 to 1 once a frame, then complete is
/// called. The coroutines run on an object of its own, made on first use.
/// </summary>
public class AnimationHelper : MonoBehaviour {

    private static AnimationHelper runner;

    public static void Animate (float startTime, float duration, Action<float> update, Action complete) {
        if (runner == null) {
            runner = new GameObject("AnimationHelper").AddComponent<AnimationHelper>();
        }
        runner.StartCoroutine(run(startTime, duration, update, complete));
    }

    private static IEnumerator run (float startTime, float duration, Action<float> update, Action complete) {
        while (true) {
            float t = Mathf.Clamp01((Time.time - startTime) / duration);
            update(t);
            if (t >= 1f) {
                break;
            }
            yield return null;
        }
        complete();
    }
}
