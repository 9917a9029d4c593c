using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    GameController_WorldChoose_JS WorldChoose()
    {
        var slider = Obj("WorldButtons").With<WorldsSlide_JS>(s => { s.distanceBtwnBttns = -10; s.slideSpeed = 5; });
        return Obj("GameController", "GameController").With<GameController_WorldChoose_JS>(c =>
        {
            c.digitGUI = Enumerable.Range(0, 4).Select(i => Obj("Digit" + i).With<GUITexture>()).ToArray();
            c.numbers = Digits();
            c.worldButtonsSlider = slider;
            c.loadingCam = Obj("LoadingCam");
            c.settingsBttn = Obj("Settings").With<EasyButton>();
            c.leftBttn = Obj("Left").With<EasyButton>();
            c.rightBttn = Obj("Right").With<EasyButton>();
        });
    }

    [Fact]
    public void J4_WorldSelect_ShowsSavedCarrotsAndSlidesToSavedWorld()
    {
        PlayerPrefs.SetInt("CarrotCollected", 47);
        PlayerPrefs.SetInt("CurrentWorld", 2);
        var controller = WorldChoose();
        Engine.Frame();
        Assert.Equal("0047", Shown(controller.digitGUI.Select(d => d.texture).ToArray()));
        Assert.Equal(2, controller.worldButtonsSlider.currentPage);
        Engine.Run(5);
        Assert.Equal(-20f, controller.worldButtonsSlider.transform.position.x);
    }

    [Fact]
    public void J4_CarrotTotalIsCappedAtFourNines()
    {
        PlayerPrefs.SetInt("CarrotCollected", 12345);
        var controller = WorldChoose();
        Engine.Frame();
        Assert.Equal("9999", Shown(controller.digitGUI.Select(d => d.texture).ToArray()));
        controller.ReSaveCarrots();
        Assert.Equal(9999, PlayerPrefs.GetInt("CarrotCollected"));
    }
}
