/*
 * Builds every scene of the play-through in code and offers the small builders that tests reuse.
 * Register gives Engine one builder per scene name and build index, and Application.LoadLevel
 * later finds a builder by either and runs it. Each builder creates objects with Obj, attaches
 * components with With and fills their fields inside With's callback, which runs before Awake
 * because Engine defers waking to its next WakePending. Pieces the scripts instantiate (bursts,
 * hearts, thrown carrots, bonus carrots, the end board) go through Engine.Prefab, which takes them
 * out of the live scene so that only their clones ever run. The level's layout along x is what
 * Program's run distances are measured against.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes of one play-through, built in code with the objects and fields their scripts look
/// up (scene files are not written; textures and clips are blank placeholders), and the pieces
/// they are built from, which the tests use too.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The build index registered for Level_01, also used as the level number of World 1's only
    /// button.
    /// </summary>
    public const int Level1 = 1;

    public static void Register()
    {
        // Scenes are found by name or by index; the menu scenes use 100 to 102, outside the level
        // numbers.
        Engine.AddScene("Index", 0, Index);
        Engine.AddScene("Level_01", Level1, Level);
        Engine.AddScene("WorldChoose", 100, WorldChoose);
        Engine.AddScene("World_01", 101, World01);
        // CleanMemory holds only one object carrying CleanMemory_JS.
        Engine.AddScene("CleanMemory", 102, () => Obj("CleanMemory").With<CleanMemory_JS>());
    }

    // ---- pieces

    public static GameObject Obj(string name, string tag = null, Vector3 at = default, Transform parent = null)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        // The parent is set before the position, so at is a world position even for a child.
        g.transform.parent = parent;
        g.transform.position = at;
        return g;
    }

    /// <summary>Adds a component and sets its fields, as a scene file would before Awake.</summary>
    public static T With<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        // AddComponent only queues the component through Engine.Added and Awake waits for the next
        // WakePending, so set fills fields before Awake reads them; on a prefab the component
        // never wakes and these fields are what Instantiate copies.
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// A cube of side size; it is a trigger by default, which pickups rely on, while buttons and
    /// the flower's closed collider pass false.
    /// </summary>
    public static BoxCollider Box(this GameObject g, float size = 1, bool trigger = true) =>
        g.With<BoxCollider>(b => { b.size = new Vector3(size, size, size); b.isTrigger = trigger; });

    public static Texture2D Tex(string name) => new Texture2D { name = name };

    /// <summary>Ten blank textures named "0" to "9", as the digit displays take them.</summary>
    public static Texture2D[] Digits() => Enumerable.Range(0, 10).Select(i => Tex(i.ToString())).ToArray();

    /// <summary>The names of the textures that digit displays show.</summary>
    public static string Shown(params GUITexture[] digits) => string.Concat(digits.Select(d => d.texture.name));

    /// <summary>
    /// Adds a Renderer holding count new materials; LevelButton asks for 4 and WorldButton for 2.
    /// </summary>
    public static Renderer Materials(this GameObject g, int count) =>
        g.With<Renderer>(r => r.materials = Enumerable.Range(0, count).Select(i => new Material()).ToArray());

    /// <summary>A particle burst prefab.</summary>
    public static ParticleSystem Burst(float lifetime = 0.5f)
    {
        // Each call builds a new template, so every pickup or hero that gets a burst holds its
        // own.
        var burst = Obj("Burst").With<ParticleSystem>(p => p.startLifetime = lifetime);
        Engine.Prefab(burst.gameObject);
        return burst;
    }

    /// <summary>A camera at z -10 looking along +z, which touches cast their rays from.</summary>
    public static Camera TouchCamera(Vector3 at = default)
    {
        // With the default at the camera stands at (0, 0, -10); Index passes (0, 12, 0), giving
        // (0, 12, -10).
        var camera = Obj("Camera", null, at + new Vector3(0, 0, -10));
        camera.With<ScreenTouch_JS>();
        return camera.With<Camera>();
    }

    /// <summary>A touch button: tagged "buttonToPress", with a box for the touch ray.</summary>
    public static GameObject Button(string name, Vector3 at = default)
    {
        // The box is solid rather than a trigger, and the button also gets a Renderer.
        var button = Obj(name, "buttonToPress", at);
        button.Box(1, false);
        button.With<Renderer>();
        return button;
    }

    /// <summary>The level's game controller: manager, keyboard controls, HUD, and the Achievements object.</summary>
    public static GameManager_Levels_JS LevelController(int world = 1, int level = 1, DeviceType device = DeviceType.Computer)
    {
        // Every level controller also creates the Achievements object, whose received messages
        // Program prints at the end of the level.
        Obj("Achievements").With<AchievementsService>();
        var controller = Obj("GameController", Tags.gameController);
        controller.With<AudioSource>();
        iOS_Controller_JS touch = null;
        // A computer gets keyboard controls; any other device gets the touch widgets, whose
        // controller is kept to wire into the manager below.
        if (device == DeviceType.Computer) controller.With<KeyboardController_JS>();
        else touch = TouchControls(controller);
        var numbers = Digits();
        // Each digit display is its own object with a GUITexture, and all of them share the
        // numbers array.
        GUITexture Digit(string name) => Obj(name).With<GUITexture>();
        controller.With<GameManagerGUI_Levels_JS>(g =>
        {
            g.numberTextures = numbers;
            g.bulletDigit01 = Digit("BulletDigit01"); g.bulletDigit02 = Digit("BulletDigit02");
            g.carrotDigit01 = Digit("CarrotDigit01"); g.carrotDigit02 = Digit("CarrotDigit02"); g.carrotDigit03 = Digit("CarrotDigit03");
            g.lifesDigit01 = Digit("LifesDigit01");
        });
        var pauseScreen = Obj("PauseScreen");
        // The pause screen starts inactive.
        pauseScreen.SetActive(false);
        return controller.With<GameManager_Levels_JS>(m =>
        {
            m.deviceType = device;
            m.worldNumber = world;
            m.levelNumber = level;
            m.loadingCam = Obj("LoadingCam");
            m.pauseBttn = Obj("PauseButton").With<EasyButton>();
            m.pauseBttn.gameObject.With<PauseTransition_JS>();
            m.pauseScreen = pauseScreen;
            // With keyboard controls the manager's joystick, jump and shoot fields stay unset.
            if (touch == null) return;
            m.joystickRun = touch.moveJoystick;
            m.jumpBttn = touch.jumpButton;
            m.shootBttn = touch.shootButton;
        });
    }

    /// <summary>The touch widgets and the scripts they are wired to: joystick, run buttons, jump and shoot.</summary>
    static iOS_Controller_JS TouchControls(GameObject controller)
    {
        // JoystickMoveCtrl carries the CharacterController and the joystick script and is the
        // transform the run buttons are given; the left and right widgets are children of
        // RunButtons, which becomes buttonsTransition.
        var control = Obj("JoystickMoveCtrl");
        control.With<CharacterController>();
        var runButtons = Obj("RunButtons");
        runButtons.With<ButtonsRun_JS>(b => b.joystickMoveCtrl = control.transform);
        EasyButton Widget(string name) => Obj(name, null, default, runButtons.transform).With<EasyButton>();
        return controller.With<iOS_Controller_JS>(c =>
        {
            c.joystickMoveCtrl = control.With<JoystickMoveCtrl_JS>();
            c.moveJoystick = Obj("Joystick").With<EasyJoystick>();
            c.jumpButton = Obj("JumpButton").With<EasyButton>();
            // The jump and shoot buttons each carry a transition script beside their EasyButton.
            c.jumpButton.gameObject.With<JumpTransition_JS>();
            c.shootButton = Obj("ShootButton").With<EasyButton>();
            c.shootButton.gameObject.With<ShootTransition_JS>();
            c.moveLeftBttn = Widget("LeftButton");
            c.moveRightBttn = Widget("RightButton");
            c.buttonsTransition = runButtons;
        });
    }

    public static BoxCollider Ground(float fromX, float toX, float topY = -1)
    {
        // The box is centred between the two x values, one unit tall with its top at topY:
        // Ground(5, -30) centres at x -12.5, y -1.5, and is 35 wide and 10 deep with its top at y
        // -1. Math.Abs lets fromX and toX come in either order.
        var ground = Obj("Ground", Tags.staticObject, new Vector3((fromX + toX) / 2, topY - 0.5f, 0));
        return ground.With<BoxCollider>(b => b.size = new Vector3(Math.Abs(toX - fromX), 1, 10));
    }

    /// <summary>The hero with its companions; its feet are one unit below its position.</summary>
    public static PlayerMovement_JS Hero(Vector3 at)
    {
        var hero = Obj("Raby", Tags.player, at);
        // The children are RabyGeos_grp, the gun position 0.3 above the hero, and NoBullets, which
        // starts inactive.
        Obj("RabyGeos_grp", null, at, hero.transform);
        var gun = Obj("BulletStartPos", null, at + new Vector3(0, 0.3f, 0), hero.transform);
        var noBullets = Obj("NoBullets", null, at, hero.transform);
        noBullets.SetActive(false);
        hero.With<CharacterController>();
        hero.With<Animator>();
        hero.With<HeroShootClip>();
        hero.With<AudioSource>();
        var thrown = Obj("ThrownCarrot");
        thrown.With<Rigidbody>();
        thrown.With<DamgeThrowCollectible_JS>();
        // The thrown carrot becomes a template before the throw script is given its transform, so
        // only clones of it appear in play.
        Engine.Prefab(thrown);
        hero.With<PlayerDamageThrow_JS>(d => { d.objectToThrow = thrown.transform; d.minObjectThrow = 1; d.maxObjectThrow = 4; d.throwXForce = 2; d.throwYForce = 5; });
        hero.With<PlayerRaycast_JS>();
        hero.With<PlayerParticleEmit_JS>(p =>
        {
            p.footDust = Obj("FootDust", null, at, hero.transform).With<ParticleSystem>();
            p.trail = Obj("Trail", null, at, hero.transform).With<ParticleSystem>();
        });
        // HeartShot builds a new heart template for the shoot script; bulletStartPos is the gun
        // object 0.3 above the hero.
        hero.With<PlayerShoot_JS>(s => { s.hearthObject = HeartShot(); s.bulletStartPos = gun.transform; s.noBulletsGUI = noBullets; });
        return hero.With<PlayerMovement_JS>(p => p.deadParticle = Burst());
    }

    /// <summary>The heart the hero shoots (a prefab).</summary>
    public static Transform HeartShot()
    {
        var heart = Obj("HeartShot", Tags.bulletShot);
        // A trigger sphere of radius 0.25.
        heart.With<SphereCollider>(s => { s.radius = 0.25f; s.isTrigger = true; });
        heart.With<Rigidbody>();
        heart.With<HearthBullet_JS>(h => h.bulletTransSpeed = 10);
        // Prefab returns the root, and its transform is what the shoot script holds.
        return Engine.Prefab(heart).transform;
    }

    /// <summary>A pickup's trigger box, animator, audio and renderer, optionally under a parent.</summary>
    public static GameObject Pickup(string name, string tag, Vector3 at, Transform parent = null)
    {
        // Every pickup gets a trigger box of side 1, plus an Animator, an AudioSource and a
        // Renderer.
        var pickup = Obj(name, tag, at, parent);
        pickup.Box();
        pickup.With<Animator>();
        pickup.With<AudioSource>();
        pickup.With<Renderer>();
        return pickup;
    }

    public static CarrotCollect_JS Carrot(Vector3 at) =>
        Pickup("Carrot", Tags.carrotCollect, at).With<CarrotCollect_JS>(c => c.particleBurst = Burst());

    public static HeartCollect_JS Heart(Vector3 at) =>
        Pickup("Heart", Tags.heartCollect, at).With<HeartCollect_JS>(c => c.particleBurst = Burst());

    public static Collectible_Bullet_JS BulletPickup(Vector3 at) =>
        Pickup("Bullet", Tags.bulletCollect, at).With<Collectible_Bullet_JS>(c => c.particleBurst = Burst());

    /// <summary>A sad flower that a heart cheers up; its bonus carrots appear 1.5 above it.</summary>
    public static FlowerHappy_Action HappyFlower(Vector3 at)
    {
        // The bonus is a Rigidbody parent with one BonusCarrot child at the parent's origin;
        // Prefab walks the whole hierarchy, so the child leaves the scene with it.
        var bonus = Obj("HeartBonus");
        bonus.With<Rigidbody>();
        Pickup("BonusCarrot", Tags.carrotCollect, default, bonus.transform).With<CarrotCollect_Bonus_JS>(c => c.particleBurst = Burst());
        Engine.Prefab(bonus);
        // The star burst is an empty object turned into a template.
        var stars = Engine.Prefab(Obj("StarBurst"));
        var flower = Obj("HappyFlower", Tags.happyFlower, at);
        // The trigger is 1 wide and 4 tall, a taller reach than a pickup's cube.
        flower.With<BoxCollider>(b => { b.size = new Vector3(1, 4, 1); b.isTrigger = true; });
        flower.With<Animator>();
        flower.With<AudioSource>();
        var sad = Obj("SadParticles", null, at, flower.transform).With<ParticleSystem>();
        // The sad particles are already playing when the scene starts.
        sad.Play();
        return flower.With<FlowerHappy_Action>(f => { f.heartBonus = bonus.transform; f.starBurst = stars; f.sadParticles = sad; });
    }

    /// <summary>A start or end flower with its open and close triggers; an end flower spawns the board.</summary>
    public static FlowerStartEnd_Action_JS StartEndFlower(FlowerType type, Vector3 at, GameObject board = null)
    {
        // The name comes from the enum value: FlowerType.EndLevel gives "EndLevelFlower", the name
        // Program looks up.
        var flower = Obj(type + "Flower", null, at);
        flower.With<Animator>();
        flower.With<AudioSource>();
        // A solid box 3 above the flower, then two triggers at its position: the open trigger,
        // size 2 and tagged startEndFlower, and the close trigger, size 1.
        var closed = Obj("ClosedCollider", null, at + new Vector3(0, 3, 0), flower.transform);
        closed.Box(1, false);
        var open = Obj("OpenTrigger", Tags.startEndFlower, at, flower.transform);
        open.Box(2);
        open.With<FlowerStartEnd_TriggerOpen_JS>();
        var close = Obj("CloseTrigger", null, at, flower.transform);
        close.Box(1);
        close.With<FlowerStartEnd_TriggerClose_JS>();
        return flower.With<FlowerStartEnd_Action_JS>(f =>
        {
            f.flowerType = type;
            f.closedCollider = closed;
            f.openTrigger = open;
            f.endLevelBoard = board;
            // The board is placed at the flower's own transform; for a start flower board is null.
            f.endLevelBoardPos = flower.transform;
        });
    }

    /// <summary>The end-of-level board (a prefab): leaves on materials 1 to 3, three digits per count.</summary>
    public static GameObject Board()
    {
        var board = Obj("EndBoard");
        board.With<Animator>();
        board.With<AudioSource>();
        var geo = Obj("BoardGeo", null, default, board.transform);
        // BoardGeo gets materials 0 to 3, and each count gets three inactive digit renderers, such
        // as CarrotDigit1 to CarrotDigit3.
        geo.Materials(4);
        Renderer[] Digits3(string name) => Enumerable.Range(1, 3).Select(i =>
        {
            var digit = Obj(name + i, null, default, board.transform);
            digit.SetActive(false);
            return digit.With<Renderer>();
        }).ToArray();
        board.With<char_FlowerBoard_Action_JS>(b =>
        {
            b.boardGeo = geo;
            b.numberDigits = Digits();
            b.carrotNumbers = Digits3("CarrotDigit");
            b.flowerNumbers = Digits3("FlowerDigit");
            b.mushNumbers = Digits3("MushDigit");
            b.carrotLeafActive = Tex("CarrotLeaf");
            b.flowerLeafActive = Tex("FlowerLeaf");
            b.mushLeafActive = Tex("MushLeaf");
        });
        // The whole board, digits included, becomes a template that the end flower holds.
        return Engine.Prefab(board);
    }

    // ---- scenes

    /// <summary>The title screen: the camera eases down to the play button.</summary>
    static void Index()
    {
        // The camera starts at (0, 12, -10) and follows a target at y -1, so its y falls from 12;
        // Program waits for it to drop below 0.3 before touching.
        var target = Obj("CameraTarget", null, new Vector3(0, -1, 0));
        var camera = TouchCamera(new Vector3(0, 12, 0));
        camera.gameObject.With<CameraFollow_JS>(f => { f.target = target.transform; f.distanceFromTarget = -10; f.smoothFollowTranslate = 2; f.aimAtOffset = new Vector3(0, 0, 1); });
        // The play button sits at the origin, where the ray from the screen middle points once the
        // camera has come down.
        var play = Button("PlayButton");
        play.With<IndexPlayButton_JS>(p => { p.textureOn = Tex("PlayOn"); p.textureOff = Tex("PlayOff"); p.loadingScreen = Obj("LoadingScreen"); });
        Obj("SceneManager").With<IndexSceneManager_JS>(m => { m.playButton = play; m.sceneCamera = camera.transform; });
    }

    /// <summary>World select: the carrot total, the slider with world N's button on page N, a side button.</summary>
    static void WorldChoose()
    {
        TouchCamera();
        var slider = Obj("WorldButtons").With<WorldsSlide_JS>(s => { s.distanceBtwnBttns = -10; s.slideSpeed = 5; });
        var controller = Obj("GameController", Tags.gameController).With<GameController_WorldChoose_JS>(c =>
        {
            // Four digit displays for the carrot total.
            c.digitGUI = Enumerable.Range(1, 4).Select(i => Obj("CarrotDigit" + i).With<GUITexture>()).ToArray();
            c.numbers = Digits();
            c.worldButtonsSlider = slider;
            c.loadingCam = Obj("LoadingCam");
            c.settingsBttn = Obj("SettingsButton").With<EasyButton>();
            c.leftBttn = Obj("LeftButton").With<EasyButton>();
            c.rightBttn = Obj("RightButton").With<EasyButton>();
        });
        // Only world 1's button is built, at a price of 0.
        WorldButton(1, slider.transform, controller);
        Obj("RightSideButton").With<WorldSideButton_JS>(b => b.worldButtonsSlide = slider);
    }

    public static WorldChooseBttn_JS WorldButton(int world, Transform slider, GameController_WorldChoose_JS controller, int price = 0)
    {
        var button = Button("World" + world);
        button.transform.parent = slider;
        // World N sits at local x 10·N, so world 1 is at x 10 and reaches world x 0 when the
        // slider is at -10, the moment Program waits for.
        button.transform.localPosition = new Vector3(world * 10, 0, 0);
        button.With<Animator>();
        button.With<AudioSource>();
        // The lock note is created 2 below the button and then moved under it.
        var lockNote = Button("LockNote", button.transform.position + new Vector3(0, -2, 0));
        lockNote.transform.parent = button.transform;
        var mesh = Obj("FlowerMesh", null, button.transform.position, button.transform);
        mesh.Materials(2);
        var worldButton = button.With<WorldChooseBttn_JS>(b =>
        {
            // Only world 1 starts active.
            b.buttonActive = world == 1;
            b.loadWorldLevel = world;
            b.carrotsToUnlock = price;
            b.lockNoteUI = lockNote;
            b.flowerMesh = mesh.transform;
            b.worldNumberIcon = Obj("WorldNumber", null, default, button.transform).With<Renderer>();
            b.leafNumberDigits = Digits();
            b.inactiveTexture = Tex("WorldInactive");
            b.activeTexture = Tex("WorldActive");
            b.gameController = controller;
        });
        // The lock note is wired after the world button exists because it refers to it; its four
        // price digits are children named PriceDigit1 to PriceDigit4.
        lockNote.With<LockNoteUI_JS>(n =>
        {
            n.flowerToUnlock = worldButton;
            n.textureOff = Tex("LockOff");
            n.textureOn = Tex("LockOn");
            n.digitPlanes = Enumerable.Range(1, 4).Select(i => Obj("PriceDigit" + i, null, default, lockNote.transform).With<Renderer>()).ToArray();
            n.numbers = Digits();
        });
        return worldButton;
    }

    /// <summary>World 1's level select with level 1's button.</summary>
    static void World01()
    {
        TouchCamera();
        Obj("GameController", Tags.gameController).With<GameController_LevelChoose_JS>(c =>
        {
            c.worldNumber = 1;
            c.loadingCam = Obj("LoadingCam");
            c.backBttn = Obj("BackButton").With<EasyButton>();
        });
        // Level 1's button stands at the origin under the name Level1, the object Program finds
        // after the level.
        LevelButton(Level1, default);
    }

    public static char_FlowerButton_Action_JS LevelButton(int level, Vector3 at)
    {
        var button = Button("Level" + level, at);
        button.With<Animator>();
        // Program looks up this child by name and skips the first of its four materials.
        Obj("char_flowerButton_MDL", null, at, button.transform).Materials(4);
        return button.With<char_FlowerButton_Action_JS>(b =>
        {
            b.levelNumber = level;
            // Only level 1 starts active.
            b.buttonActive = level == 1;
            b.carrotActive = Tex("CarrotOn"); b.carrotInactive = Tex("CarrotOff");
            b.flowerActive = Tex("FlowerOn"); b.flowerInactive = Tex("FlowerOff");
            b.mushActive = Tex("MushOn"); b.mushInactive = Tex("MushOff");
            b.headShakeMin = 2; b.headShakeMax = 4;
        });
    }

    /// <summary>Level 1: the hero runs toward -x from the start flower to the end flower.</summary>
    static void Level()
    {
        // Laid out toward negative x: ground from 5 to -30 with its top at y -1, start flower and
        // hero at 0, carrots at -3, -4.5 and -6, bullet pickups at -8 and -9, the happy flower at
        // -16 and the end flower at -26 holding the board.
        LevelController(1, 1);
        Obj("ObjectsCounter").With<ObjectsCounter_JS>();
        Ground(5, -30);
        StartEndFlower(FlowerType.StartLevel, new Vector3(0, 0, 0));
        Hero(new Vector3(0, 0, 0));
        foreach (var x in new[] { -3f, -4.5f, -6f }) Carrot(new Vector3(x, 0, 0));
        BulletPickup(new Vector3(-8, 0, 0));
        BulletPickup(new Vector3(-9, 0, 0));
        HappyFlower(new Vector3(-16, -1, 0));
        StartEndFlower(FlowerType.EndLevel, new Vector3(-26, 0, 0), Board());
    }
}

/// <summary>
/// Plays the part of the hero's shooting clip, which the stand-in's Animator does not play: asked
/// to shoot, the shooting layer enters "Shooting" and the ShootCrv curve peaks for 0.3 s.
/// </summary>
public class HeroShootClip : MonoBehaviour
{
    /// <summary>
    /// The Time.time at which the current shot returns to Idle.
    /// </summary>
    float clipEnds;

    /// <summary>
    /// Runs after the scripts' Update, so a Shooting flag set in that frame is seen in the same
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        var anim = GetComponent<Animator>();
        bool playing = anim.GetCurrentAnimatorStateInfo(1).IsName("Shooting");
        if (anim.GetBool("Shooting") && !playing)
        {
            // Entering Shooting raises ShootCrv to 1 and times the clip: started at t 2.00, it
            // ends at 2.30.
            anim.Play("ShootingLayer.Shooting", 1);
            anim.SetFloat("ShootCrv", 1);
            clipEnds = Time.time + 0.3f;
        }
        else if (playing && Time.time >= clipEnds)
        {
            // Back to Idle with the curve at 0; if Shooting is still true at the next LateUpdate,
            // the clip starts again.
            anim.Play("ShootingLayer.Idle", 1);
            anim.SetFloat("ShootCrv", 0);
        }
    }
}
