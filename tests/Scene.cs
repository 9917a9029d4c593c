using System.Linq;
using UnityEngine;
using static Scenes;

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

    /// <summary>A level's controller, ground from x -30 to 30 and the hero.</summary>
    protected static (GameManager_Levels_JS, PlayerMovement_JS) Level(DeviceType device = DeviceType.Computer, Vector3 hero = default)
    {
        var manager = LevelController(1, 1, device);
        Ground(-30, 30);
        return (manager, Hero(hero));
    }

    protected static int Count(string name) => Engine.Live().Count(g => g.name == name);

    protected static ParticleSystem Particles(GameObject parent)
    {
        var particles = Obj("Particles", null, parent.transform.position, parent.transform).With<ParticleSystem>();
        particles.Play();
        return particles;
    }

    /// <summary>A mad mushroom facing +x, with its head, sight, gun and dust trail.</summary>
    protected static MadMushroom_Controller_JS Mushroom(Vector3 at, bool makeFlowersSad = false)
    {
        var mushroom = Obj("MadMushroom", Tags.madMushroom, at);
        mushroom.With<CharacterController>();
        mushroom.With<BoxCollider>(b => b.isTrigger = true);
        mushroom.With<Animator>();
        mushroom.With<AudioSource>();
        var geos = Obj("MushGeos", null, at, mushroom.transform);
        geos.With<Renderer>();
        var head = Obj("Head", null, at + new Vector3(0, 1.5f, 0), mushroom.transform);
        head.With<SphereCollider>(c => c.isTrigger = true);
        head.With<MadMush_JumpOn_JS>();
        var bullet = Obj("MushroomBullet");
        bullet.With<SphereCollider>(c => { c.radius = 0.2f; c.isTrigger = true; });
        bullet.With<Rigidbody>();
        bullet.With<MushroomBullet_JS>();
        var bonus = Obj("MushBonus");
        bonus.With<Rigidbody>();
        mushroom.With<MadMush_Raycast_JS>(r => { r.layerMask = -1; r.rayYOffset = 0.5f; });
        mushroom.With<MadMush_Shoot_JS>(s => { s.bullet = Engine.Prefab(bullet).transform; s.bulletGun = head.transform; s.bulletSpeed = 5; });
        mushroom.With<MadMush_DustTrail>(d => d.dustTrail = Particles(mushroom));
        return mushroom.With<MadMushroom_Controller_JS>(m =>
        {
            m.sleepParticles = Particles(mushroom); m.mushGeos = geos; m.makeFlowersSad = makeFlowersSad;
            m.rotateDirection = 90; m.stuckLimit = 100;
            m.bonusObject = Engine.Prefab(bonus).transform; m.bonusObjectGun = head.transform; m.particleBurstDie = Burst().transform;
        });
    }
}
