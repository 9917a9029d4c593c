/*
 * Drives level scenes through the test engine's simulated clock and input, then checks what the
 * level controller, hero, pickups, elevator and start flower have done. Each test builds its own
 * objects with the Scenes helpers and advances time with Engine.Run or Engine.Frame. It then reads
 * public fields of the components. Assertions sit between time steps, so the durations passed to
 * Engine.Run are part of what is checked: changing one shifts which state a later check sees.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class LevelTests : SceneTest
{
    [Fact]
    public void J11_LevelStart_HidesLoadingAfterDelayAndCountsLevelObjects()
    {
        // World 2, level 3 is expected to give loadLevelNumber 9 in the final assertion.
        var manager = LevelController(world: 2, level: 3);
        // The expected counts below are 2 flowers, 1 mushroom, 2 carrots and 6 bullets. The 6
        // bullets come from one BulletCollect and one BulletDrum, so bullets are not counted one
        // per object.
        foreach (var tag in new[] { "HappyFlower", "HappyFlower", "MadMushroom", "CarrotCollect", "CarrotCollect", "BulletCollect", "BulletDrum" })
            Obj(tag, tag);
        // An inactive carrot is not counted: carrotsNum stays 2, not 3.
        Obj("HiddenCarrot", "CarrotCollect").SetActive(false);
        // The counter object is expected to be destroyed once the level has started; the later
        // null check relies on Unity's overloaded equality for destroyed objects.
        var counter = Obj("Counter").With<ObjectsCounter_JS>();

        // The 0.14 s and 0.06 s steps bracket the switch: the loading camera is still up at 0.14
        // s, and by 0.2 s it is gone and the pause button is enabled.
        Engine.Run(0.14f);
        Assert.True(manager.loadingCam.activeSelf);
        Assert.False(manager.pauseBttn.enable);
        Engine.Run(0.06f);
        Assert.False(manager.loadingCam.activeSelf);
        Assert.True(manager.pauseBttn.enable);

        Assert.Equal((2, 1, 2, 6), (manager.happyFlowersNum, manager.mushroomsNum, manager.carrotsNum, manager.bulletsNum));
        Assert.True(counter == null);
        Assert.Equal(9, manager.loadLevelNumber);
    }

    [Theory]
    [InlineData(1, 0.2f)]
    [InlineData(0, 0f)]
    public void J11_SoundFadesInOnlyWhenSoundIsOn(int soundMute, float volumeAfterOneSecond)
    {
        // With SoundMute 1 the listener volume reaches 0.2 after one second; with 0 it stays at 0.
        // The volume is compared to two decimal places.
        PlayerPrefs.SetInt("SoundMute", soundMute);
        LevelController();
        Engine.Run(1);
        Assert.Equal(volumeAfterOneSecond, AudioListener.volume, 2);
    }

    [Fact]
    public void J12_KeyboardRunsTurnsJumpsTwiceInTheAirAndPauses()
    {
        var (manager, hero) = Level();
        var controller = hero.GetComponent<CharacterController>();
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        Input.SetAxis("Horizontal", 0);
        // Half a second of full Horizontal input puts the hero between x -2.6 and -2, so positive
        // input moves toward negative world x here.
        Assert.InRange(hero.transform.position.x, -2.6f, -2f);
        Assert.Equal(FaceDirection.FaceRight, hero.faceDirection);
        // FaceRight is expected to give a yaw of 280 degrees, compared with no decimal places.
        Assert.Equal(280f, hero.transform.eulerAngles.y, 0);

        // First jump from the ground; after 0.3 s the upward speed has fallen to between 0 and 10.
        Press("Jump");
        Engine.Run(0.3f);
        Assert.InRange(controller.velocity.y, 0f, 10f);
        // A second press in the air gives a fresh upward speed above 15, checked straight after
        // the press.
        Press("Jump");
        Assert.True(controller.velocity.y > 15f);
        Engine.Run(0.3f);
        // A third press in the air gives no boost: the speed stays below 10.
        Press("Jump");
        Assert.True(controller.velocity.y < 10f);
        Engine.Run(2);
        // After 2 s the hero has landed back at y 0, to one decimal place.
        Assert.True(controller.isGrounded);
        Assert.Equal(0f, hero.transform.position.y, 1);

        // Escape pauses the game. The time scale drops to 1e-5 rather than to zero.
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(manager.pauseGame);
        Assert.True(manager.pauseScreen.activeSelf);
        Assert.Equal(1e-5f, Time.timeScale);
    }

    [Fact]
    public void J12_LockedControlsGiveNoInput()
    {
        var (manager, hero) = Level();
        // One frame runs before ControlsActivation(0), so the lock is applied after the scene's
        // first update; the hero then stays at the origin despite axis and jump input.
        Engine.Frame();
        manager.ControlsActivation(0);
        Input.SetAxis("Horizontal", 1);
        Press("Jump");
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, hero.transform.position);
    }

    [Fact]
    public void J15_HeroPicksUpCarrotHeartAndBulletOnceAndTheHudShowsThem()
    {
        var (manager, _) = Level();
        // Lives start at 3, so the heart's +1 shows as 4.
        manager.lifesNum = 3;
        // The pickups lie at x -2, -3.5 and -5, in the path of the input. The carrot at x 20 is
        // never reached and is only a reference for the spin phase.
        var carrot = Carrot(new Vector3(-2, 0, 0));
        var heart = Heart(new Vector3(-3.5f, 0, 0));
        var bullet = BulletPickup(new Vector3(-5, 0, 0));
        var far = Carrot(new Vector3(20, 0, 0));
        var hud = manager.GetComponent<GameManagerGUI_Levels_JS>();
        Engine.Frame();
        Assert.Equal("3", Shown(hud.lifesDigit01));
        float Spin(Component c) => c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;
        // Carrot animations are expected to start at different normalized times, so pickups do not
        // spin in step.
        Assert.NotEqual(Spin(carrot), Spin(far));

        Input.SetAxis("Horizontal", 1);
        while (manager.carrotCollected == 0) Engine.Frame();
        Assert.False(carrot.collider.enabled);
        Assert.False(carrot.renderer.enabled);
        Engine.Run(1.2f);
        Input.SetAxis("Horizontal", 0);
        Engine.Frame();
        // After 1.2 s more, all three pickups count once each: 1 carrot, lives 3+1=4 and 1 bullet.
        Assert.Equal((1, 4, 1), (manager.carrotCollected, manager.lifesNum, manager.bullets));
        // The HUD pads each value to its digit count: three digits for carrots, two for bullets
        // and one for lives.
        Assert.Equal("001", Shown(hud.carrotDigit01, hud.carrotDigit02, hud.carrotDigit03));
        Assert.Equal("01", Shown(hud.bulletDigit01, hud.bulletDigit02));
        Assert.Equal("4", Shown(hud.lifesDigit01));
        Engine.Run(0.5f);
        // Half a second later the carrot and the bullet are destroyed, but the heart is only
        // deactivated.
        Assert.True(carrot == null && bullet == null);
        Assert.False(heart.gameObject.activeSelf);
    }

    [Fact]
    public void J15_CountersAreClampedAndTheHudShowsTheClampedValues()
    {
        // Values over the caps are written directly. Within 0.04 s they are clamped to 999
        // carrots, 99 bullets and 5 lives.
        var manager = LevelController();
        Engine.Frame();
        manager.carrotCollected = 1500;
        manager.bullets = 150;
        manager.lifesNum = 9;
        Engine.Run(0.04f);
        Assert.Equal((999, 99, 5), (manager.carrotCollected, manager.bullets, manager.lifesNum));
        var hud = manager.GetComponent<GameManagerGUI_Levels_JS>();
        // The six digits read carrots 999, bullets 99 and lives 5, in that order.
        Assert.Equal("999995", Shown(hud.carrotDigit01, hud.carrotDigit02, hud.carrotDigit03, hud.bulletDigit01, hud.bulletDigit02, hud.lifesDigit01));
    }

    /// <summary>A level with a raycast zone and an elevator platform whose top is at y -1.</summary>
    static GameObject ElevatorInZone(System.Action<FlowerElevator_Action_JS> set = null)
    {
        LevelController();
        var zone = Obj("RaycastZone");
        // The 40-unit zone box covers every object these tests place near the origin.
        zone.Box(40);
        zone.With<RabyRaycastSwitch_JS>();
        var elevator = Obj("Elevator", Tags.parentObject, new Vector3(0, -1.5f, 0));
        // The collider is 1 unit high and centred at y -1.5, so its top is at -1.5+0.5=-1.
        elevator.With<BoxCollider>(b => b.size = new Vector3(3, 1, 3));
        elevator.With<Animator>();
        elevator.With(set);
        return elevator;
    }

    [Fact]
    public void J22_ElevatorCarriesTheHeroInItsZoneUntilOutOfReach()
    {
        // With isHappy set and horizontalSpeed 2, the elevator is expected past x -0.5 after 2 s.
        // The hero, parented to it, matches its x to two decimals.
        var elevator = ElevatorInZone(e => { e.isHappy = true; e.horizontalSpeed = 2; });
        var hero = Hero(Vector3.zero);
        Engine.Run(2);
        Assert.Same(elevator.transform, hero.transform.parent);
        Assert.True(elevator.transform.position.x < -0.5f);
        Assert.Equal(elevator.transform.position.x, hero.transform.position.x, 2);
        // The jump takes the hero out of reach, and within 0.3 s it is unparented.
        Press("Jump");
        Engine.Run(0.3f);
        Assert.Null(hero.transform.parent);
    }

    [Fact]
    public void J22_SteppingOffTheElevatorOntoGroundLeavesIt()
    {
        var elevator = ElevatorInZone();
        Ground(-1.5f, -10);
        var hero = Hero(Vector3.zero);
        Engine.Run(0.5f);
        Assert.Same(elevator.transform, hero.transform.parent);
        // The elevator box spans x -1.5 to 1.5. Walking for a second takes the hero past x -3,
        // onto the ground, and the hero is unparented.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Assert.True(hero.transform.position.x < -3);
        Assert.Null(hero.transform.parent);
    }

    [Fact]
    public void J11_TheStartFlowerHoldsTheHeroThenOpensAndGivesControlsBack()
    {
        var (manager, _) = Level();
        var flower = StartEndFlower(FlowerType.StartLevel, Vector3.zero);
        var keyboard = manager.GetComponent<KeyboardController_JS>();
        // At 0.9 s the hero is held in the flower with movement off and the flower still shut. By
        // 1.1 s the flower is open but movement is still off. By 1.9 s movement is back and
        // playerInFlower is cleared.
        Engine.Run(0.9f);
        Assert.True(manager.playerInFlower && !keyboard.canMove && !flower.flowerOpen);
        Engine.Run(0.2f);
        Assert.True(flower.flowerOpen && !keyboard.canMove);
        Engine.Run(0.8f);
        Assert.True(keyboard.canMove && !manager.playerInFlower);
    }

    [Fact]
    public void J15_LegacyPickupsCountForTheHelicopterTooAndBonusCarrotsForTheHero()
    {
        var (manager, _) = Level(DeviceType.TouchDevice);
        // The helicopter and its pickups sit at x 10, away from the hero, so anything counted from
        // them comes from the helicopter's contact.
        var heli = Obj("Helicopter", Tags.helicopter, new Vector3(10, 0, 0));
        heli.Box(1, false);
        heli.With<Rigidbody>();
        GameObject Legacy(string tag)
        {
            var pickup = Pickup("Legacy", tag, heli.transform.position);
            pickup.With<Animation>();
            return pickup;
        }
        var carrot = Legacy(Tags.carrotCollect).With<CarrotCollect_Legacy_JS>(c => c.particleBurst = Burst());
        Legacy(Tags.bulletCollect).With<Collectible_BulletLegacy_JS>(c => c.particleBurst = Burst());
        // A regular bullet pickup is added at the same spot as the legacy ones.
        BulletPickup(heli.transform.position);
        var bonus = Obj("Bonus");
        // The bonus carrot sits on the hero at the origin, under a Bonus parent object.
        Pickup("BonusCarrot", Tags.carrotCollect, Vector3.zero, bonus.transform).With<CarrotCollect_Bonus_JS>(c => c.particleBurst = Burst());
        Engine.Run(0.1f);
        // Expected totals are 2 carrots (the legacy one and the bonus one) and 1 bullet: the two
        // bullet pickups at the helicopter add only one.
        Assert.Equal((2, 1), (manager.carrotCollected, manager.bullets));
        Engine.Run(0.5f);
        // The legacy carrot and the whole Bonus parent are destroyed afterward.
        Assert.True(carrot == null && bonus == null);
    }

    [Fact]
    public void J15_AFormationSpawnsItsPickupsInItsSlotsAndTurnsThem()
    {
        var formation = Obj("Formation", null, new Vector3(0, 5, 0));
        // Slots carrotPos_1 to carrotPos_3 sit at x 1 to 3, y 5, as children of the formation at
        // (0, 5, 0).
        for (int i = 1; i <= 3; i++) Obj("carrotPos_" + i, null, new Vector3(i, 5, 0), formation.transform);
        var pickup = Engine.Prefab(Obj("FormationCarrot"));
        // numberOfcarrots matches the three slots; the formation turns 90 degrees per second about
        // z.
        formation.With<HeartRotateFormation_JS>(f => { f.numberOfcarrots = 3; f.carrotObject = pickup.transform; f.rotationSpeed = new Vector3(0, 0, 90); });
        Engine.Run(1);
        Assert.Equal(3, Count("FormationCarrot(Clone)"));
        var first = formation.transform.Find("carrotPos_1").GetChild(0);
        // After 1 s at 90 degrees per second the formation has made a quarter turn. Slot 1, offset
        // (1, 0) from the pivot, moves to (0, 1): world x 0 and y 5+1=6.
        Assert.Equal(6f, first.position.y, 1);
        Assert.Equal(0f, first.position.x, 1);
    }
}
