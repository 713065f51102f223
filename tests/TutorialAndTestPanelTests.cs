/*
 * Walks through the tutorial and the test panel. The tutorial test taps each guided step in order.
 * It expects hint i+1 after step i, and the settings button must refuse taps until the tutorial
 * ends. The other tests skip the tutorial and check what the test panel's buttons call or keep.
 */
using UnityEngine;
using Xunit;

public class TutorialAndTestPanelTests : Harness
{
    [Fact]
    public void TutorialLeadsFromTheFirstSeedToTheFirstSale()
    {
        StartMain();
        string[] steps =
        {
            "Canvas/Bottom/SeedStoreBut", "Canvas/Panel/SeedStorePar/Content/苹果/seed", "Canvas/Bottom/Kettle",
            "Canvas/TotalPanel/Orchard/Tree", "Canvas/Bottom/warehouseBtn", "Canvas/Panel/WareHousePar/GuoShi0/sellBut",
            "Canvas/Panel/SellSingle0/SellBut", "Canvas/Top/NewPersonBtn",
        };
        Assert.True(Shown("Canvas/YinDaoPage/Hint0"));
        for (int i = 0; i < steps.Length; i++)
        {
            // The settings button must refuse the tap during every step. It is accepted only after
            // the last step and after the new-player reward is closed.
            Assert.False(Engine.Tap(Find("Canvas/Top/SettingBtn")), "step " + i);
            Tap(steps[i]);
            Assert.True(Shown("Canvas/YinDaoPage/Hint" + (i + 1)), "hint after step " + i);
            Engine.Run(1);
        }
        Tap("Canvas/Panel/NewPersonMoney/Close");

        Assert.True(DataManager.IsOverYinDao);
        // Once finished, the guide page sits at local y 3000.
        Assert.Equal(3000f, Find("Canvas/YinDaoPage").transform.localPosition.y);
        Assert.True(DataManager.TotalRedBag > 0);
        Assert.False(Shown("Canvas/Panel/NewPersonMoney"));
        Assert.True(Engine.Tap(Find("Canvas/Top/SettingBtn")));
    }

    [Fact]
    public void FirstSeedStepRefusesAnotherSeedsBuyButton()
    {
        StartMain();
        Tap("Canvas/Bottom/SeedStoreBut");

        // During the first-seed step the 梨子 button refuses the tap, and hint 1 stays.
        Assert.False(Engine.Tap(Find("Canvas/Panel/SeedStorePar/Content/梨子/seed")));
        Assert.True(Shown("Canvas/YinDaoPage/Hint1"));
    }

    [Fact]
    public void AddLevelRaisesTheLevelAndKeepsIt()
    {
        StartMain();
        SkipTutorial();
        Tap("Canvas/Top/TestBtn");

        Tap("Canvas/Panel/Test/AddLevel");
        Assert.Equal("Lv.1", Text("Canvas/Top/Level"));
        // The post carries level 1, then 0 and 5000. The raised level survives Restart after 3.5
        // seconds.
        Assert.True(Called("levelInfoPost(1, 0, 5000)"));
        Engine.Run(3.5f);

        Restart();
        Assert.Equal("Lv.1", Text("Canvas/Top/Level"));
    }

    [Theory]
    [InlineData("GG", "adShow()")]
    [InlineData("NoGG", "adHide()")]
    [InlineData("Time", "getNowTime()")]
    [InlineData("TimeNext", "getNextDayTime()")]
    public void TestPanelButtonCallsTheSdk(string button, string call)
    {
        StartMain();
        SkipTutorial();
        Tap("Canvas/Top/TestBtn");

        Tap("Canvas/Panel/Test/" + button);

        Assert.True(Called(call));
    }

    [Fact]
    public void RecordTimeMakesABookingCountAsToday()
    {
        StartMain();
        SkipTutorial();
        Tap("Canvas/Top/TimeRewardBtn");
        Tap("Canvas/Panel/LimitedTimeRewardPar/LimitedTimeReward/getMoneyBut");
        Tap("Canvas/Top/TestBtn");
        Tap("Canvas/Panel/Test/TimeNext");
        Engine.Run(3);

        // RecordTime after the day jump keeps the earlier booking shown as booked and sets
        // recordStealDay equal to dateDay.
        Tap("Canvas/Panel/Test/RecordTime");
        Engine.Run(3);

        Assert.Equal("预约成功", Text("Canvas/Panel/LimitedTimeRewardPar/LimitedTimeReward/getMoneyBut/Text"));
        Assert.Equal(DataManager.recordStealDay, DataManager.dateDay);
    }
}
