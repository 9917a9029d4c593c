/*
 * Drives one play-through as a player would: it loads "Index", feeds touches, button presses and
 * stick values through Input, advances frames with Engine and prints checkpoints read back from
 * the scripts' objects and PlayerPrefs. Every step waits through Until, which runs 0.02 s frames
 * until a condition holds and throws TimeoutException otherwise, so a script that stops reacting
 * ends the run instead of hanging it. The steps depend on their order, because each Find or
 * GetComponent looks at the scene the previous waits brought up. Main returns 0 only after every
 * wait has succeeded.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for one play-through. It loads the title screen, then gives
/// the input a player would (touches, keys), runs frames and prints what the scripts did. It adds
/// no game logic: what it prints is read from the scripts' objects and the saves.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every Touch lands at this point, the middle of the screen; it is computed once from
    /// Screen.width and Screen.height.
    /// </summary>
    static readonly Vector3 center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

    public static int Main()
    {
        Engine.Reset();
        // A fixed seed makes UnityEngine.Random give the same sequence on each run, so printed
        // numbers can be compared between runs.
        UnityEngine.Random.source = new System.Random(7);
        Scenes.Register();
        Application.LoadLevel("Index");
        Frame();

        var camera = GameObject.Find("Camera").transform;
        var play = GameObject.Find("PlayButton");
        // The camera eases down, so the wait is first for the button, then for the camera y to
        // fall below 0.3, before touching the middle, where the play button sits at the origin.
        Until(() => play.activeSelf);
        Say($"the play button shows with the camera at y {camera.position.y:F1}");
        Until(() => camera.position.y < 0.3f);
        Touch();

        var digits = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController_WorldChoose_JS>().digitGUI;
        Say($"carrots collected so far: {Scenes.Shown(digits)}");
        // The side button is driven by SendMessage, calling SlideRight directly rather than
        // through a touch.
        GameObject.Find("RightSideButton").SendMessage("SlideRight");
        var world = GameObject.Find("World1").transform;
        Until(() => world.position.x == 0);
        Say("the right side button slid world 1 into view");
        Engine.Run(0.1f);
        Touch();

        Touch();

        var manager = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameManager_Levels_JS>();
        var keyboard = manager.GetComponent<KeyboardController_JS>();
        var hero = GameObject.FindGameObjectWithTag(Tags.player).transform;
        // Marks the level start for the delay printed once the controls come back.
        float levelStart = Time.time;
        Say($"level {manager.loadLevelNumber}: {manager.carrotsNum} carrots, {manager.happyFlowersNum} flower, {manager.bulletsNum} bullets counted; controls locked: {!keyboard.canMove}");
        Until(() => keyboard.canMove);
        Say($"the start flower opened and gave the controls back {Time.time - levelStart:F2} s into the level");

        Input.SetButton("Jump", true);
        Frame();
        Input.SetButton("Jump", false);
        float top = hero.position.y;
        // The highest y is tracked in the same callback that checks isGrounded, so it is sampled
        // once per frame until the hero lands.
        Until(() => { top = Math.Max(top, hero.position.y); return hero.GetComponent<CharacterController>().isGrounded; });
        Say($"jumped {top:F1} high and landed");

        // x -12 is four units short of the happy flower at -16 that Scenes.Level places, so the
        // shot is fired toward it.
        RunTo(hero, -12);
        var hud = manager.GetComponent<GameManagerGUI_Levels_JS>();
        Say($"HUD: carrots {Scenes.Shown(hud.carrotDigit01, hud.carrotDigit02, hud.carrotDigit03)}, hearts {Scenes.Shown(hud.bulletDigit01, hud.bulletDigit02)}, lives {Scenes.Shown(hud.lifesDigit01)}");
        Shoot();
        Say($"a heart cheered the flower up: {manager.flowerHappy} happy; bonus carrots make the level's total {manager.carrotsNum}");

        // x -21 is five units short of the end flower at -26.
        RunTo(hero, -21);
        Say($"HUD: carrots {Scenes.Shown(hud.carrotDigit01, hud.carrotDigit02, hud.carrotDigit03)}, hearts {Scenes.Shown(hud.bulletDigit01, hud.bulletDigit02)}");
        Shoot();
        var endFlower = GameObject.Find("EndLevelFlower").GetComponent<FlowerStartEnd_Action_JS>();
        Say($"a heart opened the end flower: {endFlower.flowerOpen}");

        var achievements = GameObject.Find("Achievements").GetComponent<AchievementsService>();
        Input.SetAxis("Horizontal", 1);
        Until(() => !keyboard.canMove);
        Input.SetAxis("Horizontal", 0);
        // Messages starting with Collect, Bullet or Double are left out, so only the other
        // achievement messages print.
        Say($"in the end flower; sent to the achievements service: {string.Join(", ", achievements.received.Where(m => !m.StartsWith("Collect") && !m.StartsWith("Bullet") && !m.StartsWith("Double")))}");

        // The level select takes longer to come up than the default 10 s allows, so this wait
        // allows 30 s.
        Until(() => Application.loadedLevelName == "World_01", 30);
        Say("saved: " + string.Join(", ", new[] { "Active2", "Carrots1", "Flowers1", "Mushrooms1", "CarrotCollected", "CurrentWorld" }
            .Select(k => $"{k}={PlayerPrefs.GetInt(k)}")));
        Frame();
        var button = GameObject.Find("Level1");
        // Material 0 is skipped; LevelButton gives the model four materials, so three texture
        // names print.
        var leaves = button.transform.Find("char_flowerButton_MDL").GetComponent<Renderer>().materials.Skip(1).Select(m => m.mainTexture.name);
        // First throws InvalidOperationException if layer 0 is in none of the three states.
        string mood = new[] { "Sad", "Neutral", "Happy" }.First(s => button.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(s));
        Say($"level 1's button shows its leaves: {string.Join(", ", leaves)}; it looks {mood}");
        return 0;
    }

    static void Say(string line) => Console.WriteLine($"  {line}");

    static void Frame() => Engine.Frame();

    /// <summary>
    /// done is tested only after each frame, never before the first one; the default 10 s allows
    /// about 500 frames.
    /// </summary>
    static void Until(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Frame();
            if (done()) return;
        }
        throw new TimeoutException("the play-through stopped short in " + Application.loadedLevelName);
    }

    /// <summary>A touch at the middle of the screen: it begins in one frame and ends in the next.</summary>
    static void Touch()
    {
        // Began and Ended each last one frame, and a third frame runs after the release before the
        // next step.
        Input.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Began, position = center });
        Frame();
        Input.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Ended, position = center });
        Frame();
        Frame();
    }

    /// <summary>Holds the stick toward -x until the hero gets there.</summary>
    static void RunTo(Transform hero, float x)
    {
        Input.SetAxis("Horizontal", 1);
        Until(() => hero.position.x <= x);
        // The axis goes back to 0 and one more frame runs, so the hero is no longer driven when
        // the next step begins.
        Input.SetAxis("Horizontal", 0);
        Frame();
    }

    static void Shoot()
    {
        // Fire1 is pressed for one frame, then 1.5 s of frames let the heart fly and whatever it
        // reaches respond.
        Input.SetButton("Fire1", true);
        Frame();
        Input.SetButton("Fire1", false);
        Engine.Run(1.5f);
    }
}
