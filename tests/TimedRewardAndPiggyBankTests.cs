/*
 * Exercises the timed reward and the piggy bank, both of which pay out only on a later day. Every
 * test starts past the tutorial and moves the clock with NextDay. Video rewards are delivered by
 * hand through Reward, and the checks read DataManager values and panel texts.
 */
using UnityEngine;
using Xunit;

public class TimedRewardAndPiggyBankTests : Harness
{
    const string Limited = "Canvas/Panel/LimitedTimeRewardPar/LimitedTimeReward/";

    public TimedRewardAndPiggyBankTests()
    {
        StartMain();
        SkipTutorial();
    }

    /// <summary>
    /// Jumps to the next day through the test panel's TimeNext button, runs 3 seconds, then hides
    /// the panel again.
    /// </summary>
    void NextDay()
    {
        Tap("Canvas/Top/TestBtn");
        Tap("Canvas/Panel/Test/TimeNext");
        Engine.Run(3);
        Find("Canvas/Panel/Test").SetActive(false);
    }

    [Fact]
    public void TimedRewardIsBookedTodayAndClaimedTomorrowByVideo()
    {
        Tap("Canvas/Top/TimeRewardBtn");
        Tap(Limited + "getMoneyBut");
        Assert.Equal("预约成功", Text(Limited + "getMoneyBut/Text"));
        Assert.Equal("明日登录即可领取1元", Text(Limited + "lrImageSale/lrTitleText"));
        // A second tap on the booking day must not request the video.
        Engine.Tap(Find(Limited + "getMoneyBut"));
        Assert.False(Called("playfromRewardVideo(timeReward, A)"));

        NextDay();
        Assert.Equal("立即领取", Text(Limited + "getMoneyBut/Text"));
        Tap(Limited + "getMoneyBut");
        Assert.True(Called("playfromRewardVideo(timeReward, A)"));
        Reward("timeReward");

        // A 1元 reward adds 100, and the next booking offers 2元.
        Assert.Equal(100, DataManager.rewardTotalMoney);
        Assert.Equal("1元", Text("Canvas/Panel/Collect/drawBg/drawText"));
        Assert.False(Shown("Canvas/Panel/LimitedTimeRewardPar"));
        Assert.Equal("立即预约", Text(Limited + "getMoneyBut/Text"));
        Assert.Equal("明日登录即可领取2元", Text(Limited + "lrImageSale/lrTitleText"));
    }

    [Fact]
    public void LastTimedRewardIsPaidAndSavedAndHidesTheButton()
    {
        for (int day = 0; day < 3; day++)
        {
            Tap("Canvas/Top/TimeRewardBtn");
            Tap(Limited + "getMoneyBut");
            NextDay();
            Tap(Limited + "getMoneyBut");
            Reward("timeReward");
        }
        // The first two days pay 100 and 200, so a total of 800 means the third pays 500. The
        // button then hides, and both facts must survive Restart.
        Assert.Equal(800, DataManager.rewardTotalMoney);
        Assert.False(Shown("Canvas/Top/TimeRewardBtn"));

        Restart();
        Assert.Equal(800, DataManager.rewardTotalMoney);
        Assert.False(Shown("Canvas/Top/TimeRewardBtn"));
    }

    [Fact]
    public void PiggyBankCoinsFromVideosAreClaimedTheNextDay()
    {
        Reward("freeWater");
        Reward("freeWater");
        int coins = DataManager.saveMoney;
        // With the configured 10 and 50, the two videos' coins must total between 20 and 98.
        Assert.InRange(coins, 2 * jsonChange.saveMoney_min, 2 * jsonChange.saveMoney_max - 2);
        Tap("Canvas/Top/SaveMoneyBtn");
        Assert.Equal(coins.ToString(), Text("Canvas/Panel/SaveMoneyPanel/saveImageSale/RawImage/Text"));
        Assert.False(Shown("Canvas/Panel/SaveMoneyPanel/getBut"));

        NextDay();
        // SaveMoney is deactivated, reactivated and given a frame before the panel text is read on
        // the new day.
        Find("SaveMoney").SetActive(false);
        Find("SaveMoney").SetActive(true);
        Engine.Frame();
        Assert.Equal(coins.ToString(), Text("Canvas/Panel/SaveMoneyPanel/saveImageSale/RawImage/Text"));
        Tap("Canvas/Panel/SaveMoneyPanel/getBut");
        Engine.Frame();
        Assert.True(Shown("Canvas/Panel/SaveMoneyPanel/RedBag"));
        Engine.Run(1.5f);

        // After 1.5 seconds the coins have moved to the red total, the red bag is gone, the claim
        // button is gray and the event was posted exactly once.
        Assert.Equal(coins.ToString(), Text("Canvas/Top/Red/Text"));
        Assert.False(Shown("Canvas/Panel/SaveMoneyPanel/RedBag"));
        Assert.True(Shown("Canvas/Panel/SaveMoneyPanel/getButGray"));
        Assert.Equal(0, DataManager.saveMoneyWithdraw);
        Assert.Single(JavaSide.Calls, "eventRidPost(100801, 1)");
    }
}
