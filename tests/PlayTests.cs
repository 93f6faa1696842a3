/*
 * Plays the whole scene through taps and waits, then reads the outcome from the screen lines, the
 * state, the prefs and the stage objects. The facts cover the title after loading, shots that
 * stick or collide under forced continue, clearing stage one with ten hits, and a death that ends
 * a release-build run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    [Fact]
    public void StartBuildsStageOneUnderTheTitle()
    {
        Load();

        var preplaced = Children(Find<StageCreator>().targetTransform2);
        Assert.Single(preplaced);
        // Stage one starts with exactly one pre-placed ball, near x -1.41.
        Assert.InRange(preplaced[0].position.x, -1.42f, -1.40f);
        Assert.Contains("CurrentStage: STAGE 1", Screen());
        Assert.Contains("RemainNum: 10", Screen());
        Assert.Contains("HighScore: 0", Screen());
        Assert.Equal(StateManager.State.Title, State);
        Assert.Equal(new Vector3(0, -3.5f, 0), Ball().position);
    }

    [Fact]
    public void TapsFireBallsThatStickAndTurn_ABallMeetingAnotherDiesAndForcedContinueGoesOn()
    {
        EngineHost.SetDevelopmentBuild(true);
        Load();
        var gameData = Find<GameData>();
        Tap();
        Assert.Equal(StateManager.State.InGame, State);
        Tap();
        Wait(0.3f);
        var stuck = Children(Find<StageCreator>().targetTransform2).Single(t => t.name == "StuckArrow");
        Assert.Contains("RemainNum: 9", Screen());
        var where = stuck.position;

        // The next ball meets the one just stuck, which has turned only a little.
        Tap();
        Wait(0.2f);
        Assert.NotEqual(where, stuck.position);
        // The hit moves the stuck ball but keeps its distance from the origin, so it was turned
        // around the centre.
        Assert.Equal(where.magnitude, stuck.position.magnitude, 3);
        Wait(1f);
        Assert.Equal(StateManager.State.InGame, State);
        // A development build continues after the death: one retry is counted, the remaining count
        // stays 9, and a fresh ball waits at the launch point.
        Assert.Equal(1, gameData.RetryNum);
        Assert.Contains("RemainNum: 9", Screen());
        Assert.Equal(new Vector3(0, -3.5f, 0), Ball().position);

        // A ball fired when the pre-placed ball is at the bottom dies on it.
        var preplaced = Children(Find<StageCreator>().targetTransform2).Single(t => t.name == "Ball(Clone)");
        while (preplaced.position.y > 0 || System.Math.Abs(preplaced.position.x) > 0.1f) Program.Frame();
        Tap();
        Wait(1.5f);
        // The second death also continues, raising the retry count to 2 without using up a ball.
        Assert.Equal(2, gameData.RetryNum);
        Assert.Contains("RemainNum: 9", Screen());
    }

    [Fact]
    public void TheTenthHitSavesTheNextStageAndBuildsIt()
    {
        Load();
        var creator = Find<StageCreator>();
        var oldStage = creator.stageObject;
        Tap();
        Wait(3.5f);
        for (int i = 0; i < 9; i++)
        {
            Tap();
            Wait(1f);
        }
        Assert.Contains("RemainNum: 1", Screen());
        Tap();
        Wait(0.3f);

        Assert.Equal(StateManager.State.Result, State);
        // Stage 2 is already saved while the result shows. The old stage then sinks below y -10
        // and is gone 2.2 s after the hit.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentStage"));
        Wait(1f);
        Assert.True(oldStage.transform.position.y < -10f);
        Wait(1.2f);

        Assert.True(oldStage == null);
        Assert.Equal(StateManager.State.InGame, State);
        Assert.Equal(2, Children(creator.targetTransform2).Count);
        Assert.Equal(40f, creator.stageObject.GetComponent<StageData>().RotateSpeed);
        Assert.Contains("CurrentStage: STAGE 2", Screen());
        Assert.Contains("RemainNum: 10", Screen());
    }

    [Fact]
    public void WithoutForcedContinueAndAdsADeathEndsTheRun()
    {
        Load();
        var oldStage = Find<StageCreator>().stageObject;
        Tap();
        Tap();
        Wait(0.3f);
        Tap();
        Wait(1.2f);

        // Here the death returns to the title and records the one hit as the high score.
        Assert.Equal(StateManager.State.Title, State);
        Assert.True(oldStage == null);
        Assert.Contains("HighScore: 1", Screen());
        Assert.Contains("RemainNum: 10", Screen());
        Assert.Equal(new Vector3(0, -3.5f, 0), Ball().position);
    }
}
