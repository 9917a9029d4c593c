/*
 * Loads menu scenes or builds menu objects with the Scenes helpers. It then feeds simulated
 * touches, taps and SendMessage calls, and checks button textures, saved PlayerPrefs, slider
 * positions and the loaded level name. WorldChoose and WorldTwo bring up the world-select scene;
 * WorldTwo also adds a world-2 button priced at 25 carrots and lets the slider settle on it.
 * QualityButtons and ControlOptions build groups of buttons that refer to each other, so selecting
 * one switches the others off. Prefs are always set before the scene or buttons start, because
 * start-up reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Registers the scenes, loads WorldChoose and runs two frames before finding the controller by
    /// tag, so the first assertions see the scene after its start-up.
    /// </summary>
    static GameController_WorldChoose_JS WorldChoose()
    {
        Register();
        Application.LoadLevel("WorldChoose");
        Engine.Frame();
        Engine.Frame();
        return GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController_WorldChoose_JS>();
    }

    [Fact]
    public void J1_TouchSendsBeginAndEndToTheButtonItBeganOn()
    {
        TouchCamera();
        var button = Button("Next").With<Intro_MoveNext_JS>(b => { b.textureON = Tex("on"); b.textureOFF = Tex("off"); b.levelToLoad = "Index"; });
        var look = button.renderer.material;
        Engine.Frame();
        Touch(0, TouchPhase.Began, Center);
        Assert.Equal("on", look.mainTexture.name);
        // The end touch carries a default position yet still reaches the button the touch began
        // on: the texture goes back to off and Index loads.
        Touch(0, TouchPhase.Ended, default);
        Assert.Equal("off", look.mainTexture.name);
        Assert.Equal("Index", Application.loadedLevelName);
    }

    [Fact]
    public void J1_TouchesOverNothingPastTheFingerLimitOrAfterAllFingersLiftSendNothing()
    {
        TouchCamera();
        var button = Button("Next").With<Intro_MoveNext_JS>(b => { b.textureON = Tex("on"); b.textureOFF = Tex("off"); b.levelToLoad = "Index"; });
        Engine.Frame();
        // A touch that begins over nothing and ends over the button does nothing. Finger 3 is past
        // the limit, so its touches are ignored as well.
        Touch(0, TouchPhase.Began, default);
        Touch(0, TouchPhase.Ended, Center);
        Touch(3, TouchPhase.Began, Center);
        Touch(3, TouchPhase.Ended, Center);
        Assert.Equal("off", button.renderer.material.mainTexture.name);
        // With a frame between begin and end, finger 1's end reaches nothing: the button stays on
        // and the loaded level name is unchanged.
        Touch(1, TouchPhase.Began, Center);
        Engine.Frame();
        Touch(1, TouchPhase.Ended, Center);
        Assert.Equal("on", button.renderer.material.mainTexture.name);
        Assert.Equal("", Application.loadedLevelName);
    }

    [Fact]
    public void J4_WorldSelect_ShowsSavedCarrotsAndSlidesToSavedWorld()
    {
        // 47 saved carrots show as four digits, 0047. Saved world 2 sets the slider's page before
        // any sliding happens.
        PlayerPrefs.SetInt("CarrotCollected", 47);
        PlayerPrefs.SetInt("CurrentWorld", 2);
        var controller = WorldChoose();
        Assert.Equal("0047", Shown(controller.digitGUI));
        Assert.Equal(2, controller.worldButtonsSlider.currentPage);
        // After 5 s the slider settles at x -20 for page 2. A later test has page 4 at -40, so
        // each page is -10.
        Engine.Run(5);
        Assert.Equal(-20f, controller.worldButtonsSlider.transform.position.x);
    }

    [Fact]
    public void J4_CarrotTotalIsCappedAtFourNines()
    {
        // 12345 is over the cap: the display shows 9999, and ReSaveCarrots writes that capped
        // value back.
        PlayerPrefs.SetInt("CarrotCollected", 12345);
        var controller = WorldChoose();
        Assert.Equal("9999", Shown(controller.digitGUI));
        controller.ReSaveCarrots();
        Assert.Equal(9999, PlayerPrefs.GetInt("CarrotCollected"));
    }

    [Fact]
    public void J2_IntroFadesInFollowsTheCameraSkipsAndLoadsOn()
    {
        var camera = TouchCamera(new Vector3(0, 20, 0));
        var follow = camera.gameObject.With<CameraFollow_JS>(f =>
        {
            f.target = Obj("IntroTarget").transform; f.distanceFromTarget = -10; f.aimAtOffset = new Vector3(0, 0, 1); f.smoothFollowTranslate = 0.2f;
        });
        var music = Obj("GameController").With<AudioSource>();
        music.gameObject.With<GameController_IntroScene_JS>();
        var skipButton = Button("SkipButton", new Vector3(3, 20, 0)).With<SkipIntroButton_JS>(b => b.sceneCamera = camera.transform);
        var skip = Button("SkipIntro", new Vector3(-3, 20, 0)).With<Intro_SkipIntro_JS>(s =>
        {
            s.cameraToFollow = camera.transform; s.skipTarget = Obj("SkipTarget", null, new Vector3(0, -20, 0)).transform; s.positionDeactivate = -5;
        });
        var timer = Obj("Timer").With<GUIText>();
        timer.gameObject.With<Timer_For_Intro>();
        Obj("Loader").With<LoadLevel_JS>(l => { l.loadDelay = 6; l.levelToLoad = "Index"; });

        Engine.Run(2);
        // After 2 s the music is at 0.5 (one decimal place) and the timer reads 2.00. The camera
        // has moved between y 12 and 19 from its start at 20.
        Assert.Equal(0.5f, music.volume, 1);
        Assert.Equal("2.00", timer.text);
        float y = camera.transform.position.y;
        Assert.InRange(y, 12f, 19f);
        // Tapping SkipButton sets both follow smoothings to 6. Tapping SkipIntro next retargets
        // the follow to SkipTarget at y -20, with translate smoothing 3.
        Tap(new Vector3(3, 0, 0));
        Assert.Equal((6f, 6f), (follow.smoothFollowTranslate, follow.smoothFollowRotate));
        Tap(new Vector3(-3, 0, 0));
        Assert.Equal((-20f, 3f), (follow.target.position.y, follow.smoothFollowTranslate));
        // By 5 s both skip buttons are inactive and the music is at full volume, but the loader's
        // 6-second delay has not run out. One more second loads Index.
        Engine.Run(3);
        Assert.False(skipButton.gameObject.activeSelf);
        Assert.False(skip.gameObject.activeSelf);
        Assert.Equal(1f, music.volume);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(1);
        Assert.Equal("Index", Application.loadedLevelName);
    }

    [Fact]
    public void J3_TitleShowsPlayOnceTheCameraIsDownAndPlayLoadsWorldSelect()
    {
        Register();
        Application.LoadLevel("Index");
        Engine.Frame();
        var play = GameObject.Find("PlayButton");
        var look = play.renderer.material;
        Engine.Frame();
        // On the second frame the play button is still hidden; it shows after one more second.
        Assert.False(play.activeSelf);
        Engine.Run(1);
        Assert.True(play.activeSelf);
        Engine.Run(1);
        // A touch beginning at the centre sets PlayOn. Ending it sets PlayOff, shows the loading
        // screen and loads WorldChoose.
        Touch(0, TouchPhase.Began, Center);
        Assert.Equal("PlayOn", look.mainTexture.name);
        var loading = play.GetComponent<IndexPlayButton_JS>().loadingScreen;
        Touch(0, TouchPhase.Ended, Center);
        Assert.Equal("PlayOff", look.mainTexture.name);
        Assert.True(loading.activeSelf);
        Assert.Equal("WorldChoose", Application.loadedLevelName);
    }

    [Fact]
    public void J4_SideButtonsStepThePageWithinBoundsAndTheBackgroundFollows()
    {
        var controller = WorldChoose();
        var slider = controller.worldButtonsSlider;
        var side = Obj("RightButton").With<WorldSideButton_JS>(b => b.worldButtonsSlide = slider);
        var background = Obj("Background").With<WorldChoose_BackgroundMove_JS>(b => b.buttonsSlide = slider.transform);
        // Seven SlideRight messages stop at page 5, so the page never passes its upper bound.
        for (int i = 0; i < 7; i++) side.SendMessage("SlideRight");
        Engine.Frame();
        Assert.Equal(5, slider.currentPage);
        side.SendMessage("SlideLeft");
        // One step left gives page 4. After 5 s the slider sits at 4 × -10 = -40, and the
        // background at -4, a tenth of the slider's offset.
        Engine.Run(5);
        Assert.Equal(4, slider.currentPage);
        Assert.Equal(-40f, slider.transform.position.x);
        Assert.Equal(-4f, background.transform.position.x, 3);
        // LoadSettings loads SettingsScene on the next frame.
        controller.SendMessage("LoadSettings");
        Engine.Frame();
        Assert.Equal("SettingsScene", Application.loadedLevelName);
    }

    WorldChooseBttn_JS WorldTwo(int carrots, bool unlocked = false)
    {
        // Carrots and world 2 are saved before the scene loads. WorldActive_02 is written only
        // when unlocked is set. The button is priced at 25, and 5 s lets the slider settle on it.
        PlayerPrefs.SetInt("CarrotCollected", carrots);
        PlayerPrefs.SetInt("CurrentWorld", 2);
        if (unlocked) PlayerPrefs.SetInt("WorldActive_02", 1);
        var controller = WorldChoose();
        var world = WorldButton(2, controller.worldButtonsSlider.transform, controller, 25);
        Engine.Run(5);
        return world;
    }

    [Fact]
    public void J5_UnlockingAWorldSpendsItsPriceInCarrots()
    {
        // 30 carrots against a price of 25. The lock note shows 0025. The tap at (0, -2, 0)
        // unlocks world 2, saves WorldActive_02 as 1, hides the note and plays the button's sound.
        // It leaves 30 - 25 = 5 carrots, shown as 0005.
        var world = WorldTwo(30);
        var note = world.lockNoteUI.GetComponent<LockNoteUI_JS>();
        Assert.Equal("0025", string.Concat(note.digitPlanes.Select(d => d.material.mainTexture.name)));
        Tap(new Vector3(0, -2, 0));
        Assert.True(world.buttonActive);
        Assert.Equal(1, PlayerPrefs.GetInt("WorldActive_02"));
        Assert.False(world.lockNoteUI.activeSelf);
        Assert.True(world.audio.isPlaying);
        Assert.Equal(5, PlayerPrefs.GetInt("CarrotCollected"));
        Assert.Equal("0005", Shown(world.gameController.digitGUI));
    }

    [Fact]
    public void J5_TooFewCarrotsUnlockNothing()
    {
        // 20 is under the price of 25: nothing is spent, no WorldActive_02 key is written and the
        // note stays shown.
        var world = WorldTwo(20);
        Tap(new Vector3(0, -2, 0));
        Assert.False(world.buttonActive);
        Assert.False(PlayerPrefs.HasKey("WorldActive_02"));
        Assert.Equal(20, PlayerPrefs.GetInt("CarrotCollected"));
        Assert.True(world.lockNoteUI.activeSelf);
    }

    [Fact]
    public void J6_TouchingAnUnlockedWorldOpensIt()
    {
        // With world 2 saved as unlocked, a tap loads World_02. It also shows the loading camera
        // and disables the settings, left and right buttons.
        var world = WorldTwo(0, unlocked: true);
        var controller = world.gameController;
        Tap(default);
        Assert.True(controller.loadingCam.activeSelf);
        Assert.False(controller.settingsBttn.enable || controller.leftBttn.enable || controller.rightBttn.enable);
        Assert.Equal("World_02", Application.loadedLevelName);
    }

    [Fact]
    public void J6_LockedWorldIgnoresTouchesAndFastSlidingSwitchesCollidersOff()
    {
        // A locked world ignores taps. Setting the page to 0 slides away from world 2, and within
        // two frames the button's and the note's colliders are both off.
        var world = WorldTwo(0);
        Tap(default);
        Assert.Equal("WorldChoose", Application.loadedLevelName);
        world.gameController.worldButtonsSlider.currentPage = 0;
        Engine.Frame();
        Engine.Frame();
        Assert.False(world.collider.enabled || world.lockNoteUI.collider.enabled);
    }

    [Fact]
    public void J6_FlowerWorldButtonLoadsItsWorldOnlyWhenSaved()
    {
        // Only world 3 is saved as active. OnMouseUp on world 4 loads nothing; on world 3 it loads
        // World_03.
        PlayerPrefs.SetInt("WorldActive_03", 1);
        GameObject WorldButton(int world)
        {
            var button = Obj("World" + world);
            button.With<Animator>();
            button.With<char_FlowerWorldButton_Action_JS>(b => b.worldToLoad = world);
            return button;
        }
        var locked = WorldButton(4);
        var open = WorldButton(3);
        Engine.Frame();
        locked.SendMessage("OnMouseUp");
        Engine.Frame();
        Assert.Equal("", Application.loadedLevelName);
        open.SendMessage("OnMouseUp");
        Engine.Frame();
        Assert.Equal("World_03", Application.loadedLevelName);
    }

    static ChangeQualityBttn_JS[] QualityButtons()
    {
        // Buttons are NotBad, Good, Perfect and Insane at x 0, 2, 4 and 6. Each one gets the other
        // three as otherButtons.
        var buttons = new[] { SetQuality.NotBad, SetQuality.Good, SetQuality.Perfect, SetQuality.Insane }.Select((q, i) =>
            Button(q.ToString(), new Vector3(i * 2, 0, 0)).With<ChangeQualityBttn_JS>(b => { b.setQuality = q; b.textureOff = Tex("off"); b.textureOn = Tex("on"); })).ToArray();
        foreach (var b in buttons) b.otherButtons = buttons.Where(o => o != b).ToArray();
        TouchCamera();
        Engine.Frame();
        return buttons;
    }

    /// <summary>
    /// One character per button: 1 where it shows the on texture, 0 otherwise.
    /// </summary>
    static string Lit(ChangeQualityBttn_JS[] buttons) => string.Concat(buttons.Select(b => b.renderer.material.mainTexture.name == "on" ? "1" : "0"));

    [Fact]
    public void J7_TouchingAQualityButtonSetsAndSavesThatQuality()
    {
        PlayerPrefs.SetString("GraphicsQ", "Insane");
        var buttons = QualityButtons();
        Assert.Equal("0001", Lit(buttons));
        // Centre plus 4 × 72 pixels hits the third button at x 4, so 72 pixels span one world unit
        // under TouchCamera. Perfect lights, quality level 2 is set and "Perfect" is saved.
        Touch(0, TouchPhase.Began, new Vector2(Center.x + 4 * 72, Center.y));
        Assert.Equal("0010", Lit(buttons));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal("Perfect", PlayerPrefs.GetString("GraphicsQ"));
    }

    [Fact]
    public void J7_WithNoSavedQualityTheGoodButtonIsOn()
    {
        // With no saved quality the Good button is the one lit.
        Assert.Equal("0100", Lit(QualityButtons()));
    }

    static SwitchControls_JS[] ControlOptions()
    {
        var controls = Obj("Controls");
        EasyButton Widget(string name) => Obj(name).With<EasyButton>();
        // The iOS controller is given every widget and a ButtonsTransition object, which the
        // buttons scheme activates.
        var ios = controls.With<iOS_Controller_JS>(c =>
        {
            c.joystickMoveCtrl = Obj("JoystickMoveCtrl").With<JoystickMoveCtrl_JS>();
            c.jumpButton = Widget("Jump"); c.shootButton = Widget("Shoot"); c.moveLeftBttn = Widget("Left"); c.moveRightBttn = Widget("Right");
            c.moveJoystick = Obj("Joystick").With<EasyJoystick>();
            c.buttonsTransition = Obj("ButtonsTransition");
        });
        var options = new[] { ControlsType.joystick, ControlsType.buttons }.Select((t, i) =>
            Button(t.ToString(), new Vector3(i * 2, 0, 0)).With<SwitchControls_JS>(s => { s.controlsType = t; s.iOSController = ios; })).ToArray();
        options[0].otherCtrlOption = options[1];
        options[1].otherCtrlOption = options[0];
        TouchCamera();
        Engine.Frame();
        return options;
    }

    [Fact]
    public void J8_TouchingAControlSchemeSwitchesAndSavesIt()
    {
        var options = ControlOptions();
        // Joystick starts selected, with alpha 1 against 0.3. ControlsState is saved as 0 although
        // the test never set it.
        Assert.Equal((1f, 0.3f), (options[0].renderer.material.color.a, options[1].renderer.material.color.a));
        Assert.Equal(0, PlayerPrefs.GetInt("ControlsState"));
        Assert.True(PlayerPrefs.HasKey("ControlsState"));
        // Tapping at x 2 selects buttons: the alphas swap, 1 is saved and ButtonsTransition is
        // activated.
        Tap(new Vector3(2, 0, 0));
        Assert.Equal((0.3f, 1f), (options[0].renderer.material.color.a, options[1].renderer.material.color.a));
        Assert.Equal(1, PlayerPrefs.GetInt("ControlsState"));
        Assert.True(options[0].iOSController.buttonsTransition.activeSelf);
    }

    [Fact]
    public void J9_ResetDeletesEverySaveAndBackGoesHome()
    {
        PlayerPrefs.SetInt("CarrotCollected", 40);
        TouchCamera();
        Button("Reset").With<ResetSaves_JS>();
        var settings = Obj("GameController").With<GameController_Settings_JS>();
        Engine.Frame();
        // Reset runs both by a tap and by a direct OnMouseDown message, and each removes saved
        // keys: CarrotCollected first, then CurrentWorld.
        Tap(default);
        Assert.False(PlayerPrefs.HasKey("CarrotCollected"));
        PlayerPrefs.SetInt("CurrentWorld", 2);
        GameObject.Find("Reset").SendMessage("OnMouseDown");
        Assert.False(PlayerPrefs.HasKey("CurrentWorld"));
        // BackHome loads WorldChoose on the next frame.
        settings.SendMessage("BackHome");
        Engine.Frame();
        Assert.Equal("WorldChoose", Application.loadedLevelName);
    }

    [Fact]
    public void J10_LevelSelectSavesTheWorldAndATouchOpensAnUnlockedLevel()
    {
        Register();
        Application.LoadLevel("World_01");
        // Within 0.04 s of loading World_01, CurrentWorld is saved as 1 and the loading camera is
        // off; a tap at the centre opens Level1.
        Engine.Run(0.04f);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentWorld"));
        var controller = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController_LevelChoose_JS>();
        Assert.False(controller.loadingCam.activeSelf);
        Tap(default);
        Assert.Equal(Level1, Application.loadedLevel);
    }

    [Fact]
    public void J10_LevelButtonsShowEarnedLeavesAndMoodAndLockedOnesIgnoreTouches()
    {
        Register();
        Application.LoadLevel("World_01");
        Engine.Frame();
        // Level 2 has earned carrots only. Level 3 has all three leaves. Level 4 has nothing saved
        // and stays locked. Level 5 has carrots only.
        foreach (var key in new[] { "Active2", "Carrots2", "Active3", "Carrots3", "Flowers3", "Mushrooms3", "Active5", "Carrots5" })
            PlayerPrefs.SetInt(key, 1);
        // Buttons for levels 2 to 5 sit at x 4, 6, 8 and 10. buttons[3] (level 5) checks only the
        // carrot icon; buttons[1] (level 3) has its head shake fixed at 1.
        var buttons = Enumerable.Range(2, 4).Select(n => LevelButton(n, new Vector3(n * 2, 0, 0))).ToArray();
        buttons[3].checkIcons = CheckIcons.CarrotIcon;
        buttons[1].headShakeMin = buttons[1].headShakeMax = 1;
        Engine.Frame();
        string Mood(char_FlowerButton_Action_JS b) =>
            new[] { "Sad", "Neutral", "Happy", "Inactive" }.First(s => b.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(s));
        // Level 2 with one of three leaves is Neutral and level 3 with all three is Happy. Locked
        // level 4 is Inactive. Level 5, whose only checked leaf is earned, is Happy.
        Assert.Equal("Neutral Happy Inactive Happy", string.Join(" ", buttons.Select(Mood)));
        // Material 0 is skipped; the remaining three are the carrot, flower and mushroom leaves.
        var leaves = buttons[0].transform.Find("char_flowerButton_MDL").renderer.materials.Skip(1).Select(m => m.mainTexture.name);
        Assert.Equal("CarrotOn FlowerOff MushOff", string.Join(" ", leaves));
        Engine.Run(1.1f);
        // With the shake range fixed at 1, ShakeHead is set after 1.1 s.
        Assert.True(buttons[1].GetComponent<Animator>().GetBool("ShakeHead"));
        // The tap at x 8 hits locked level 4, so the scene stays World_01.
        Tap(new Vector3(8, 0, 0));
        Assert.Equal("World_01", Application.loadedLevelName);
        var controller = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController_LevelChoose_JS>();
        // GoBackToWorld shows the loading camera at once and loads WorldChoose on the next frame.
        controller.SendMessage("GoBackToWorld");
        Assert.True(controller.loadingCam.activeSelf);
        Engine.Frame();
        Assert.Equal("WorldChoose", Application.loadedLevelName);
    }

    [Fact]
    public void J10_LevelButtonLoadsItsIndexOnMouseDown()
    {
        // OnMouseDown loads the level by build index, here 4.
        Obj("Level").With<LevelButton_JS>(b => b.leveToLoad = 4).SendMessage("OnMouseDown");
        Engine.Frame();
        Assert.Equal(4, Application.loadedLevel);
    }
}
