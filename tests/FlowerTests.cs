/*
 * Tests the flower contraptions by building each one in code, cheering or saddening it with heart
 * shots, bullets or mushrooms, advancing the simulated clock, and checking animator, activation
 * and manager state. Covered are happy flowers and their carrot bonus, jump flowers, guide flowers
 * and their bridges, elevators, tunnel doors and door faces, shooting and twin flowers, teleport
 * pairs, show/hide flowers and zones, and red mushrooms. Builder methods return the main action
 * component, with its trigger children already parented so they move with it. Tests set fields on
 * that component before time runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class FlowerTests : SceneTest
{
    static readonly Vector3 Right = new Vector3(1, 0, 0), Left = new Vector3(-1, 0, 0);

    /// <summary>An object with an animator, an audio source and a trigger box, as most flowers have.</summary>
    static GameObject Flower(string name, string tag = null, Vector3 at = default, Transform parent = null, float size = 1)
    {
        var flower = Obj(name, tag, at, parent);
        flower.Box(size);
        flower.With<Animator>();
        flower.With<AudioSource>();
        return flower;
    }

    [Fact]
    public void J19_AHeartCheersAFlowerUpAndItThrowsBonusCarrotsOnce()
    {
        var manager = LevelController();
        manager.carrotsNum = 3;
        var flower = HappyFlower(new Vector3(3, 0, 0));
        // A heart fired right from the origin reaches the happy flower at x = 3.
        Fire(Vector3.zero, Right);
        Engine.Run(0.3f);
        // At 0.3 s the flower counts as happy and its sad particles have stopped, but no bonus has
        // appeared yet.
        Assert.Equal(1, manager.flowerHappy);
        Assert.False(flower.sadParticles.isPlaying);
        Assert.Equal(0, Count("HeartBonus(Clone)"));
        Engine.Run(0.25f);
        int bonus = Count("HeartBonus(Clone)");
        // By 0.55 s between 2 and 5 bonus carrots have appeared, and carrotsNum rose by exactly
        // that many. For example, 3 bonuses take it from 3 to 6.
        Assert.InRange(bonus, 2, 5);
        Assert.Equal(3 + bonus, manager.carrotsNum);
        Assert.Equal(1, Count("StarBurst(Clone)"));
        // A bonus carrot is thrown upward with a velocity of exactly 5.
        Assert.True(GameObject.Find("HeartBonus(Clone)").rigidbody.velocity.y == 5);
        Assert.False(flower.sadParticles.gameObject.activeSelf);
    }

    [Fact]
    public void J19_AMushroomSaddensAFlowerAndASecondCheerCountsWithoutABonus()
    {
        var manager = LevelController();
        HappyFlower(new Vector3(3, 0, 0));
        Fire(Vector3.zero, Right);
        Engine.Run(1);
        int bonus = Count("HeartBonus(Clone)");
        // A mushroom with makeFlowersSad placed on the flower saddens it, and the happy count
        // drops back to 0.
        var mushroom = Mushroom(new Vector3(3, 0, 0), makeFlowersSad: true);
        Engine.Run(0.1f);
        Assert.Equal(0, manager.flowerHappy);
        // The mushroom is disabled so that it cannot sadden the flower again. A second heart
        // raises the count to 1 but spawns no new bonus, because a flower gives its bonus only
        // once.
        mushroom.gameObject.SetActive(false);
        Fire(Vector3.zero, Right);
        Engine.Run(1);
        Assert.Equal(1, manager.flowerHappy);
        Assert.Equal(bonus, Count("HeartBonus(Clone)"));
    }

    /// <summary>
    /// A size-2 flower with a HeartTrigger child tagged jumpFlower two units above it, which the
    /// hearts hit, and a jumpKick of 15.
    /// </summary>
    static FlowerJump_Action_JS JumpFlower(Vector3 at)
    {
        var flower = Flower("JumpFlower", null, at, null, 2);
        Flower("HeartTrigger", Tags.jumpFlower, at + new Vector3(0, 2, 0), flower.transform).With<FlowerJump_Trigger_JS>();
        return flower.With<FlowerJump_Action_JS>(f => f.jumpKick = 15);
    }

    [Fact]
    public void J20_ACheeredJumpFlowerBouncesTheHeroWithATrail()
    {
        var (_, hero) = Level();
        var flower = JumpFlower(new Vector3(-3, 0, 0));
        // The heart is fired at the height of the trigger, two units up, from x = 0 toward the
        // flower at x = -3.
        Fire(new Vector3(0, 2, 0), Left);
        Engine.Run(0.5f);
        Assert.True(flower.isHappy);
        Input.SetAxis("Horizontal", 1);
        while (hero.transform.position.x > -1.9f) Engine.Frame();
        Input.SetAxis("Horizontal", 0);
        // The kick of 15 leaves the hero rising faster than 10.
        Assert.True(hero.GetComponent<CharacterController>().velocity.y > 10);
        Engine.Frame();
        // One frame later the hero's trail emits at his trailRate.
        Assert.Equal(hero.GetComponent<PlayerParticleEmit_JS>().trailRate, hero.GetComponent<PlayerParticleEmit_JS>().trail.emissionRate);
    }

    [Fact]
    public void J20_NoBounceFromASadFlowerOrFromAnythingButTheHerosController()
    {
        var (_, hero) = Level();
        JumpFlower(new Vector3(-3, 0, 0));
        // The flower at x = 6 is made happy directly, while the one at x = -3 stays sad.
        var happy = JumpFlower(new Vector3(6, 0, 0));
        happy.isHappy = true;
        // A player-tagged sphere with its own rigidbody, not the hero, is dropped onto the happy
        // flower.
        var other = Obj("PlayerPart", Tags.player, new Vector3(6, 3, 0));
        other.With<SphereCollider>();
        other.With<Rigidbody>();
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.8f);
        other.transform.position = new Vector3(6, 0, 0);
        Engine.Run(0.2f);
        // After a second of walking the hero is past the sad flower at x = -3.5 and still on the
        // ground, so he got no bounce.
        Assert.True(hero.transform.position.x < -3.5f);
        Assert.Equal(0f, hero.transform.position.y, 2);
    }

    /// <summary>
    /// A guide flower tagged guideFlower at x = 3 and three bridge flowers at x = 6, 7 and 8, each
    /// with a Leaf child used as its leafCollider. There is a 0.5 s pause before the bridge and 0.5
    /// s between leaves.
    /// </summary>
    static FlowerGuide_Action_JS Bridge()
    {
        var guide = Flower("GuideFlower", Tags.guideFlower, new Vector3(3, 0, 0));
        var bridge = Enumerable.Range(0, 3).Select(i =>
        {
            var flower = Flower("BridgeFlower" + i, null, new Vector3(6 + i, 0, 0));
            var leaf = Obj("Leaf", null, flower.transform.position, flower.transform);
            return flower.With<FlowerBridge_Action_JS>(b => b.leafCollider = leaf).transform;
        }).ToArray();
        return guide.With<FlowerGuide_Action_JS>(g => { g.bridgeFlowers = bridge; g.sadParticles = Particles(guide); g.pauseBeforeBridge = 0.5f; g.pausePerBridge = 0.5f; });
    }

    /// <summary>
    /// The activation state of each bridge leaf, in bridge order.
    /// </summary>
    static bool[] Leaves(FlowerGuide_Action_JS guide) => guide.bridgeFlowers.Select(b => b.GetComponent<FlowerBridge_Action_JS>().leafCollider.activeSelf).ToArray();

    [Fact]
    public void J21_ACheeredGuideFlowerRaisesTheBridgeOneByOneAndAFlowerBulletDropsIt()
    {
        var guide = Bridge();
        Engine.Frame();
        // All leaves start down after the first frame.
        Assert.Equal(new[] { false, false, false }, Leaves(guide));
        Fire(Vector3.zero, Right);
        Engine.Run(0.6f);
        Assert.True(guide.isHappy);
        Assert.False(guide.sadParticles.isPlaying);
        Engine.Run(0.5f);
        // The leaves rise one at a time: only the first is up at 1.1 s, and all three are up at
        // 2.1 s.
        Assert.Equal(new[] { true, false, false }, Leaves(guide));
        Engine.Run(1);
        Assert.Equal(new[] { true, true, true }, Leaves(guide));

        // A FlowerBullet from the origin, moving right at speed 10, hits the guide flower and
        // saddens it.
        var bullet = Obj("FlowerBullet", null, new Vector3(0, 0, 0));
        bullet.With<SphereCollider>(s => s.isTrigger = true);
        bullet.With<Rigidbody>();
        bullet.With<ShootFlowerBullet_JS>(b => { b.moveDirection = Right; b.speed = 10; });
        Engine.Run(0.5f);
        Assert.False(guide.isHappy);
        // The leaves also fall one at a time: the first is down at 0.5 s. Sad particles follow by
        // 0.8 s, and all leaves are down by 1.8 s.
        Assert.Equal(new[] { false, true, true }, Leaves(guide));
        Engine.Run(0.3f);
        Assert.True(guide.sadParticles.isPlaying);
        Engine.Run(1);
        Assert.Equal(new[] { false, false, false }, Leaves(guide));
    }

    [Fact]
    public void J21_AGuideSaddenedWhileItsBridgeRisesLeavesItDown()
    {
        var guide = Bridge();
        // The flower is saddened 0.2 s after being cheered, before pauseBeforeBridge has passed.
        // No leaf is up 3 s later, so the pending rise was cancelled.
        guide.MakeHappy();
        Engine.Run(0.2f);
        guide.CallMakeSad();
        Engine.Run(3);
        Assert.Equal(new[] { false, false, false }, Leaves(guide));
    }

    [Fact]
    public void J22_ElevatorTriggersChangeItsSpeedsAndTheResetTriggerPutsItBack()
    {
        var elevator = Obj("Elevator", null, Vector3.zero);
        elevator.With<Animator>();
        // The elevator starts happy with the hero on it, at horizontal speed 5 and acceleration
        // 50. The solid ElevatorBody child, tagged elevator, is what touches the triggers.
        var lift = elevator.With<FlowerElevator_Action_JS>(e => { e.isHappy = e.isRabyOn = true; e.isRabyTrigger = false; e.horizontalSpeed = 5; e.accelerationSpeed = 50; });
        var body = Obj("ElevatorBody", Tags.elevator, Vector3.zero, elevator.transform);
        body.Box(1, false);
        body.With<Rigidbody>();
        var speeds = Obj("SpeedTrigger", null, new Vector3(-3, 0, 0));
        speeds.Box();
        // Passing the trigger at x = -3 switches the speeds to 0 horizontal and 2 vertical. After
        // 1 s the elevator has risen above y = 0.5.
        speeds.With<ElevatorTrigger_JS>(t => { t.newHorizontalSpeed = 0; t.newVerticalSpeed = 2; });
        var reset = Obj("ResetTrigger", null, new Vector3(0, 10, 0));
        reset.Box();
        // When a zone-activator body enters the reset trigger, every listed elevator is put back
        // to the origin within one frame.
        reset.With<ElevatorResetTrigger_JS>(r => r.elevatorToReset = new[] { lift });
        Engine.Run(1);
        Assert.Equal((0f, 2f), (lift.horizontalSpeed, lift.verticalSpeed));
        Assert.True(elevator.transform.position.y > 0.5f);
        var activator = Obj("ZoneActivator", Tags.zoneTriggerActive, new Vector3(0, 10, 0));
        activator.Box(1, false);
        activator.With<Rigidbody>();
        Engine.Frame();
        Assert.Equal(Vector3.zero, elevator.transform.position);
    }

    /// <summary>
    /// A door flower whose doorCollider child sits at the door's own position.
    /// </summary>
    static TunnelDoor_JS Door(float x)
    {
        var door = Flower("Door" + x, null, new Vector3(x, 0, 0));
        return door.With<TunnelDoor_JS>(d => d.doorCollider = Obj("DoorCollider", null, door.transform.position, door.transform));
    }

    [Fact]
    public void J23_PressingTheFlowerTriggerOpensEveryDoorOnce()
    {
        var (_, hero) = Level();
        var doors = new[] { Door(-6), Door(-8) };
        var press = Flower("FlowerTrigger", null, new Vector3(-2, 0, 0));
        // The trigger at x = -2 opens both doors at x = -6 and -8.
        var trigger = press.With<FlowerTrigger_JS>(t => { t.tunnelDoors = doors; t.redParticles = Particles(press); });
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.3f);
        // Walking onto the trigger within 0.3 s sets Pressed and opens every door. The red
        // particles stop, and the door colliders stay active until 0.6 s.
        Assert.True(press.GetComponent<Animator>().GetBool("Pressed"));
        Assert.True(doors.All(d => d.openDoor && d.doorCollider.activeSelf));
        Assert.False(trigger.redParticles.isPlaying);
        Engine.Run(0.3f);
        Assert.True(doors.All(d => !d.doorCollider.activeSelf));
        // Walking back and onto the trigger again sends the achievement only once.
        Input.SetAxis("Horizontal", -1);
        Engine.Run(1);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Assert.Single(GameObject.Find("Achievements").GetComponent<AchievementsService>().received, "OpenTunnelDoorAhc");
    }

    [Fact]
    public void J23_AHeartOnTheDoorFaceOpensItAfterItsPause()
    {
        var face = Flower("DoorFace");
        var stop = Obj("StopCollider");
        // openPause 1: the door face is happy but still shut 0.5 s after the heart and open by 1.5
        // s. Opening it deactivates the stop collider.
        var controller = face.With<char_DoorFace_Controller_JS>(c => { c.openPause = 1; c.stopCollider = stop; });
        Flower("FaceTrigger", Tags.tunnelDoor, new Vector3(3, 0, 0)).With<char_DoorFace_Trigger_JS>(t => t.parentScript = controller);
        Fire(Vector3.zero, Right);
        Engine.Run(0.5f);
        Assert.True(controller.isHappy && !controller.isOpen);
        Engine.Run(1);
        Assert.True(controller.isOpen);
        Assert.False(stop.activeSelf);
    }

    /// <summary>
    /// Registers a bullet template as a prefab and builds a shooting flower rotated by facing about
    /// the z axis. Its Gun child is the bullet start, with speed 10 and lifespan 2. A facing of 90
    /// turns the up axis from (0, 1, 0) to (-1, 0, 0), so a flower at x = 6 fires toward the
    /// origin.
    /// </summary>
    static FlowerShoot_Action_JS ShootingFlower(Vector3 at, float facing)
    {
        var bullet = Obj("FlowerBullet");
        bullet.With<SphereCollider>(s => { s.radius = 0.2f; s.isTrigger = true; });
        bullet.With<Rigidbody>();
        bullet.With<ShootFlowerBullet_JS>();
        Engine.Prefab(bullet);
        var flower = Flower("ShootingFlower", Tags.shootingFlower, at);
        flower.transform.rotation = Quaternion.Euler(0, 0, facing);
        var gun = Obj("Gun", null, at, flower.transform);
        return flower.With<FlowerShoot_Action_JS>(f => { f.bullet = bullet.transform; f.bulletStartPos = gun.transform; f.bulletSpeed = 10; f.bulletLifespan = 2; });
    }

    [Fact]
    public void J24_AShootingFlowerFiresAlongItsUpAxisAndItsBulletSendsTheHeroBack()
    {
        var (manager, _) = Level();
        ShootingFlower(new Vector3(6, 0, 0), 90);
        // Within 3.5 s a bullet reaches the hero at the origin and lifesNum ends at 4.
        Engine.Run(3.5f);
        Assert.Equal(4, manager.lifesNum);
    }

    [Fact]
    public void J24_AFrozenFlowerWaitsItsFreezeAndAFullShootPauseAndBulletsStopAtStaticObjects()
    {
        var flower = ShootingFlower(new Vector3(6, 0, 0), 90);
        var wall = Obj("Wall", Tags.staticObject, new Vector3(3, 0, 0));
        wall.Box(1, false);
        var anim = flower.GetComponent<Animator>();
        // A static-object wall at x = 3 stands between the flower and any target. After 3.5 s no
        // bullet clone is left.
        Engine.Run(3.5f);
        Assert.Equal(0, Count("FlowerBullet(Clone)"));
        // A heart from x = 9 freezes the flower. Shoot is reset to false and must stay false 1.9 s
        // after that, then turn true again by 2.4 s, which is the freeze plus a full shoot pause.
        Fire(new Vector3(9, 0, 0), Left);
        Engine.Run(0.3f);
        anim.SetBool("Shoot", false);
        Engine.Run(1.6f);
        Assert.False(anim.GetBool("Shoot"));
        Engine.Run(0.5f);
        Assert.True(anim.GetBool("Shoot"));
    }

    [Fact]
    public void J24_AKillerFlowerHurtsOnTouch()
    {
        var (manager, _) = Level();
        var flower = ShootingFlower(new Vector3(0, 0, 0), 0);
        // The killer flower stands on the hero at the origin with shooting off. One frame of
        // contact leaves lifesNum at 4.
        flower.killPlayer = true;
        flower.canShoot = false;
        Engine.Frame();
        Assert.Equal(4, manager.lifesNum);
    }

    /// <summary>
    /// A small twin flower rotated by facing. Its Swallow trigger child starts inactive, and its
    /// GetShot child, tagged shootFlowerTwin, sits two units up to receive hearts. The ball starts
    /// from the flower's own position at speed 5.
    /// </summary>
    static FlowerShootTwin_Action_JS TwinFlower(float x, float facing, bool gotBall, Transform ball)
    {
        var flower = Flower("TwinFlower" + x, null, new Vector3(x, 0, 0), null, 0.2f);
        flower.transform.rotation = Quaternion.Euler(0, 0, facing);
        var swallow = Obj("Swallow", null, flower.transform.position, flower.transform);
        swallow.Box(0.5f);
        swallow.With<FlowerShootTwin_SwallowTrigger_JS>();
        swallow.SetActive(false);
        Flower("GetShot", Tags.shootFlowerTwin, flower.transform.position + new Vector3(0, 2, 0), flower.transform).With<FlowerShootTwin_GetShotTrigger_JS>();
        return flower.With<FlowerShootTwin_Action_JS>(f => { f.gotBall = gotBall; f.ballObject = ball; f.ballStartPos = flower.transform; f.swallowTrigger = swallow; f.ballSpeed = 5; });
    }

    /// <summary>
    /// The ball template is registered as a prefab. The shooter at x = 0 faces -90, so its up axis
    /// points to +x; the catcher at x = 6 faces 90, pointing back. The activator child at x = 5
    /// turns on the catcher's swallow trigger as the ball approaches.
    /// </summary>
    static FlowerShootTwin_Action_JS[] Twins()
    {
        var ball = Obj("TwinBall", Tags.twinFlowerBall);
        ball.With<SphereCollider>(s => { s.radius = 0.2f; s.isTrigger = true; });
        ball.With<Rigidbody>();
        ball.With<ParticleSystem>();
        ball.With<FlowerShootTwin_Ball_JS>(b => b.ballRotateSpeed = 20);
        Engine.Prefab(ball);
        var shooter = TwinFlower(0, -90, true, ball.transform);
        var catcher = TwinFlower(6, 90, false, ball.transform);
        var activator = Obj("SwallowActivator", null, new Vector3(5, 0, 0), catcher.transform);
        activator.Box();
        activator.With<FlowerShootTwin_SwallowTriggerActivator_JS>(a => a.swallowTrigger = catcher.swallowTrigger);
        return new[] { shooter, catcher };
    }

    [Fact]
    public void J25_ATwinShootsItsBallAndTheOtherSwallowsAndHoldsIt()
    {
        var twins = Twins();
        Engine.Frame();
        // The shooter clones its ball on the first frame and keeps it hidden until launch, which
        // happens by 3 s.
        var ball = twins[0].ballClone;
        Assert.False(ball.gameObject.activeSelf);
        Engine.Run(3);
        Assert.True(ball.gameObject.activeSelf);
        Engine.Run(1);
        // By 4 s the catcher holds the ball and the shooter no longer does. The ball is hidden at
        // exactly the catcher's position, (6, 0, 0).
        Assert.True(twins[1].gotBall && !twins[0].gotBall);
        Assert.False(ball.gameObject.activeSelf);
        Assert.Equal(new Vector3(6, 0, 0), ball.position);
    }

    [Fact]
    public void J25_AHeartOnTheGetShotTriggerDelaysTheNextShotAndTouchingItHurts()
    {
        var (manager, _) = Level(hero: new Vector3(-4, 0, 0));
        var twins = Twins();
        // With getShotPause 5, a heart on the shooter's GetShot trigger at (0, 2) still holds the
        // ball at 3.5 s, past the normal 3 s launch. The ball has left by 8.5 s.
        twins[0].getShotPause = 5;
        Fire(new Vector3(-2, 2, 0), Right);
        Engine.Run(3.5f);
        Assert.True(twins[0].gotBall);
        Engine.Run(5);
        Assert.False(twins[0].gotBall);
        // Putting the hero on the GetShot trigger hurts him, leaving lifesNum at 4.
        GameObject.FindGameObjectWithTag(Tags.player).transform.position = new Vector3(0, 2, 0);
        Engine.Frame();
        Assert.Equal(4, manager.lifesNum);
    }

    /// <summary>
    /// A teleport flower with a TeleportTrigger child at its base for entering, an OpenTrigger
    /// child tagged teleportFlower two units up that receives hearts, an inactive burst, and a
    /// closed-state collider four units up.
    /// </summary>
    static FlowerTeleport_Action_JS Teleport(float x, StartState state)
    {
        var flower = Obj("Teleport" + x, null, new Vector3(x, 0, 0));
        flower.With<Animator>();
        flower.With<AudioSource>();
        var at = flower.transform.position;
        Flower("TeleportTrigger", null, at, flower.transform).With<FlowerTeleport_TriggerTeleportation_JS>();
        Flower("OpenTrigger", Tags.teleportFlower, at + new Vector3(0, 2, 0), flower.transform).With<FlowerTeleport_TriggerOpen_JS>();
        var burst = Obj("Burst", null, at, flower.transform);
        burst.SetActive(false);
        return flower.With<FlowerTeleport_Action_JS>(f =>
        {
            f.startState = state;
            f.closedCollider = Obj("Closed", null, at + new Vector3(0, 4, 0), flower.transform);
            f.particleBurst = burst.With<ParticleSystem>();
        });
    }

    [Fact]
    public void J26_AHeartOpensATeleportFlowerThatSendsTheHeroToItsPartner()
    {
        var (manager, hero) = Level();
        var entry = Teleport(-4, StartState.Close);
        var exit = Teleport(12, StartState.Open);
        // Each flower names the other as its output, making a two-way pair.
        entry.outputFlower = exit;
        exit.outputFlower = entry;
        Engine.Frame();
        Fire(new Vector3(-1, 2, 0), Left);
        Engine.Run(0.5f);
        // Opening the entry closes the exit and deactivates the exit's teleport trigger, so only
        // one side of a pair is open at a time.
        Assert.Equal((StartState.Open, StartState.Close), (entry.startState, exit.startState));
        Assert.False(exit.teleportTrigger.activeSelf);
        Input.SetAxis("Horizontal", 1);
        while (!manager.playerInFlower) Engine.Frame();
        Input.SetAxis("Horizontal", 0);
        Engine.Frame();
        var keyboard = manager.GetComponent<KeyboardController_JS>();
        // Once inside the entry the hero loses control. He is still on the left at 1.9 s and
        // beyond x = 11 by 2.1 s.
        Assert.False(keyboard.canMove);
        Engine.Run(1.9f);
        Assert.True(hero.transform.position.x < 0);
        Engine.Run(0.2f);
        Assert.True(hero.transform.position.x > 11);
        Engine.Run(0.3f);
        // After arrival the open and closed states swap back. Control returns only between 2.4 s
        // and 2.9 s.
        Assert.Equal((StartState.Close, StartState.Open), (entry.startState, exit.startState));
        Assert.False(keyboard.canMove);
        Engine.Run(0.5f);
        Assert.True(keyboard.canMove);
        // A side-exit trigger at the hero's arrival spot reactivates the exit's teleport trigger
        // within a frame.
        var side = Obj("SideExit", null, hero.transform.position);
        side.Box();
        side.With<FlowerTeleport_SideExit_JS>(s => s.teleportTrigger = exit.teleportTrigger);
        Engine.Frame();
        Assert.True(exit.teleportTrigger.activeSelf);
    }

    [Fact]
    public void J26_AFlowerWithoutAPartnerDoesNothingWhenEntered()
    {
        var (manager, hero) = Level();
        // An open flower with no output flower, standing on the hero, never takes him in, and
        // after 2.5 s he has not moved.
        Teleport(0, StartState.Open);
        Engine.Run(2.5f);
        Assert.False(manager.playerInFlower);
        Assert.Equal(0f, hero.transform.position.x);
    }

    [Fact]
    public void J27_AnAutoFlowerShowsAndHidesOnItsTimersWithItsCollectible()
    {
        var flower = Obj("ShowHideFlower");
        flower.With<AudioSource>();
        var body = Obj("FlowerObj", null, default, flower.transform);
        body.With<Animator>();
        var slot = Obj("CollectiblePos", null, new Vector3(0, 1, 0), body.transform);
        var carrot = Engine.Prefab(Obj("Collectible"));
        // The collectible template is instantiated under the CollectiblePos slot, which is a child
        // of the animated body.
        var auto = flower.With<Flower_ShowHideAuto_Action_JS>(f => { f.flowerObj = body; f.flowerScale = body; f.collectible = carrot; f.collectiblePos = slot.transform; });
        Engine.Run(0.9f);
        // activeInHierarchy is checked because hiding the flower's body also hides the child
        // collectible. The flower is visible at 0.9 s, hidden at 1.4 s and visible again at 2.4 s.
        var collectible = slot.transform.GetChild(0).gameObject;
        Assert.True(auto.visible && collectible.activeInHierarchy);
        Engine.Run(0.5f);
        Assert.False(auto.visible || collectible.activeInHierarchy);
        Engine.Run(1);
        Assert.True(auto.visible && collectible.activeInHierarchy);
    }

    [Fact]
    public void J27_DistanceFlowersAndZonesFollowTheZoneActivator()
    {
        var flower = Obj("DistanceFlower");
        flower.Box(4);
        flower.With<AudioSource>();
        var body = Obj("FlowerObj", null, default, flower.transform);
        body.With<Animator>();
        var show = flower.With<Flower_ShowHideDistance_Trigger_JS>(f => { f.flowerObj = body; f.flowerScale = body; });
        var zone = Obj("Zone");
        zone.Box(4);
        var inZone = Obj("InZone");
        zone.With<TriggerZoneActivator_JS>(z => z.objectsInZone = new[] { inZone });
        // The activator starts at x = 10, outside both size-4 boxes at the origin, so the flower
        // body and the zone's object are hidden by 0.5 s.
        var activator = Obj("ZoneActivator", Tags.zoneTriggerActive, new Vector3(10, 0, 0));
        activator.Box(1, false);
        activator.With<Rigidbody>();
        Engine.Run(0.5f);
        Assert.False(body.activeSelf || inZone.activeSelf);
        // Moving the activator into the boxes shows both within 0.1 s, and moving it out hides
        // both again within 0.5 s.
        activator.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        Assert.True(show.visible && body.activeSelf && inZone.activeSelf);
        activator.transform.position = new Vector3(10, 0, 0);
        Engine.Run(0.5f);
        Assert.False(show.visible || body.activeSelf || inZone.activeSelf);
    }

    /// <summary>
    /// A size-2 red mushroom with a HeartTrigger child tagged redMush two units up, three emit
    /// objects at its base, and sleep particles.
    /// </summary>
    static RedMush_Action_JS RedMushroom(Vector3 at)
    {
        var mushroom = Flower("RedMushroom", null, at, null, 2);
        Flower("HeartTrigger", Tags.redMush, at + new Vector3(0, 2, 0), mushroom.transform).With<RedMush_Trigger_JS>();
        var emit = Enumerable.Range(0, 3).Select(i => Obj("Emit" + i, null, at, mushroom.transform)).ToArray();
        return mushroom.With<RedMush_Action_JS>(r => { r.emitObjects = emit; r.sleepParticles = Particles(mushroom); });
    }

    [Fact]
    public void J28_AWokenRedMushroomBouncesTheHeroAndRevealsItsEmitObjects()
    {
        var (_, hero) = Level();
        var red = RedMushroom(new Vector3(-3, 0, 0));
        // A heart fired left at the trigger's height wakes the mushroom and turns off its sleep
        // particles.
        Fire(new Vector3(0, 2, 0), Left);
        Engine.Run(0.8f);
        Assert.True(red.isAwake);
        Assert.False(red.sleepParticles.gameObject.activeSelf);
        Input.SetAxis("Horizontal", 1);
        while (hero.transform.position.x > -1.9f) Engine.Frame();
        Input.SetAxis("Horizontal", 0);
        Engine.Frame();
        Assert.True(hero.GetComponent<CharacterController>().velocity.y > 10);
        // After the first bounce only the first emit object is shown. Staying on the mushroom for
        // 5 s reveals all three and sends the achievement exactly once.
        Assert.Equal(new[] { true, false, false }, red.emitObjects.Select(e => e.activeSelf));
        Engine.Run(5);
        Assert.True(red.emitObjects.All(e => e.activeSelf));
        Assert.Single(GameObject.Find("Achievements").GetComponent<AchievementsService>().received, "RedMush3JumpsAch");
    }

    [Fact]
    public void J28_ASleepingRedMushroomDoesNotBounce()
    {
        var (_, hero) = Level();
        var red = RedMushroom(new Vector3(-3, 0, 0));
        // Walking into a mushroom that was never woken for 0.6 s leaves the hero on the ground and
        // reveals no emit object.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.6f);
        Assert.Equal(0f, hero.transform.position.y, 2);
        Assert.False(red.emitObjects.Any(e => e.activeSelf));
    }
}
