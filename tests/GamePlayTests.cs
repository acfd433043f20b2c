using UnityEngine;
using Xunit;

public class GamePlayTests : EngineTest
{
    readonly ForestScene scene;

    // Built here, after EngineTest's constructor has cleared the engine.
    public GamePlayTests()
    {
        scene = new ForestScene();
    }

    [Fact]
    public void LevelStartsWithItsTruckTimeAndObjective()
    {
        PlayerPrefs.SetInt("forestLevelNumber", 2);
        scene.Load();
        EngineHost.Frame();

        Assert.True(scene.truck.activeSelf);
        Assert.True(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(40f, scene.truck.transform.position.x);
        Assert.False(scene.levels[0].activeSelf);
        Assert.True(scene.levels[1].activeSelf);
        Assert.Equal(240f, scene.gamePlay.currentLevelTime);
        Assert.True(scene.objectiveDialogue.activeSelf);
        Assert.False(scene.controls.activeSelf);
        Assert.Equal("Pick up the officers at the checkpoint", scene.objectiveText.text);
        Assert.Same(scene.sounds[(int)SoundManager.NameOfSounds.GamePlay], scene.music.clip);
    }

    [Fact]
    public void OkStartsOneTimerCountingDownEachSecond()
    {
        scene.Load();
        EngineHost.Frame();
        scene.gamePlay.okButtonClicked();
        EngineHost.Frame();
        Assert.Equal("05:00", scene.timeText.text);
        Assert.False(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(scene.controls.activeSelf);

        scene.gamePlay.okButtonClicked();
        EngineHost.Run(2f);
        Assert.Equal("04:58", scene.timeText.text);
    }
}
