/*
 * Steps levels built by the Scenes helpers through a frame-driven engine and checks how play
 * behaves: touch and keyboard controls, heart shots, carrot-throwing damage, death and
 * checkpoints, and the pause menu. Each test builds its own scene with Level, LevelController or a
 * local builder, advances time with Engine.Frame or Engine.Run, and then asserts on component
 * fields, positions and active flags. Destroyed objects are detected through Unity's overloaded
 * equality, where a destroyed object compares equal to null. HeldButton repeats a message every
 * frame while a chosen EasyButton is enabled, which acts like a finger held on that button.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

/// <summary>Plays a held EasyButton's part: while the widget is enabled it sends its message each frame.</summary>
public class HeldButton : MonoBehaviour
{
    /// <summary>
    /// Widget whose enable flag gates sending; while it is unset, Update sends nothing.
    /// </summary>
    public EasyButton button;
    public GameObject receiver;
    public string message;

    void Update()
    {
        // The Unity bool check on button skips frames where it is unassigned or destroyed, but
        // once it is enabled, receiver must be set or SendMessage throws on the null reference.
        if (button && button.enable) receiver.SendMessage(message);
    }
}

public class PlayTests : SceneTest
{
    [Fact]
    public void J13_JoystickDrivesTheHeroAndTouchButtonsJumpShootAndPause()
    {
        var (manager, hero) = Level(DeviceType.TouchDevice);
        var ios = manager.GetComponent<iOS_Controller_JS>();
        var controller = hero.GetComponent<CharacterController>();
        // One frame lets the controls settle: joystick mode starts with its three widgets on and
        // the buttons panel inactive.
        Engine.Frame();
        Assert.True(ios.moveJoystick.enable && ios.jumpButton.enable && ios.shootButton.enable);
        Assert.False(ios.buttonsTransition.activeSelf);
        // Twenty-five steps of 0.1 move the knob 2.5 units right in total, one step per frame; the
        // hero must then end between -2.6 and -2.2 on x.
        for (int i = 0; i < 25; i++)
        {
            ios.joystickMoveCtrl.transform.position += new Vector3(0.1f, 0, 0);
            Engine.Frame();
        }
        Assert.InRange(hero.transform.position.x, -2.6f, -2.2f);

        // One frame after the touch, vertical velocity is above 15; 0.3 s later it must have
        // fallen below 10.
        ios.jumpButton.SendMessage("OnTouchBegin");
        Engine.Frame();
        Assert.True(controller.velocity.y > 15);
        Engine.Run(0.3f);
        Assert.True(controller.velocity.y < 10);
        ios.shootButton.SendMessage("OnTouchBegin");
        Engine.Frame();
        Assert.True(hero.GetComponent<Animator>().GetBool("Shooting"));

        // The pause button reaches the manager through the same message name as the manager's own
        // PauseSwitch.
        manager.pauseBttn.SendMessage("PauseSwitch");
        Engine.Frame();
        Assert.True(manager.pauseGame);
    }

    [Fact]
    public void J13_LockedControlsSwitchEveryWidgetOffAndGiveNoInput()
    {
        var (manager, hero) = Level(DeviceType.TouchDevice);
        var ios = manager.GetComponent<iOS_Controller_JS>();
        Engine.Frame();
        // Controls are switched off before the knob moves, so the ten moves must leave the hero
        // exactly at the origin.
        manager.ControlsActivation(0);
        for (int i = 0; i < 10; i++)
        {
            ios.joystickMoveCtrl.transform.position += new Vector3(0.1f, 0, 0);
            Engine.Frame();
        }
        Assert.False(ios.moveJoystick.enable || ios.jumpButton.enable || ios.shootButton.enable || ios.moveLeftBttn.enable || ios.moveRightBttn.enable);
        Assert.Equal(Vector3.zero, hero.transform.position);
    }

    [Fact]
    public void J13_ATouchReleasedBeforeTheNextFrameGivesNoJump()
    {
        var (manager, hero) = Level(DeviceType.TouchDevice);
        Engine.Frame();
        var jump = manager.GetComponent<iOS_Controller_JS>().jumpButton;
        // Begin and end arrive before any frame runs, so no Update ever sees the button held, and
        // the hero's y must stay at 0.
        jump.SendMessage("OnTouchBegin");
        jump.SendMessage("OnTouchEnd");
        Engine.Run(0.2f);
        Assert.Equal(0f, hero.transform.position.y);
    }

    [Fact]
    public void J13_InButtonsModeTheRunButtonsMoveTheControl()
    {
        // Set before Level so the level starts in buttons mode rather than joystick mode.
        PlayerPrefs.SetInt("ControlsState", 1);
        // The finger exists before the level but gets its receiver and button only afterwards; its
        // button check keeps it silent until then.
        var finger = Obj("Finger").With<HeldButton>(h => h.message = "RunLeft");
        var (manager, hero) = Level(DeviceType.TouchDevice);
        var ios = manager.GetComponent<iOS_Controller_JS>();
        finger.receiver = ios.buttonsTransition;
        finger.button = ios.moveLeftBttn;
        // Half a second of RunLeft each frame must carry the hero to between 2 and 2.6 on x, with
        // both run buttons and the buttons panel active.
        Engine.Run(0.5f);
        Assert.True(ios.buttonsTransition.activeSelf && ios.moveLeftBttn.enable && ios.moveRightBttn.enable);
        Assert.InRange(hero.transform.position.x, 2f, 2.6f);
    }

    [Fact]
    public void J14_EachShotPeakFiresOneHeartThatCheersWhatItHits()
    {
        var (manager, _) = Level();
        // Two bullets, so one shot leaves exactly one and the count can be checked as (1, 1) with
        // flowerHappy.
        manager.bullets = 2;
        HappyFlower(new Vector3(4, -1, 0));
        Engine.Run(0.5f);
        // The 0.5 s wait comes before the press; 0.2 s after it exactly one bulletShot-tagged
        // heart exists, flying at z 0.
        Press("Fire1");
        Engine.Run(0.2f);
        var hearts = GameObject.FindGameObjectsWithTag(Tags.bulletShot);
        Assert.Single(hearts);
        Assert.Equal(0f, hearts[0].transform.position.z);
        // By 0.5 s after the press the heart has reached the flower at x 4, cheered it once, cost
        // one bullet and been destroyed.
        Engine.Run(0.3f);
        Assert.Equal((1, 1), (manager.flowerHappy, manager.bullets));
        Assert.True(hearts[0] == null);
    }

    [Fact]
    public void J14_AHeartThatHitsNothingExpiresAfterItsLifetime()
    {
        var (manager, _) = Level();
        manager.bullets = 1;
        Press("Fire1");
        // Still alive at 4.9 s and gone by 5.1 s, so an unhindered heart expires between those
        // times.
        Engine.Run(4.9f);
        var heart = GameObject.FindGameObjectWithTag(Tags.bulletShot);
        Assert.True(heart != null);
        Engine.Run(0.2f);
        Assert.True(heart == null);
    }

    [Fact]
    public void J14_WithNoBulletsNoHeartLeavesAndTheNoticeBlinks()
    {
        var (_, hero) = Level();
        var notice = hero.GetComponent<PlayerShoot_JS>().noBulletsGUI;
        // No bullet count is set here; the press must launch nothing, show the notice within 0.1 s
        // and hide it again by 1.3 s.
        Press("Fire1");
        Engine.Run(0.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag(Tags.bulletShot));
        Assert.True(notice.activeSelf);
        Engine.Run(1.2f);
        Assert.False(notice.activeSelf);
    }

    /// <summary>
    /// A trigger sphere with a Rigidbody moving at -5 on x; started at x 3 it reaches a hero at the
    /// origin in about 3 / 5 = 0.6 s, which is why the damage tests run 0.6 s.
    /// </summary>
    static GameObject MushroomBullet(Vector3 at)
    {
        var bullet = Obj("MushroomBullet", null, at);
        bullet.With<SphereCollider>(s => s.isTrigger = true);
        bullet.With<Rigidbody>();
        bullet.With<MushroomBullet_JS>(b => { b.moveDirection = new Vector3(-5, 0, 0); b.lifeTime = 3; b.mushDirection = -1; });
        return bullet;
    }

    [Fact]
    public void J16_AHitThrowsCarrotsAndTakesThemOff()
    {
        var (manager, _) = Level();
        manager.carrotCollected = 5;
        var bullet = MushroomBullet(new Vector3(3, 0, 0));
        Engine.Run(0.6f);
        // One to three carrots are thrown, the count falls by exactly that many, the bullet is
        // destroyed, and no life is lost while carrots were held.
        int thrown = Count("ThrownCarrot(Clone)");
        Assert.InRange(thrown, 1, 3);
        Assert.Equal(5 - thrown, manager.carrotCollected);
        Assert.True(bullet == null);
        Assert.Equal(5, manager.lifesNum);
        // One more second and every thrown carrot clone has been removed.
        Engine.Run(1);
        Assert.Equal(0, Count("ThrownCarrot(Clone)"));
    }

    [Fact]
    public void J16_AHitKicksTheHeroUpOnceWhileTheDamageClipPlays()
    {
        var (manager, hero) = Level();
        manager.carrotCollected = 5;
        MushroomBullet(new Vector3(3, 0, 0));
        while (manager.carrotCollected == 5) Engine.Frame();
        var anim = hero.GetComponent<Animator>();
        // The Damage clip is forced on; over the next 30 frames the highest y must be 3 to 6, and
        // after Idle plus 0.6 s the hero is back on y 0 to two decimals.
        anim.Play("Base Layer.Damage");
        float top = 0;
        for (int i = 0; i < 30; i++, Engine.Frame()) top = System.Math.Max(top, hero.transform.position.y);
        anim.Play("Base Layer.Idle");
        Engine.Run(0.6f);
        Assert.InRange(top, 3, 6);
        Assert.Equal(0f, hero.transform.position.y, 2);
    }

    [Fact]
    public void J16_AMadMushroomsTouchHurtsLikeItsBullet()
    {
        var (manager, _) = Level();
        manager.carrotCollected = 5;
        // A mushroom at x 0.5 already overlaps the hero, so one frame is enough; 5 carrots falling
        // to 2 to 4 means one to three thrown, the same as a bullet hit.
        Mushroom(new Vector3(0.5f, 0, 0));
        Engine.Frame();
        Assert.InRange(manager.carrotCollected, 2, 4);
    }

    [Fact]
    public void J16_AThrowNeverExceedsTheCarrotsHeld()
    {
        var (manager, hero) = Level();
        manager.carrotCollected = 2;
        // A minimum of 3 with only 2 held: exactly 2 are thrown and none remain, so the throw is
        // capped by the carrots held.
        hero.GetComponent<PlayerDamageThrow_JS>().minObjectThrow = 3;
        MushroomBullet(new Vector3(3, 0, 0));
        Engine.Run(0.6f);
        Assert.Equal((2, 0), (Count("ThrownCarrot(Clone)"), manager.carrotCollected));
    }

    [Fact]
    public void J16_AHitWithNoCarrotsSendsTheHeroBackAndCostsALife()
    {
        var (manager, hero) = Level();
        MushroomBullet(new Vector3(3, 0, 0));
        // With no carrots the hit costs a life, 5 to 4, and 1.5 s later the hero sits at y 2 to
        // one decimal.
        Engine.Run(0.6f);
        Assert.Equal(4, manager.lifesNum);
        Engine.Run(1.5f);
        Assert.Equal(2f, hero.transform.position.y, 1);
    }

    [Fact]
    public void J17_DeathSendsTheHeroBackToTheLastCheckpoint()
    {
        var (manager, hero) = Level();
        var checkpoint = Obj("CheckPoint", null, new Vector3(-3, 0, 0));
        checkpoint.Box();
        checkpoint.With<CheckPoint_JS>();
        var death = Obj("Death", null, new Vector3(-6, 0, 0));
        death.Box();
        death.With<DeathTrigger_JS>();
        // Walking continues frame by frame until the death trigger takes the first life; the axis
        // is then released.
        Input.SetAxis("Horizontal", 1);
        while (manager.lifesNum == 5) Engine.Frame();
        Input.SetAxis("Horizontal", 0);
        var respawn = hero.checkPointPosition + Vector3.up;
        // The respawn point is the checkpoint position plus one up, and its x must be between -2.5
        // and -1.9.
        Assert.InRange(respawn.x, -2.5f, -1.9f);
        var geo = hero.transform.Find("RabyGeos_grp").gameObject;
        Assert.False(geo.activeSelf);
        Assert.Equal(1, Count("Burst(Clone)"));
        // At 1.45 s the hero is still past x -5 near the death box; 0.1 s later it is at the
        // respawn point but not yet alive and with its CharacterController off.
        Engine.Run(1.45f);
        Assert.True(hero.transform.position.x < -5);
        Engine.Run(0.1f);
        Assert.Equal(respawn, hero.transform.position);
        Assert.False(hero.isAlive || hero.GetComponent<CharacterController>().enabled);
        // After another 0.5 s the body geometry is shown again and the hero is alive with its
        // controller on.
        Engine.Run(0.5f);
        Assert.True(geo.activeSelf && hero.isAlive && hero.GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void J17_AtNoLivesTheDeadScreenShowsAndPausingIsRefused()
    {
        var (manager, hero) = Level();
        // With no lives left the death trigger at the origin kills at once; the dead screen is
        // assigned inactive so its activation can be timed.
        manager.lifesNum = 0;
        manager.deadScreen = Obj("DeadScreen");
        manager.deadScreen.SetActive(false);
        var death = Obj("Death");
        death.Box();
        death.With<DeathTrigger_JS>();
        // The dead screen stays hidden at 0.9 s and is shown by 1.1 s, with keyboard movement off
        // and Escape refused as a pause.
        Engine.Run(0.9f);
        Assert.False(hero.isAlive);
        Assert.False(manager.deadScreen.activeSelf);
        Engine.Run(0.2f);
        Assert.True(manager.deadScreen.activeSelf);
        Assert.False(manager.GetComponent<KeyboardController_JS>().canMove);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.False(manager.pauseGame);
    }

    [Fact]
    public void J17_EachHazardSendsTheHeroBack()
    {
        var (manager, hero) = Level();
        var spin = Obj("SpinWood");
        spin.With<Animator>();
        spin.With<SpinWood_JS>();
        var trap = Obj("WoodTrapTrigger");
        trap.With<WoodTrapTrigger_JS>();
        var flowerBullet = Obj("FlowerBullet");
        flowerBullet.With<ShootFlowerBullet_JS>(b => b.lifeTime = 5);
        var ball = Obj("TwinBall");
        ball.With<ParticleSystem>();
        ball.With<FlowerShootTwin_Ball_JS>(b => b.ballRotateSpeed = 0);
        var hazards = new[] { spin, trap, flowerBullet, ball };
        // Every hazard gets a box and starts inactive so each touches the hero only when its turn
        // comes.
        foreach (var hazard in hazards)
        {
            hazard.Box();
            hazard.SetActive(false);
        }
        Engine.Run(0.1f);
        // Each hazard is placed on the hero, active for 0.06 s, then moved to x 100 if not
        // destroyed, and 2.5 s are left to recover; four hazards take the lives from 5 to 1.
        foreach (var hazard in hazards)
        {
            hazard.transform.position = hero.transform.position;
            hazard.SetActive(true);
            Engine.Run(0.06f);
            if (hazard) hazard.transform.position = new Vector3(100, 0, 0);
            Engine.Run(2.5f);
        }
        Assert.Equal(1, manager.lifesNum);
    }

    [Fact]
    public void J17_BoardCheckpointLightsUpOnceAndSetsTheCheckpoint()
    {
        var (_, hero) = Level();
        var board = Obj("Board", null, new Vector3(-2, 0, 0));
        board.Box();
        board.With<Renderer>();
        board.With<AudioSource>();
        var particles = Obj("Particles", null, default, board.transform);
        particles.SetActive(false);
        board.With<dyn_boardCheckPoint_JS>(b => { b.activeTexture = Tex("Lit"); b.particles = particles.With<ParticleSystem>(); });
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.4f);
        // Walking onto the board at x -2 sets the checkpoint to its position plus one up within
        // 0.4 s and turns its particles on.
        Assert.Equal(new Vector3(-2, 1, 0), hero.checkPointPosition);
        Assert.True(particles.activeSelf);
        // A second later the board shows the Lit texture and the particle object has been
        // destroyed.
        Engine.Run(1);
        Assert.Equal("Lit", board.renderer.material.mainTexture.name);
        Assert.True(particles == null);
    }

    [Fact]
    public void J17_DeathTriggerSwitchesOffMushroomsFallenCarrotsAndShots()
    {
        var (manager, _) = Level();
        var death = Obj("Death", null, new Vector3(10, 0, 0));
        death.Box(2);
        death.With<DeathTrigger_JS>();
        // Builds an object both named and tagged with the given tag inside the death box, with a
        // Rigidbody so the trigger reports it.
        GameObject Faller(string tag)
        {
            var faller = Obj(tag, tag, new Vector3(10, 0, 0));
            faller.Box(0.5f, false);
            faller.With<Rigidbody>();
            return faller;
        }
        var mushroom = Faller(Tags.madMushroom);
        var carrot = Faller(Tags.carrotCollect);
        var shot = Faller(Tags.bulletShot);
        // With carrots at 5, the fallen carrot being switched off must drop the count to 4; the
        // mushroom is switched off too while the shot is destroyed.
        manager.carrotsNum = 5;
        Engine.Frame();
        Assert.False(mushroom.activeSelf || carrot.activeSelf);
        Assert.Equal(4, manager.carrotsNum);
        Assert.True(shot == null);
    }

    /// <summary>
    /// Builds the pause menu under the manager's pause screen: a camera at z 20 turned 180 degrees
    /// looks back at the origin, and the Play, Sound, Replay and Back buttons sit at y 1.5, 0, -1.5
    /// and -3, which the Tap positions in the tests match.
    /// </summary>
    static GameObject PauseMenu(GameManager_Levels_JS manager)
    {
        var camera = TouchCamera(new Vector3(0, 0, 20));
        camera.transform.rotation = Quaternion.Euler(0, 180, 0);
        var screen = manager.pauseScreen;
        Renderer Digit(string name) => Obj(name, null, default, screen.transform).With<Renderer>();
        screen.With<PauseScreenAction_JS>(p =>
        {
            p.mainCamera = camera.transform;
            p.worldDigit = Digit("WorldDigit"); p.dash = Digit("Dash"); p.levelDigit = Digit("LevelDigit");
            p.numbersTextures = Digits();
            p.dashTexture = Tex("-");
        });
        GameObject PauseButton(string name, float y)
        {
            var button = Button(name, new Vector3(0, y, 0));
            button.transform.parent = screen.transform;
            return button;
        }
        PauseButton("Play", 1.5f).With<PausePlayBttn_JS>(b => { b.textureOn = Tex("on"); b.textureOff = Tex("off"); });
        PauseButton("Sound", 0).With<PauseSoundBttn_JS>(b => { b.textureOn = Tex("on"); b.textureOff = Tex("off"); });
        PauseButton("Replay", -1.5f).With<PauseReplayBttn_JS>(b => b.gameManager = manager);
        PauseButton("Back", -3).With<PauseBackBttn_JS>(b => b.gameManager = manager);
        return screen;
    }

    [Fact]
    public void J18_PauseShowsTheMenuWhoseButtonsToggleSoundAndResume()
    {
        // World 2, level 4, which the digit renderers must show as "2-4".
        var manager = LevelController(2, 4);
        var screen = PauseMenu(manager);
        Engine.Frame();
        Input.PressKey(KeyCode.Escape);
        // 0.04 s after Escape the game is paused, the screen shown, time scaled to 1e-5 and
        // keyboard movement blocked.
        Engine.Run(0.04f);
        Assert.True(manager.pauseGame && screen.activeSelf);
        Assert.Equal(1e-5f, Time.timeScale);
        Assert.False(manager.GetComponent<KeyboardController_JS>().canMove);
        var action = screen.GetComponent<PauseScreenAction_JS>();
        Assert.Equal("2-4", string.Concat(new[] { action.worldDigit, action.dash, action.levelDigit }.Select(r => r.material.mainTexture.name)));
        Assert.Equal(Vector3.zero, screen.transform.position);

        // The Sound button at y 0 starts off; a tap at the origin hits it.
        var sound = screen.transform.Find("Sound").renderer.material;
        Assert.Equal("off", sound.mainTexture.name);
        Tap(default);
        // One tap gives SoundMute 1, texture "on" and volume 1; a second gives back 0, "off" and
        // 0.
        Assert.Equal((1, "on", 1f), (PlayerPrefs.GetInt("SoundMute"), sound.mainTexture.name, AudioListener.volume));
        Tap(default);
        Assert.Equal((0, "off", 0f), (PlayerPrefs.GetInt("SoundMute"), sound.mainTexture.name, AudioListener.volume));

        // Play at y 1.5 resumes: the screen hides, time scale returns to 1 and movement is allowed
        // again.
        Tap(new Vector3(0, 1.5f, 0));
        Assert.False(manager.pauseGame || screen.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(manager.GetComponent<KeyboardController_JS>().canMove);
    }

    [Fact]
    public void J18_ReplayReloadsTheLevelAndBackLoadsItsWorld()
    {
        int builds = 0;
        // Registers scene index 10 whose build counts how often it runs, so a reload shows up as a
        // second build.
        Engine.AddScene("Level_10", 10, () => { builds++; PauseMenu(LevelController(2, 4)); });
        Application.LoadLevel(10);
        Engine.Run(0.04f);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        // Replay at y -1.5 reloads index 10, giving two builds in all.
        Tap(new Vector3(0, -1.5f, 0));
        Assert.Equal((10, 2), (Application.loadedLevel, builds));
        Engine.Frame();
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        // Back at y -3 loads the world scene for world 2, named World_02.
        Tap(new Vector3(0, -3, 0));
        Assert.Equal("World_02", Application.loadedLevelName);
    }

    [Fact]
    public void J18_PauseIsRefusedInAFlowerOrWithoutAScreenAndTheBackgroundPauses()
    {
        var manager = LevelController();
        Engine.Frame();
        // While the player is in a flower, neither PauseSwitch nor the application-pause message
        // pauses the game.
        manager.playerInFlower = true;
        manager.PauseSwitch();
        manager.SendMessage("OnApplicationPause", true);
        Assert.False(manager.pauseGame);
        manager.playerInFlower = false;
        var screen = manager.pauseScreen;
        // Without a pause screen PauseSwitch is also refused; once the screen is restored, the
        // application-pause message pauses and shows it.
        manager.pauseScreen = null;
        manager.PauseSwitch();
        Assert.False(manager.pauseGame);
        manager.pauseScreen = screen;
        manager.SendMessage("OnApplicationPause", true);
        Assert.True(manager.pauseGame && screen.activeSelf);
    }
}
