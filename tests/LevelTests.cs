using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    static GameManager_Levels_JS Level(int world = 1, int level = 1)
    {
        var controller = Obj("GameController", "GameController");
        controller.With<AudioSource>();
        controller.With<KeyboardController_JS>();
        return controller.With<GameManager_Levels_JS>(m =>
        {
            m.worldNumber = world;
            m.levelNumber = level;
            m.loadingCam = Obj("LoadingCam");
            m.pauseBttn = Obj("PauseButton").With<EasyButton>();
        });
    }

    [Fact]
    public void J11_LevelStart_HidesLoadingAfterDelayAndCountsLevelObjects()
    {
        var manager = Level(world: 2, level: 3);
        foreach (var tag in new[] { "HappyFlower", "HappyFlower", "MadMushroom", "CarrotCollect", "CarrotCollect", "BulletCollect", "BulletDrum" })
            Obj(tag, tag);
        Obj("HiddenCarrot", "CarrotCollect").SetActive(false);
        var counter = Obj("Counter").With<ObjectsCounter_JS>();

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
        PlayerPrefs.SetInt("SoundMute", soundMute);
        Level();
        Engine.Run(1);
        Assert.Equal(volumeAfterOneSecond, AudioListener.volume, 2);
    }
}
