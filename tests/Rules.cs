/*
 * Checks the numeric and display rules behind the jobs. Each test sets GameManager and bike fields
 * directly and lets a short wait run the game's updates before reading the result. Each test
 * starts from fresh state through Play, and most enter a level through Level first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on: time shown, stars, best time, result panels, gears, rewards.</summary>
public class Rules : Play
{
    [Fact]
    public void TimerShowsMinutesAndSeconds()
    {
        GameManager manager = Level(0);
        // 125 seconds less the 1.1 seconds waited shows as 02:04, that is 124 whole seconds.
        manager.m_levelTimer = 125;
        Do("wait 1.1");
        Assert.Equal("02:04", Get<Text>("Timer").text);
    }

    /// <summary>
    /// The rows fit a time taken of 90 minus the time left. With 30 left, 60 taken is worse than
    /// the saved 50, so 50 is kept. A saved best of 0 counts as no record, so 30 is kept.
    /// </summary>
    [Theory]
    [InlineData(60, 0, 3, 30)]
    [InlineData(30, 50, 2, 50)]
    [InlineData(20, 90, 1, 70)]
    public void FinishRatesStarsByTimeLeftAndKeepsTheBetterTime(float left, float best, int stars, float kept)
    {
        PlayerPrefs.SetFloat("Timer0", best);
        GameManager manager = Level(0);
        manager.m_levelTimer = left;
        // One checkpoint pass comes before GameComplete is called directly.
        Do("enter CheckPoint Player", "exit CheckPoint Player");
        manager.GameComplete();
        Assert.Equal(stars, manager.Stars.Count(s => s.activeSelf));
        Assert.Equal(kept, PlayerPrefs.GetFloat("Timer0"));
    }

    [Fact]
    public void ResultPanelFollowsTheLevelAndTheLastLevelStaysLast()
    {
        // Completing level 2 shows the like panel.
        Level(2).GameComplete();
        Assert.NotNull(Find("LikePanel"));
        // Level 9 is used as the last level: completing it shows the rate panel and does not raise
        // Levels.
        PlayerPrefs.SetInt("Levels", 9);
        Do("btnEvents Home", "btnEvents Play", "btnSelect");
        GameManager.instance.GameComplete();
        Do("wait 0.1");
        Assert.NotNull(Find("RatePanel"));
        Assert.NotNull(Get<Image>("CrossPromotion").sprite);
        Assert.Equal(9, PlayerPrefs.GetInt("Levels"));
        // Next from the last level must reopen that same level, keeping levelNo at 9.
        Do("btnEvents Next", "btnSelect");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(9, LevelSelection.levelNo);
    }

    [Fact]
    public void BikeGearShowsNumberNeutralOrReverse()
    {
        GameManager manager = Level(0);
        BikeControl bike = manager.bikeScript;
        // Each row sets the gear mode, neutral flag, gear and speed, then waits a frame for the
        // HUD. In automatic mode a speed of 1 shows N. In manual mode speed is ignored, and gear 0
        // always shows R.
        foreach (var (automatic, neutral, gear, speed, shown, color) in new[]
        {
            (true, false, 2, 10f, "2", Color.green),
            (true, false, 0, 10f, "R", Color.red),
            (true, false, 2, 1f, "N", Color.white),
            (false, true, 2, 10f, "N", Color.white),
            (false, false, 3, 0f, "3", Color.green),
            (false, false, 0, 0f, "R", Color.red)
        })
        {
            bike.bikeSetting.automaticGear = automatic;
            bike.NeutralGear = neutral;
            bike.currentGear = gear;
            bike.speed = speed;
            Do("wait 0.1");
            Assert.Equal((shown, color), (manager.BikeUI.GearText.text, manager.BikeUI.GearText.color));
        }
    }

    [Fact]
    public void RewardedVideoGrantsItsRewardOnce()
    {
        Do("Ok", "wait 5", "btnEvents Play", "btnLevelEvent 1", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
        // After the level 1 unlock, a second load and show of a rewarded video must leave Levels
        // at 1.
        ConsoliAds.Instance.LoadRewarded(2);
        ConsoliAds.Instance.ShowRewardedVideo(2);
        Do("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
    }
}
