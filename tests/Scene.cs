using UnityEngine;

// The stand-in's state is static, so tests run one at a time, each from an empty scene.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, fresh time, input and saves; scenes are built
/// with the example's builders (Scenes).</summary>
public abstract class SceneTest
{
    protected static readonly Vector2 Center = new Vector2(Screen.width / 2f, Screen.height / 2f);

    protected SceneTest()
    {
        Engine.Reset();
        Random.source = new System.Random(1);
        PlayerMovement_JS.jumping = PlayerMovement_JS.shooting = PlayerMovement_JS.jumpOn = false;
        PlayerMovement_JS.inputHorizontal = 0;
    }

    /// <summary>A heart shot as PlayerShoot_JS fires it.</summary>
    protected static void Fire(Vector3 from, Vector3 direction) =>
        ((Transform)Object.Instantiate(Scenes.HeartShot(), from, Quaternion.identity)).GetComponent<HearthBullet_JS>().direction = direction;

    /// <summary>A button pressed for one frame.</summary>
    protected static void Press(string button)
    {
        Input.SetButton(button, true);
        Engine.Frame();
        Input.SetButton(button, false);
    }

    /// <summary>A touch that begins and ends over a world point, seen by a Scenes.TouchCamera at x, y 0.</summary>
    protected static void Tap(Vector3 at)
    {
        var pixel = new Vector2(Center.x + at.x * 72, Center.y + at.y * 72);
        Touch(0, TouchPhase.Began, pixel);
        Touch(0, TouchPhase.Ended, pixel);
    }

    /// <summary>One frame with one touch.</summary>
    protected static void Touch(int finger, TouchPhase phase, Vector2 at)
    {
        Input.SetTouches(new Touch { fingerId = finger, phase = phase, position = at });
        Engine.Frame();
    }
}
