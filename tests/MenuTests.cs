using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class MenuTests : SceneTest
{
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
        Touch(0, TouchPhase.Began, default);
        Touch(0, TouchPhase.Ended, Center);
        Touch(3, TouchPhase.Began, Center);
        Touch(3, TouchPhase.Ended, Center);
        Assert.Equal("off", button.renderer.material.mainTexture.name);
        Touch(1, TouchPhase.Began, Center);
        Engine.Frame();
        Touch(1, TouchPhase.Ended, Center);
        Assert.Equal("on", button.renderer.material.mainTexture.name);
        Assert.Equal("", Application.loadedLevelName);
    }

    [Fact]
    public void J4_WorldSelect_ShowsSavedCarrotsAndSlidesToSavedWorld()
    {
        PlayerPrefs.SetInt("CarrotCollected", 47);
        PlayerPrefs.SetInt("CurrentWorld", 2);
        var controller = WorldChoose();
        Assert.Equal("0047", Shown(controller.digitGUI));
        Assert.Equal(2, controller.worldButtonsSlider.currentPage);
        Engine.Run(5);
        Assert.Equal(-20f, controller.worldButtonsSlider.transform.position.x);
    }

    [Fact]
    public void J4_CarrotTotalIsCappedAtFourNines()
    {
        PlayerPrefs.SetInt("CarrotCollected", 12345);
        var controller = WorldChoose();
        Assert.Equal("9999", Shown(controller.digitGUI));
        controller.ReSaveCarrots();
        Assert.Equal(9999, PlayerPrefs.GetInt("CarrotCollected"));
    }
}
