/*
 * Builds small scenes in code, advances a simulated clock with Engine.Run and Engine.Frame, and
 * asserts on component state for the later game systems. These cover mushroom enemies (sighting,
 * chasing, turning, sleeping, shooting, dying), moving hazards and decor driven by animator
 * curves, tip screens, the end-of-level flower and its board, the helicopter level, music carried
 * across scene loads, and assorted texture and screen helpers. Shared builders (Watching,
 * EndOfLevel, WalkIn, Helicopter) set up the common contraptions. Every object and field value
 * must be in place before time is advanced, because the components read them on their first
 * update.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class EndTests : SceneTest
{
    /// <summary>
    /// Directions handed to Fire for the heart shots.
    /// </summary>
    static readonly Vector3 Right = new Vector3(1, 0, 0), Left = new Vector3(-1, 0, 0);

    /// <summary>
    /// Places the hero at the given point, a size-6 sight zone carrying MushroomRaycastSwitch_JS,
    /// and a mushroom at the origin inside it, so a hero at x = 4 starts out in view.
    /// </summary>
    static MadMushroom_Controller_JS Watching(Vector3 hero, bool walkShoot = false)
    {
        Level(hero: hero);
        var zone = Obj("SightZone");
        zone.Box(6);
        zone.With<MushroomRaycastSwitch_JS>();
        var mushroom = Mushroom(Vector3.zero);
        // The mode is switched before any frame runs, so the mushroom's first update already sees
        // WalkShoot.
        if (walkShoot) mushroom.mushMode = MushMode.WalkShoot;
        return mushroom;
    }

    [Fact]
    public void J29_AMushroomPatrolsChasesTheHeroItSeesAndPatrolsWhenItLosesHim()
    {
        var mushroom = Watching(new Vector3(4, 0, 0));
        var anim = mushroom.GetComponent<Animator>();
        // At 0.04 s the mushroom has not yet reacted to the hero and still patrols, with WalkSpeed
        // equal to patroolSpeed; by 0.34 s the sighting has switched it to chasing.
        Engine.Run(0.04f);
        Assert.True(mushroom.patroolingState);
        Assert.Equal(mushroom.patroolSpeed, anim.GetFloat("WalkSpeed"));
        Engine.Run(0.3f);
        Assert.True(mushroom.chasingState && !mushroom.patroolingState);
        // Moving the hero to x = -4 takes him out of sight, and 0.04 s is enough for the mushroom
        // to drop the chase.
        GameObject.FindGameObjectWithTag(Tags.player).transform.position = new Vector3(-4, 0, 0);
        Engine.Run(0.04f);
        Assert.True(mushroom.patroolingState && !mushroom.chasingState);
        // Chase is called directly to show that a default-mode mushroom chases without entering
        // the shooting state.
        mushroom.Chase();
        Assert.True(mushroom.chasingState && !mushroom.shootingState);
        // The dust trail follows the DustTrailCrv animator curve: a value of 0.5 must start the
        // particle system within a single frame.
        anim.SetFloat("DustTrailCrv", 0.5f);
        Engine.Frame();
        Assert.True(mushroom.GetComponent<MadMush_DustTrail>().dustTrail.isPlaying);
    }

    [Fact]
    public void J29_AMushroomTurnsAtTriggersAtAnotherMushroomAndWhenStuckAndIgnoresSightingsWhileTurning()
    {
        // The turning mushroom starts inside a right-turn trigger. The stuck mushroom at x = 10
        // has stuckLimit 1, and the pair at x = 20 and 20.8 overlap closely enough to meet each
        // other.
        var turning = Watching(new Vector3(4, 0, 0));
        var turn = Obj("TurnRight", Tags.changeDirTrigger);
        turn.Box();
        turn.With<MadMush_ChangeDirTrigger_JS>(t => t.changeDirectionTo = ChangeDirectionTo.ChangeRight);
        var stuck = Mushroom(new Vector3(10, 0, 0));
        stuck.stuckLimit = 1;
        var pair = new[] { Mushroom(new Vector3(20, 0, 0)), Mushroom(new Vector3(20.8f, 0, 0)) };
        Engine.Run(0.3f);
        // The hero stands in the sight zone, yet at 0.3 s there is no chase, because sightings are
        // ignored while the mushroom turns.
        Assert.False(turning.chasingState);
        Engine.Run(0.3f);
        Assert.Equal(MushFaceDirection.FaceRight, turning.mushFaceDirection);
        Assert.True(turning.patroolingState);
        Assert.True(pair.All(m => m.mushFaceDirection == MushFaceDirection.FaceRight));
        // At 0.6 s the stuck mushroom still faces left. By 2 s it has given up and faced right.
        Assert.Equal(MushFaceDirection.FaceLeft, stuck.mushFaceDirection);
        Engine.Run(1.4f);
        Assert.Equal(MushFaceDirection.FaceRight, stuck.mushFaceDirection);
        // Facing right corresponds to a y rotation of 270 degrees, compared to 0 decimal places.
        Assert.Equal(270f, turning.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void J29_AHeartPutsAMushroomToSleepAndItIgnoresTheHeroUntilItWakes()
    {
        var mushroom = Watching(new Vector3(4, 0, 0));
        // With getShotPause 1 the mushroom sleeps for about a second. It is frozen at 0.5 s after
        // the shot and chasing again by 1.4 s.
        mushroom.getShotPause = 1;
        Engine.Frame();
        Fire(new Vector3(-3, 0, 0), Right);
        Engine.Run(0.5f);
        Assert.True(mushroom.freezeState && mushroom.sleepParticles.gameObject.activeSelf);
        Assert.False(mushroom.chasingState);
        Engine.Run(0.9f);
        Assert.True(mushroom.chasingState && !mushroom.freezeState);
    }

    [Fact]
    public void J29_AWalkShootMushroomShootsInsteadOfChasingOneBulletPerCurveRise()
    {
        // A WalkShoot mushroom that sights the hero enters the shooting state instead of chasing
        // and sets the Shoot animator bool.
        var mushroom = Watching(new Vector3(4, 0, 0), walkShoot: true);
        var anim = mushroom.GetComponent<Animator>();
        Engine.Run(0.5f);
        Assert.True(mushroom.shootingState && !mushroom.chasingState);
        Assert.True(anim.GetBool("Shoot"));
        // ShootCrv is held at 1 for 0.1 s, which spans several frames, and then dropped to 0. Two
        // such rises yield exactly two bullets, so a bullet is fired on each rising edge of the
        // curve, not on every frame it stays high.
        for (int rise = 0; rise < 2; rise++)
        {
            anim.SetFloat("ShootCrv", 1);
            Engine.Run(0.1f);
            anim.SetFloat("ShootCrv", 0);
            Engine.Frame();
        }
        Assert.Equal(2, Count("MushroomBullet(Clone)"));
    }

    [Fact]
    public void J29_LandingOnAMushroomsHeadKillsItOnce()
    {
        // The mushroom exists before the level, and the hero drops onto its head from y = 4.
        var mushroom = Mushroom(Vector3.zero);
        var (manager, hero) = Level(hero: new Vector3(0, 4, 0));
        Engine.Run(0.3f);
        // Within 0.3 s the kill is counted once and the hero is bounced upward faster than 10.
        Assert.Equal(1, manager.mushKilled);
        Assert.True(hero.GetComponent<CharacterController>().velocity.y > 10);
        Engine.Run(0.2f);
        // By 0.5 s the kill has spawned one MushBonus clone and carrotsNum is 1.
        Assert.Equal((1, 1), (Count("MushBonus(Clone)"), manager.carrotsNum));
        // After 2 more seconds the mushroom is deactivated, the kill count is still 1, and the
        // achievement was reported exactly once; the hero landing on a dying mushroom does not
        // count it again.
        Engine.Run(2);
        Assert.False(mushroom.gameObject.activeSelf);
        Assert.Equal(1, manager.mushKilled);
        Assert.Single(GameObject.Find("Achievements").GetComponent<AchievementsService>().received, "MushKilledAch");
    }

    [Fact]
    public void J30_MovingHazardsCycleAndSpin()
    {
        var trap = Obj("WoodTrap");
        trap.With<AudioSource>();
        var wood = Obj("Wood", null, default, trap.transform).With<Animator>();
        // Schedule with startDelay 0.5 and both pauses 1: WoodUp is false at 0.4 s, true at 0.6 s,
        // false at 1.6 s and true again at 2.6 s.
        trap.With<WoodTrap_JS>(w => { w.startDelay = 0.5f; w.goUpPause = 1; w.goDwnPause = 1; });
        var spin = Obj("SpinWood");
        var spinAnim = spin.With<Animator>();
        // Direction 1 with speed 2 selects the SpinNode_Pos_360 state and copies 2 into
        // FullRotationSpeed. Direction -1 with FullRotation_Front selects SpinBall_Front_Neg_360
        // for the ball.
        spin.With<SpinWood_JS>(s => { s.directionOfRotation = 1; s.rotationSpeed = 2; });
        var ball = Obj("SpinBall");
        var ballAnim = ball.With<Animator>();
        ball.With<SpinBallFull_JS>(s => { s.directionOfRotation = -1; s.rotationType = RotationType.FullRotation_Front; });
        Engine.Run(0.4f);
        Assert.False(wood.GetBool("WoodUp"));
        Engine.Run(0.2f);
        Assert.True(wood.GetBool("WoodUp"));
        Engine.Run(1);
        Assert.False(wood.GetBool("WoodUp"));
        Engine.Run(1);
        Assert.True(wood.GetBool("WoodUp"));
        Assert.True(spinAnim.GetCurrentAnimatorStateInfo(0).IsName("SpinNode_Pos_360"));
        Assert.Equal(2f, spinAnim.GetFloat("FullRotationSpeed"));
        Assert.True(ballAnim.GetCurrentAnimatorStateInfo(0).IsName("SpinBall_Front_Neg_360"));
        // After the same 2.6 s the two spinners are at different normalized times.
        Assert.NotEqual(spinAnim.GetCurrentAnimatorStateInfo(0).normalizedTime, ballAnim.GetCurrentAnimatorStateInfo(0).normalizedTime);
    }

    [Fact]
    public void J30_DecorAnswersItsCurvesAndTheHerosContact()
    {
        Level();
        var hammer = Obj("Hammer");
        var hammerAnim = hammer.With<Animator>();
        var head = Obj("HammerHead").With<AudioSource>();
        // leftDust and rightDust are separate particle systems on the hammer. Which one plays
        // depends on the sign of HitDustCrv.
        var action = hammer.With<char_FlowerHammer_Action_JS>(h => { h.hammerHead = head; h.leftDust = Particles(hammer); h.rightDust = Particles(hammer); });
        var board = Obj("Board");
        var boardAnim = board.With<Animator>();
        var arrow = board.With<BoardArrow_Action_JS>();
        var direction = Obj("ArrowTrigger", null, new Vector3(-2, 0, 0));
        direction.Box();
        direction.With<BoardArrow_DirectionTrigger_JS>(d => { d.arrowDirectionChange = ArrowDirection.LeftUp; d.targetBoard = new[] { arrow }; });
        var sound = Obj("Sound", null, new Vector3(-2, 0, 0));
        sound.Box();
        var soundSource = sound.With<AudioSource>();
        sound.With<IndividualSound_Action_JS>();
        // Three flying flowers are built so that their random IdleSpinRand picks can be compared
        // with each other.
        var flyAnims = Enumerable.Range(0, 3).Select(i =>
        {
            var fly = Obj("FlyFlower");
            fly.With<FlowerFly_Action_JS>();
            return fly.With<Animator>();
        }).ToArray();
        var legacy = Obj("LegacyFly").With<Animation>();
        legacy.gameObject.With<FlowerFly_ActionLegacy_JS>();

        // After 1.1 s the hammer has entered its hit loop.
        Engine.Run(1.1f);
        Assert.True(hammerAnim.GetBool("HitLoop"));
        // One frame with HitGroundCrv at 0.5 plays the hammer head's sound, and one with a
        // negative HitDustCrv starts leftDust. Raising DustCleanCrv then stops the dust again.
        hammerAnim.SetFloat("HitGroundCrv", 0.5f);
        hammerAnim.SetFloat("HitDustCrv", -0.5f);
        Engine.Frame();
        Assert.True(head.isPlaying && action.leftDust.isPlaying);
        hammerAnim.SetFloat("DustCleanCrv", 0.5f);
        Engine.Frame();
        Assert.False(action.leftDust.isPlaying);
        var idles = flyAnims.Select(a => a.GetFloat("IdleSpinRand")).ToArray();
        // Each IdleSpinRand value is a whole number from 0 to 6, and the three flowers do not all
        // pick the same one.
        Assert.True(idles.All(idle => idle >= 0 && idle <= 6 && idle == (int)idle));
        Assert.True(idles.Distinct().Count() > 1);
        // The legacy Animation variant plays a clip named Idle_01 through Idle_06.
        Assert.Matches("^Idle_0[1-6]$", legacy.playing);

        // Positive Horizontal input carries the hero toward negative x, as the other walking tests
        // also show. Within 0.4 s he reaches the arrow and sound triggers at x = -2.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.4f);
        Assert.Equal((int)ArrowDirection.LeftUp, boardAnim.GetInteger("Direction"));
        Assert.True(soundSource.isPlaying);
    }

    [Fact]
    public void J30_TheColliderSwitchLetsTheHeroThroughASolidFlower()
    {
        // The hero starts at y = 3 above a solid box at y = 0.5. The larger PassZone around both
        // holds that box's collider in FlowerFly_ColliderSwitch_JS.
        var (_, hero) = Level(hero: new Vector3(0, 3, 0));
        var solid = Obj("FlyFlowerBody", null, new Vector3(0, 0.5f, 0));
        var body = solid.Box(1, false);
        var pass = Obj("PassZone", null, new Vector3(0, 1, 0));
        pass.Box(3);
        pass.With<FlowerFly_ColliderSwitch_JS>(s => s.objectCollider = body);
        Engine.Run(1);
        // After 1 s the hero stands on the ground at y = 0, so the switch let him fall through the
        // solid box.
        Assert.Equal(0f, hero.transform.position.y, 2);
    }

    [Fact]
    public void J30_ATipPausesTheGameUntilFireAndATipTouchLoadsOn()
    {
        Level();
        var screen = Obj("TipScreen");
        screen.With<Renderer>();
        screen.With<TipScreen_JS>();
        screen.SetActive(false);
        var tip = Obj("TipTrigger");
        tip.Box();
        tip.With<TipScreenTrigger_JS>(t => { t.UIScreen = screen; t.UITexture = Tex("Tip"); });
        // A single frame with the hero on the tip trigger shows the screen with the Tip texture
        // and slows time to 0.001.
        Engine.Frame();
        Assert.Equal(0.001f, Time.timeScale);
        Assert.True(screen.activeSelf);
        Assert.Equal("Tip", screen.renderer.material.mainTexture.name);
        // Fire1 restores normal time and hides the screen, even while time is slowed.
        Press("Fire1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(screen.activeSelf);

        // The touch path: the touch camera and the Next button share x = 30, and a tap activates
        // the button. It turns on the loading camera and loads levelToLoad.
        TouchCamera(new Vector3(30, 0, 0));
        var loadingCam = Obj("LoadingCam");
        loadingCam.SetActive(false);
        Button("Next", new Vector3(30, 0, 0)).With<LoadingScreenTips_JS>(l => { l.levelToLoad = "Level_02"; l.loadingCam = loadingCam; });
        Engine.Frame();
        Tap(default);
        Assert.True(loadingCam.activeSelf);
        Assert.Equal("Level_02", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds a level with a start flower and the hero at the origin and an end flower with its
    /// board at x = -5. After 2 s it cheers the end flower with a heart shot fired left from x =
    /// -1, and one second later asserts that it is open. Callers can therefore walk the hero
    /// straight in.
    /// </summary>
    static (GameManager_Levels_JS, PlayerMovement_JS, FlowerStartEnd_Action_JS) EndOfLevel()
    {
        Register();
        var manager = LevelController(1, 2);
        Ground(-20, 20);
        StartEndFlower(FlowerType.StartLevel, Vector3.zero);
        var hero = Hero(Vector3.zero);
        var flower = StartEndFlower(FlowerType.EndLevel, new Vector3(-5, 0, 0), Board());
        Engine.Run(2);
        Fire(new Vector3(-1, 0, 0), Left);
        Engine.Run(1);
        Assert.True(flower.flowerOpen);
        return (manager, hero, flower);
    }

    /// <summary>
    /// Holds the hero walking until the manager reports him inside the flower, then releases the
    /// input so he stops. The loop has no frame limit and ends only when playerInFlower becomes
    /// true.
    /// </summary>
    static void WalkIn(GameManager_Levels_JS manager)
    {
        Input.SetAxis("Horizontal", 1);
        while (!manager.playerInFlower) Engine.Frame();
        Input.SetAxis("Horizontal", 0);
    }

    /// <summary>
    /// Copies the calls recorded by the achievement service into an array, in order, so that tests
    /// can compare the exact sequence.
    /// </summary>
    static string[] Received() => GameObject.Find("Achievements").GetComponent<AchievementsService>().received.ToArray();

    [Fact]
    public void J31_TheEndFlowerTakesTheHeroSubmitsScoresAndTheBoardSavesAndReturnsToTheWorld()
    {
        // A saved total of 10 collected carrots plus 12 collected in this level must be saved as
        // 22.
        PlayerPrefs.SetInt("CarrotCollected", 10);
        var (manager, hero, flower) = EndOfLevel();
        // Every target is met (12 of 12 carrots, 1 of 1 happy flower), so entering the flower
        // sends the three-star achievement. It comes right after the leaderboard submission of 12.
        manager.carrotsNum = manager.carrotCollected = 12;
        manager.happyFlowersNum = manager.flowerHappy = 1;
        WalkIn(manager);
        // Entering the flower takes control from the keyboard controller.
        Assert.False(manager.GetComponent<KeyboardController_JS>().canMove);
        Assert.Equal(new[] { "SubmitLeaderboard 12", "GetThreeStarsAch", "ResetCollectibleInlevel", "SaveAchievementsValuePrefs" }, Received());
        // After 3.6 s the flower has closed and every progress key the board writes is set to 1.
        Engine.Run(3.6f);
        Assert.False(flower.flowerOpen);
        var board = GameObject.Find("EndBoard(Clone)").GetComponent<char_FlowerBoard_Action_JS>();
        Assert.Equal("Active3 Carrots2 Flowers2 Mushrooms2 CurrentWorld", string.Join(" ",
            new[] { "Active3", "Carrots2", "Flowers2", "Mushrooms2", "CurrentWorld" }.Where(k => PlayerPrefs.GetInt(k) == 1)));
        Assert.Equal(22, PlayerPrefs.GetInt("CarrotCollected"));
        Engine.Run(2.1f);
        // After 2.1 more seconds the board's three digit renderers spell 012 for the 12 carrots,
        // and its second material shows the CarrotLeaf texture.
        Assert.Equal("012", string.Concat(board.carrotNumbers.Select(r => r.material.mainTexture.name)));
        Assert.Equal("CarrotLeaf", board.boardGeo.renderer.materials[1].mainTexture.name);
        // Five seconds later the board returns to World_01.
        Engine.Run(5);
        Assert.Equal("World_01", Application.loadedLevelName);
    }

    [Fact]
    public void J31_ThreeStarsNeedEveryTargetAnUncheckedKindSavesNoStarAndTheEndRunsOnce()
    {
        var (manager, hero, flower) = EndOfLevel();
        // With checkFlowers off and only 4 of 5 carrots collected, no three-star achievement is
        // sent. Carrots2 and Flowers2 stay 0, while Mushrooms2 is still saved as 1.
        flower.endLevelBoard.GetComponent<char_FlowerBoard_Action_JS>().checkFlowers = false;
        manager.carrotsNum = 5;
        manager.carrotCollected = 4;
        WalkIn(manager);
        // The hero is pulled out to the origin for one frame and put back into the flower at x =
        // -5, so he enters a second time. The call list still has each entry once, and only one
        // EndBoard exists.
        hero.transform.position = Vector3.zero;
        Engine.Frame();
        hero.transform.position = new Vector3(-5, 0, 0);
        Engine.Run(4);
        Assert.Equal(new[] { "SubmitLeaderboard 4", "ResetCollectibleInlevel", "SaveAchievementsValuePrefs" }, Received());
        Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("Carrots2"), PlayerPrefs.GetInt("Flowers2"), PlayerPrefs.GetInt("Mushrooms2")));
        Assert.Equal(1, Count("EndBoard(Clone)"));
    }

    /// <summary>
    /// Switches the manager to a Chopper level and builds the helicopter with its pilot and
    /// geometry children. Height limits are 15 and 4.1, vertical force 8 and horizontal force 3.
    /// rabyGeo and chopperGeo are the same object, so hiding one hides the other.
    /// </summary>
    static ChopperMovement_JS Helicopter(GameManager_Levels_JS manager, Vector3 at)
    {
        manager.levelType = LevelType.Chopper;
        var heli = Obj("Helicopter", Tags.helicopter, at);
        heli.Box();
        heli.With<Rigidbody>();
        heli.With<AudioSource>();
        var pilot = Obj("Pilot", null, at, heli.transform);
        pilot.With<Animator>();
        var geo = Obj("RabyGeo", null, at, heli.transform);
        return heli.With<ChopperMovement_JS>(c =>
        {
            c.verticalForce = 8; c.horizontalForce = 3; c.upperLimit = 15; c.lowerLimit = 4.1f;
            c.helicopterChar = pilot.transform; c.rabyGeo = c.chopperGeo = geo; c.deathParticles = Burst(); c.deadParticlePos = heli.transform;
        });
    }

    [Fact]
    public void J32_TheHelicopterRisesWhileHeldSinksOtherwiseAndFliesOnWithTheCamera()
    {
        var manager = LevelController();
        // Starting at y = 8 with the camera following, the helicopter drifts toward negative x. On
        // that way it passes through the speed-change zone at x = -3 that sets newSpeed 6.
        var heli = Helicopter(manager, new Vector3(0, 8, 0));
        var camera = Obj("Camera", null, new Vector3(0, 8, 15)).With<CameraFollowChopper_JS>(c => c.target = heli.transform);
        var speed = Obj("SpeedChange", null, new Vector3(-3, 6, 0));
        speed.Box(6);
        speed.With<ChopperSpeedChange_JS>(s => s.newSpeed = 6);
        var touch = Obj("FlyButton").With<ChopperTransition_JS>();
        Engine.Run(1);
        // Without Jump held the helicopter sinks, so after 1 s it is below its starting height.
        Assert.True(heli.transform.position.y < 8);
        Assert.True(heli.transform.position.x < 0);
        float low = heli.transform.position.y;
        // Holding Jump for 2 s lifts it more than one unit above the lowest point recorded.
        Input.SetButton("Jump", true);
        Engine.Run(2);
        Input.SetButton("Jump", false);
        Assert.True(heli.transform.position.y > low + 1);
        Assert.Equal(6f, heli.horizontalForce);
        // The camera tracks the helicopter's x, compared to 0 decimal places.
        Assert.Equal(heli.transform.position.x, camera.transform.position.x, 0);
        // With controls switched by ControlsActivation(0), the touch button's OnTouchBegin and
        // OnTouchEnd messages set and clear jumping directly.
        manager.ControlsActivation(0);
        touch.SendMessage("OnTouchBegin");
        Assert.True(heli.jumping);
        touch.SendMessage("OnTouchEnd");
        Assert.False(heli.jumping);
    }

    [Fact]
    public void J32_HeightStaysWithinItsBoundsAndGroundContactStopsIt()
    {
        var manager = LevelController();
        var heli = Helicopter(manager, new Vector3(0, 8, 0));
        Input.SetButton("Jump", true);
        float top = 0;
        // 600 frames with Jump held record the highest point, which must lie between upperLimit 15
        // and 15.7.
        for (int i = 0; i < 600; i++) { Engine.Frame(); top = System.Math.Max(top, heli.transform.position.y); }
        Input.SetButton("Jump", false);
        float bottom = 99;
        // 1000 frames without Jump record the lowest point, which must lie between 3.9 and 5,
        // around lowerLimit 4.1.
        for (int i = 0; i < 1000; i++) { Engine.Frame(); bottom = System.Math.Min(bottom, heli.transform.position.y); }
        Assert.InRange(top, 15f, 15.7f);
        Assert.InRange(bottom, 3.9f, 5f);
        // A static-object box placed on the helicopter stops it. After a 0.1 s settle its x stays
        // the same to two decimals over the next second.
        var ground = Obj("Ground", Tags.staticObject, heli.transform.position);
        ground.Box(2, false);
        Engine.Run(0.1f);
        float x = heli.transform.position.x;
        Engine.Run(1);
        Assert.Equal(x, heli.transform.position.x, 2);
    }

    [Fact]
    public void J32_ACrashCostsALifeAndACrashWithNoneLeftShowsTheDeadScreen()
    {
        var manager = LevelController();
        // The helicopter's only life is lost on the crash zone around it.
        manager.lifesNum = 1;
        manager.deadScreen = Obj("DeadScreen");
        manager.deadScreen.SetActive(false);
        var heli = Helicopter(manager, new Vector3(0, 8, 0));
        var crash = Obj("Crash", null, new Vector3(0, 8, 0));
        crash.Box(4);
        crash.With<DeathTrigger_JS>();
        // Within 0.1 s the life count drops to 0 and the hero's geometry is hidden.
        Engine.Run(0.1f);
        Assert.Equal(0, manager.lifesNum);
        Assert.False(heli.rabyGeo.activeSelf);
        // The dead screen is still hidden at 2.9 s and shown by 3.1 s, so it appears in that
        // window after the crash.
        Engine.Run(2.8f);
        Assert.False(manager.deadScreen.activeSelf);
        Engine.Run(0.2f);
        Assert.True(manager.deadScreen.activeSelf);
    }

    [Fact]
    public void J32_TheEndFlowerEndsTheLevelOnlyForTheHelicopter()
    {
        var manager = LevelController();
        var heli = Helicopter(manager, new Vector3(10, 8, 0));
        // A separate player-tagged body waits inside the end flower for a full second. No end
        // screen appears, because only the helicopter ends the level.
        var player = Obj("Raby", Tags.player, new Vector3(-10, 8, 0));
        player.Box(1, false);
        player.With<Rigidbody>();
        var end = Obj("EndFlower", null, new Vector3(-10, 8, 0));
        end.Box(2);
        end.With<Animator>();
        end.With<AudioSource>();
        var screen = Engine.Prefab(Obj("EndScreen"));
        end.With<Flower_HelicopterEnd_JS>(f => { f.endLevelScreen = screen; f.redParticles = Particles(end); f.endLevelBoardPos = end.transform; });
        Engine.Run(1);
        Assert.Equal(0, Count("EndScreen(Clone)"));
        // Moving the helicopter into the flower spawns exactly one end screen within 0.6 s, sets
        // playerInFlower and marks the helicopter's endLevel.
        heli.transform.position = new Vector3(-10, 8, 0);
        Engine.Run(0.6f);
        Assert.Equal(1, Count("EndScreen(Clone)"));
        Assert.True(manager.playerInFlower);
        Assert.True(heli.endLevel);
    }

    [Fact]
    public void J33_MusicSurvivesLoadsTakesEachScenesClipKeepsItsTimeAndStopsWhenTold()
    {
        var theme = new AudioClip { name = "Theme" };
        // Adds a MusicManager to the scene being built, saying whether to play and which clip.
        void Manager(bool play, AudioClip clip) =>
            Obj("MusicManager").With<MusicManager_JS>(m => { m.playIndexMusic = play; m.musicToPlay = clip; });
        // Only scene A creates the Music object with MusicScript_AllLevels. Later scenes contain
        // just a manager, so the same AudioSource must outlive every load.
        Engine.AddScene("A", 50, () => { Obj("Music").With<AudioSource>(a => a.clip = theme).gameObject.With<MusicScript_AllLevels>(); Manager(true, theme); });
        Engine.AddScene("A2", 53, () => Manager(true, theme));
        Engine.AddScene("B", 51, () => Manager(true, new AudioClip { name = "Forest" }));
        Engine.AddScene("C", 52, () => Manager(false, null));
        Application.LoadLevel("A");
        Engine.Frame();
        var music = GameObject.Find("Music").audio;
        Engine.Run(2);
        Assert.True(music.isPlaying);
        // After 2 s in scene A the theme plays at a volume of about 0.5, compared to one decimal.
        Assert.Equal(0.5f, music.volume, 1);
        // Scene A2 asks for the same clip, so the clip is kept and its playback time stays at
        // 12.5.
        music.time = 12.5f;
        Application.LoadLevel("A2");
        Engine.Frame();
        Assert.Equal(("Theme", 12.5f), (music.clip.name, music.time));
        // Scene B asks for a different clip. It is swapped in from time 0 and starts below 0.1
        // volume.
        Application.LoadLevel("B");
        Engine.Run(0.04f);
        Assert.True(music.isPlaying && music.gameObject.activeSelf);
        Assert.Equal(("Forest", 0f), (music.clip.name, music.time));
        Assert.True(music.volume < 0.1f);
        // Scene C's manager has playIndexMusic false, which stops the music.
        Application.LoadLevel("C");
        Engine.Frame();
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void J33_ScenesWithoutAMusicManagerLeaveTheMusicOff()
    {
        // Scene B has no music manager at all, and after loading it the music from A is not
        // playing.
        Engine.AddScene("A", 50, () => Obj("Music").With<AudioSource>().gameObject.With<MusicScript_AllLevels>());
        Engine.AddScene("B", 51, () => { });
        Application.LoadLevel("A");
        Engine.Frame();
        Application.LoadLevel("B");
        Engine.Frame();
        Assert.False(GameObject.Find("Music").audio.isPlaying);
    }

    [Fact]
    public void J34_TextureHelpersSetTheirTextures()
    {
        var plane = Obj("Plane").With<Renderer>();
        Obj("Camera").With<Camera_Background_JS>(c => { c.backgroundPlane = plane; c.textureToApply = Tex("Sky"); });
        var loaded = Obj("Loaded").With<Renderer>();
        loaded.gameObject.With<LoadTexture_JS>(l => l.textureToLoad = Tex("Wood"));
        var tiled = Obj("Tiled").With<Renderer>();
        // xTile 2 becomes the material's texture scale x, and yOffset 0.5 becomes its texture
        // offset y.
        tiled.gameObject.With<TextureOffset_JS>(t => { t.xTile = 2; t.yOffset = 0.5f; });
        var number = Obj("Number").With<Renderer>();
        // PlaneNumber_JS picks the digit texture for numberToDisplay, so 7 shows the texture named
        // 7.
        number.gameObject.With<PlaneNumber_JS>(p => { p.numberToDisplay = 7; p.leafNumberTextures = Digits(); });
        Engine.Frame();
        Assert.Equal("Sky Wood 7", string.Join(" ", new[] { plane, loaded, number }.Select(r => r.material.mainTexture.name)));
        Assert.Equal((2f, 0.5f), (tiled.material.mainTextureScale.x, tiled.material.mainTextureOffset.y));
    }

    [Fact]
    public void J34_ScreenHelpersScaleSetTheFrameRateAndToggleTheResolution()
    {
        var gui = Obj("Gui");
        gui.With<GUIScale_JS>();
        Obj("Fps").With<Target_FPS_JS>();
        Obj("Ouya").With<OuyaController_JS>();
        // After one frame the screen is 1920 by 1080 and the target frame rate is 60.
        Engine.Frame();
        Assert.Equal((1920, 1080, 60), (Screen.width, Screen.height, Application.targetFrameRate));
        // The GUI's y scale is 0.1 times the 1920/1080 aspect ratio, about 0.178, checked to three
        // decimals.
        Assert.Equal(0.1f * 1920 / 1080, gui.transform.localScale.y, 3);
        // The Switch Resolution button changes the screen to 1280 by 720.
        Press("Switch Resolution");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
    }

    [Fact]
    public void J34_SpeedDisplayManualMoversAndBurstsWork()
    {
        var moving = Obj("MovingCamera").With<CameraSpeedShow>();
        var display = Obj("Speed").With<GUIText>();
        display.gameObject.With<CameraDisplaySpeed>(d => d.cam = moving);
        Ground(-20, 20);
        var walker = Obj("Walker");
        walker.With<CharacterController>();
        walker.With<CharMove_DELETE>();
        var flyer = Obj("Flyer", null, new Vector3(0, 5, 0));
        flyer.With<CharacterController>();
        flyer.With<ChopperManual_JS>();
        var burst = Obj("Burst").With<ParticleSystem>(p => p.startLifetime = 0.5f);
        burst.gameObject.With<ParticleBurst_JS>();
        Engine.Frame();
        Input.SetAxis("Horizontal", 1);
        // The watched camera moves 0.1 units on each of five frames, and the display shows 5.00 to
        // two decimals.
        for (int i = 0; i < 5; i++)
        {
            moving.transform.position += new Vector3(0.1f, 0, 0);
            Engine.Frame();
        }
        Assert.Equal("5.00", display.text);
        // Both manual movers respond to positive Horizontal input by moving past x = 0.1.
        Assert.True(walker.transform.position.x > 0.1f && flyer.transform.position.x > 0.1f);
        Engine.Run(1);
        // A burst with a 0.5 s lifetime is gone within 1 s. Unity's overloaded equality makes a
        // destroyed component compare equal to null.
        Assert.True(burst == null);
    }
}
