/*
 * Runs single game scripts on objects built in code and checks their motion, sprites, material
 * colour and the gizmo lines the engine prints.
 */
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest {

    [Theory]
    [InlineData(true, "success", 0.7f)]
    [InlineData(false, "failure", 0.05f)]
    public void BannerSlidesInHoldsAndSlidesOut(bool success, string sprite, float hold) {
        GameObject banner = new GameObject("Banner");
        SpriteRenderer renderer = banner.AddComponent<SpriteRenderer>();
        FailureSuccessAnimationScript script = banner.AddComponent<FailureSuccessAnimationScript>();
        script.successSprite = new Sprite { name = "success" };
        script.failureSprite = new Sprite { name = "failure" };
        // One frame passes before the animation starts, and the time after it is the reference for
        // the timing checks.
        Frames(1);
        float start = Time.time;
        script.startEnterAnimation(success);
        Assert.Equal(sprite, renderer.sprite.name);
        Assert.Equal(-15f, banner.transform.position.x, 3);

        Seconds(0.8f);
        Assert.Equal(0f, banner.transform.position.x, 3);
        Assert.Equal(-10f, banner.transform.position.z);
        // Waits while the banner rests at the centre, so the elapsed time is the slide-in plus the
        // hold, within one margin of 0.05.
        while (banner.transform.position.x < 0.01f && Time.time < start + 2f) {
            Engine.Frame();
        }
        Assert.InRange(Time.time - start, 0.75f + hold, 0.75f + hold + 0.05f);
        Seconds(1f);
        Assert.Equal(15f, banner.transform.position.x, 3);
        Assert.Equal(sprite, renderer.sprite.name);
    }

    [Fact]
    public void GameShape3DColoursItsMaterialAtStartAndDrawsASphere() {
        GameShape3D shape = Place<GameShape3D>(1f, 2f);
        MeshRenderer mesh = shape.gameObject.AddComponent<MeshRenderer>();
        // The colour is set before the first frame, and the material takes it then.
        shape.color = Color.red;
        Frames(1);
        Assert.Equal(Color.red.ToString(), mesh.materials[0].color.ToString());
        Engine.DrawGizmos();
        Assert.Equal(1, Printed("gizmo sphere (1.00, 2.00, 0.00) radius 0.2 RGBA(1.000, 0.000, 0.000, 1.000)"));
    }
}
