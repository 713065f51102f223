/*
 * Tests what survives a restart and what changes on a new day. Most tests start the main scene and
 * skip the tutorial; the tutorial test walks it instead. ShiftDay uses the in-game test panel to
 * step to the next day or stay on the same day, then lets 3 seconds run so the day check can act.
 * The tests cover saved progress, the saved tutorial step, the steal tries, the collection videos
 * and the piggy bank on a day change, and the label of the timed-reward button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RecordTests : Harness
{
    void ShiftDay(bool nextDay)
    {
        Tap("Canvas/Top/TestBtn");
        Tap(nextDay ? "Canvas/Panel/Test/TimeNext" : "Canvas/Panel/Test/Time");
        Engine.Run(3);
    }

    [Fact]
    public void ProgressComesBackAfterARestart()
    {
        StartMain();
        SkipTutorial();
        Tap("Canvas/Bottom/SeedStoreBut");
        Tap("Canvas/Panel/SeedStorePar/Content/苹果/seed");
        Tap("Canvas/Bottom/Kettle");
        Engine.Run(1);
        string growth = Text("Canvas/TotalPanel/Orchard/GrowthSlider/Text");

        Restart();

        Assert.Equal("4900", Text("Canvas/Top/Gold/Text"));
        Assert.Equal("2990", Text("Canvas/Bottom/Kettle/Text"));
        Assert.True(Find("Canvas/TotalPanel/Orchard/Tree").GetComponent<RawImage>().enabled);
        Assert.Equal(growth, Text("Canvas/TotalPanel/Orchard/GrowthSlider/Text"));
        // A y of 3000 keeps the tutorial page off screen, and the warehouse button accepts the
        // tap. Engine.Tap returns whether the tap reached its target.
        Assert.Equal(3000f, Find("Canvas/YinDaoPage").transform.localPosition.y);
        Assert.True(Engine.Tap(Find("Canvas/Bottom/warehouseBtn")));
    }

    [Theory]
    [InlineData(2, "Canvas/Bottom/Kettle")]
    [InlineData(5, "Canvas/Panel/WareHousePar/GuoShi0/sellBut")]
    public void TutorialResumesAtTheRecordedStep(int steps, string target)
    {
        // These are the tutorial targets in order. After a restart, the hint for the number of
        // steps done is on screen at y 0, the first button is blocked, and only the next target
        // takes taps.
        string[] targets = { "Canvas/Bottom/SeedStoreBut", "Canvas/Panel/SeedStorePar/Content/苹果/seed", "Canvas/Bottom/Kettle", "Canvas/TotalPanel/Orchard/Tree", "Canvas/Bottom/warehouseBtn" };
        StartMain();
        for (int i = 0; i < steps; i++)
        {
            Tap(targets[i]);
            Engine.Run(1);
        }

        Restart();

        Assert.Equal(0f, Find("Canvas/YinDaoPage").transform.localPosition.y);
        Assert.True(Shown("Canvas/YinDaoPage/Hint" + steps));
        Assert.False(Engine.Tap(Find("Canvas/Bottom/SeedStoreBut")));
        Assert.True(Engine.Tap(Find(target)));
    }

    [Theory]
    [InlineData(true, 5, "5")]
    [InlineData(false, 8, "4")]
    public void StealTriesVideosAndPiggyBankResetOnlyOnANewDay(bool nextDay, int steals, string videosLeft)
    {
        StartMain();
        SkipTutorial();
        // One stealNum reward takes the tries from 5 to 8, and one collection video takes the
        // videos left from 5 to 4. A new day sets these back to 5 and 5, and moves the piggy-bank
        // coins to the withdrawable amount.
        Reward("stealNum");
        Reward("collection");
        int coins = DataManager.saveMoney;

        ShiftDay(nextDay);

        Assert.Equal(steals, DataManager.recordStealTimes);
        Assert.Equal(videosLeft, Text("Canvas/Panel/Collect/LookGd/leftText/Text"));
        Assert.Equal(nextDay ? coins : 0, DataManager.saveMoneyWithdraw);
        Assert.Equal(nextDay ? 0 : coins, DataManager.saveMoney);
        Assert.Equal(nextDay, Find("Canvas/Panel/SaveMoneyPanel/getBut").activeSelf);
        Assert.Equal(!nextDay, Find("Canvas/Panel/SaveMoneyPanel/getButGray").activeSelf);
    }

    [Theory]
    [InlineData(false, true, "立即预约")]
    [InlineData(true, false, "预约成功")]
    [InlineData(true, true, "立即领取")]
    public void TimedRewardLabelFollowsTheBookingDay(bool book, bool nextDay, string label)
    {
        StartMain();
        SkipTutorial();
        if (book)
        {
            Tap("Canvas/Top/TimeRewardBtn");
            Tap("Canvas/Panel/LimitedTimeRewardPar/LimitedTimeReward/getMoneyBut");
        }

        ShiftDay(nextDay);

        GameObject button = Find("Canvas/Panel/LimitedTimeRewardPar/LimitedTimeReward/getMoneyBut");
        Assert.Equal(label, button.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal(label != "预约成功", button.GetComponent<Button>().enabled);
        Assert.Equal(label == "立即领取", button.transform.Find("Image").gameObject.activeSelf);
    }

    [Fact]
    public void TimedRewardButtonGoesOnceEveryAmountIsClaimed()
    {
        StartMain();
        SkipTutorial();
        // With the claimed day count equal to the number of appointment entries, the next day
        // hides the timed-reward button.
        DataManager.timeRewardDays = jsonChange.list.Appointment.Count;

        ShiftDay(true);

        Assert.False(Shown("Canvas/Top/TimeRewardBtn"));
    }
}
