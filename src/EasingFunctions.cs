using UnityEngine;

/// <summary>
/// Power curves on 0..1. Power 1 is linear; a higher power eases harder.
/// </summary>
public class EasingFunctions {

    public static float easeIn (float t, float power) {
        return Mathf.Pow(t, power);
    }

    public static float easeOut (float t, float power) {
        return 1f - Mathf.Pow(1f - t, power);
    }

    /// <summary>
    /// Eases in over the first half and out over the second.
    /// </summary>
    public static float easeInOut (float t, float power) {
        if (t < 0.5f) {
            return Mathf.Pow(2f * t, power) / 2f;
        }
        return 1f - Mathf.Pow(2f * (1f - t), power) / 2f;
    }
}
