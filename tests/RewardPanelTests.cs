/*
 * Tests the money panels: the fruit collection, the withdraw tiers, the newcomer welfare tiers and
 * the invite tiers. Each test starts past the tutorial. SellApples feeds the collection by selling
 * apples through the storehouse. Saw checks either a popup path or a recorded SDK call, so one
 * theory row can expect either kind of result. JavaSide.WxBind makes the panels open without the
 * bind request.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardPanelTests : Harness
{
    const string Collect = "Canvas/Panel/Collect/";
    const string Withdraw = "Canvas/Panel/WithDrawPanel/Content/";
    const string Welfare = "Canvas/Panel/NewPersonMoney/Content/";
    const string Invite = "Canvas/Panel/InvitePanel/Content/";

    public RewardPanelTests()
    {
        StartMain();
        SkipTutorial();
    }

    /// <summary>
    /// Sets the apple count, sells them all in one sale, and closes the storehouse, leaving the
    /// main screen ready for the next tap.
    /// </summary>
    static void SellApples(int count)
    {
        DataManager._GuoShiNum[0] = count;
        Tap("Canvas/Bottom/warehouseBtn");
        Tap("Canvas/Panel/WareHousePar/GuoShi0/sellBut");
        Tap("Canvas/Panel/SellSingle0/SellBut");
        Tap("Canvas/Panel/WareHousePar/Close");
    }

    // A call the SDK got, or a popup now shown.
    static bool Saw(string expect)
    {
        return expect.StartsWith("Canvas/") ? Shown(expect) : Called(expect);
    }

    [Fact]
    public void Collection_FillsFromSalesAndVideosAndWithdrawAsksForWeChat()
    {
        // 10 sold apples fill the apple row to 50%, so a row is full at 20. A collection video
        // adds 25% to the apple row and 12.5% to the pear row.
        SellApples(10);
        Tap("Canvas/Top/CollectBtn");

        Assert.Equal(5, Find(Collect + "Content").transform.childCount);
        Assert.Equal("苹果", Text(Collect + "Content/collect_0/Text"));
        Assert.Equal("0.3元", Text(Collect + "Content/collect_0/saleMoney"));
        Assert.Equal("50%", Text(Collect + "Content/collect_0/levelSlider/fruitRatio"));
        Assert.Equal(0.5f, Find(Collect + "Content/collect_0/levelSlider").GetComponent<Slider>().value);
        Assert.Equal("0元", Text(Collect + "drawBg/drawText"));
        Assert.Equal("5", Text(Collect + "LookGd/leftText/Text"));

        Tap(Collect + "LookGd/LookMoveBut");
        Assert.True(Called("playfromRewardVideo(collection, C)"));
        Reward("collection");
        Assert.Equal("75%", Text(Collect + "Content/collect_0/levelSlider/fruitRatio"));
        Assert.Equal("12.5%", Text(Collect + "Content/collect_1/levelSlider/fruitRatio"));
        Assert.Equal("4", Text(Collect + "LookGd/leftText/Text"));

        // With no bind, withdrawing asks the SDK to bind WeChat.
        Tap(Collect + "drawBg/withDrawBut");
        Assert.True(Called("getWxBind()"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void CollectionRow_FilledBySalesOrVideos_PaysOnceWhenClaimed(int videos)
    {
        // With no videos, 19 apples leave the row one short and the 20th fills it. With one video,
        // 14 plus 1 reach 75% and the video adds the last 25%.
        SellApples(19 - 5 * videos);
        Assert.False(Find(Collect + "Content/collect_0/collectWRBtn").activeSelf);
        SellApples(1);
        for (int i = 0; i < videos; i++)
        {
            Reward("collection");
        }
        Assert.True(Find(Collect + "Content/collect_0/collectWRBtn").activeSelf);
        // The extra apple is sold after the row is already full. The count is checked as 0 after
        // the claim.
        SellApples(1);
        Tap("Canvas/Top/CollectBtn");

        Assert.False(Shown(Collect + "Content/collect_0/levelSlider"));
        Tap(Collect + "Content/collect_0/collectWRBtn");

        // The claim adds 30 to rewardTotalMoney, which the panel shows as 0.3元. It also marks the
        // row claimed and clears its fruit count.
        Assert.Equal(30, DataManager.rewardTotalMoney);
        Assert.Equal("0.3元", Text(Collect + "drawBg/drawText"));
        Assert.True(Shown(Collect + "Content/collect_0/collectHaved"));
        Assert.False(Shown(Collect + "Content/collect_0/collectWRBtn"));
        Assert.True(DataManager.isCollect[0]);
        Assert.Equal(0, DataManager.collectFruitNum[0]);
    }

    [Fact]
    public void WithdrawPanels_OpenAfterBindingAndAreRebuiltAfterAnSdkCallback()
    {
        Tap("Canvas/Top/WithDrawBtn");
        Assert.True(Called("getWxBind()"));
        Assert.False(Shown("Canvas/Panel/WithDrawPanel"));
        // The first tap only asks for binding, and the panel stays closed. With 1000 red packets,
        // the panel opens on the next tap.
        DataManager.TotalRedBag = 1000;
        Tap("Canvas/Top/WithDrawBtn");
        Engine.Frame();

        Assert.True(Shown("Canvas/Panel/WithDrawPanel"));
        Assert.Equal("1000", Text("Canvas/Panel/WithDrawPanel/with/RawImage/redPackage"));
        Assert.Equal("0.3元", Text(Withdraw + "withDraw0/Image/Text"));
        Tap("Canvas/Panel/WithDrawPanel/HisBtn");
        Assert.True(Shown("Canvas/Panel/WithDrawHisPanel"));
        Tap("Canvas/Top/NewPersonBtn");
        Assert.True(Shown("Canvas/Panel/NewPersonMoney"));
        Tap("Canvas/Top/InviteBtn");
        Assert.True(Shown("Canvas/Panel/InvitePanel"));
        Assert.Equal("邀请3位好友  <color=red>领3元</color>", Text(Invite + "Friend1/tipText"));

        // After the freeGold callback, the lists hold 6, 6 and 7 rows. These counts would be
        // higher if rows were added without clearing the old ones.
        Reward("freeGold");

        Assert.Equal(6, Find(Withdraw.TrimEnd('/')).transform.childCount);
        Assert.Equal(6, Find(Welfare.TrimEnd('/')).transform.childCount);
        Assert.Equal(7, Find(Invite.TrimEnd('/')).transform.childCount);
    }

    [Fact]
    public void WithdrawnTiers_ShowAsDoneAndGoLast()
    {
        JavaSide.WxBind = true;
        Tap("Canvas/Top/WithDrawBtn");
        Tap("Canvas/Top/NewPersonBtn");
        Engine.Frame();

        foreach (string content in new[] { Withdraw, Welfare })
        {
            // With tier 0 already withdrawn, its button is hidden, the done mark is shown, its
            // text is empty, and it is moved to index 5, the last of the 6 rows.
            Assert.False(Find(content + "withDraw0/drawButton").activeSelf);
            Assert.True(Find(content + "withDraw0/haveDraw").activeSelf);
            Assert.Equal("", Text(content + "withDraw0/drawText"));
            Assert.Equal("withDraw0", Find(content + "withDraw0").transform.parent.GetChild(5).name);
        }
        Assert.Equal("已提现", Text(Invite + "Friend0/withDrawButton/friendBtnText"));
        Tap("Canvas/Top/InviteBtn");
        Tap(Invite + "Friend0/withDrawButton");
        Assert.False(CalledStartingWith("getGameWithDraw"));
    }

    [Fact]
    public void TwoWithdrawnTiers_SettleLastInTheirOrder()
    {
        string settings = JavaSide.SettingsPath;
        JavaSide.SettingsPath = Path.Combine(SaveDir, "settings.json");
        // This uses a copy of the settings with is_with_draw set to 1, so tier 1 also counts as
        // withdrawn. The finally block restores the path for later tests.
        File.WriteAllText(JavaSide.SettingsPath, File.ReadAllText(settings).Replace("\"is_with_draw\": \"0\"", "\"is_with_draw\": \"1\""));
        try
        {
            JavaSide.WxBind = true;
            Tap("Canvas/Top/WithDrawBtn");
            Tap("Canvas/Top/NewPersonBtn");
            Reward("freeGold");
            foreach (string content in new[] { Withdraw, Welfare })
            {
                Transform rows = Find(content.TrimEnd('/')).transform;
                // Across three frames, tier 2 stays first and tiers 0 and 1 stay at positions 4
                // and 5, in that order.
                for (int frame = 0; frame < 3; frame++)
                {
                    Engine.Frame();
                    Assert.Equal("withDraw2", rows.GetChild(0).name);
                    Assert.Equal("withDraw0", rows.GetChild(4).name);
                    Assert.Equal("withDraw1", rows.GetChild(5).name);
                }
            }
        }
        finally
        {
            JavaSide.SettingsPath = settings;
        }
    }

    /// <summary>
    /// Tier 1 pays at 5000 red packets and only shows a toast at 4999. The other tiers show their
    /// condition: videos watched, a level, login days, or the previous tier withdrawn. Their
    /// buttons play a video or repeat the condition as a toast.
    /// </summary>
    [Theory]
    [InlineData(1, "<color=#FFA800>可立即提现</color>", 5000, "getGameWithDraw(2, Withdraw_5000)")]
    [InlineData(1, "<color=#FFA800>可立即提现</color>", 4999, "showToast(红包余额不足)")]
    [InlineData(2, "观看<color=red>1</color>/3个广告提现", 0, "playfromRewardVideo(Withdraw_10000, A)")]
    [InlineData(3, "达到10级可立即提现", 0, "showToast(达到10级可立即提现)")]
    [InlineData(4, "累计登录7天可提现", 0, "showToast(累计登录7天可提现)")]
    [InlineData(5, "<color=#5a5a5a>提现上一档后即可提现</color>", 0, "showToast(提现上一档位，可立即提现)")]
    public void WithdrawTier_ShowsItsStateAndItsButtonActsOnIt(int row, string state, double redBag, string expect)
    {
        JavaSide.WxBind = true;
        DataManager.TotalRedBag = redBag;
        Tap("Canvas/Top/WithDrawBtn");

        Assert.Equal(state, Text(Withdraw + "withDraw" + row + "/drawText"));
        Tap(Withdraw + "withDraw" + row + "/drawButton");
        Assert.True(Saw(expect));
    }

    [Theory]
    [InlineData(1, "可立即提现", "getGameWithDraw(12, Welfare)")]
    [InlineData(2, "观看<color=red>0</color>/2个广告提现", "playfromRewardVideo(welfare, A)")]
    [InlineData(3, "达到5级可立即提现", "showToast(达到5级可立即提现)")]
    [InlineData(4, "累计登录3天可立即提现", "showToast(累计登录3天可立即提现)")]
    [InlineData(5, "<color=#ff8200>提现</color>上一档后<color=#ff8200>可立即提现</color>", "showToast(提现上一档位，可立即提现)")]
    public void WelfareTier_ShowsItsStateAndItsButtonActsOnIt(int row, string state, string expect)
    {
        JavaSide.WxBind = true;
        Tap("Canvas/Top/NewPersonBtn");

        Assert.Equal(state, Text(Welfare + "withDraw" + row + "/drawText"));
        Tap(Welfare + "withDraw" + row + "/drawButton");
        Assert.True(Saw(expect));
    }

    /// <summary>
    /// Rows whose invite count is full read 提现 and either call the withdraw SDK or open the drawing
    /// popup. Rows not yet full read 去邀请 and open the WeChat share.
    /// </summary>
    [Theory]
    [InlineData(1, "提现", "3/3", "getGameWithDraw(22, Friends)")]
    [InlineData(2, "提现", "5/5", "Canvas/Panel/Drawing")]
    [InlineData(3, "去邀请", "2/10", "getWxShared()")]
    [InlineData(4, "去邀请", "4/15", "getWxShared()")]
    [InlineData(5, "提现", "20/20", "Canvas/Panel/Drawing")]
    [InlineData(6, "去邀请", "0/30", "getWxShared()")]
    public void InviteTier_ShowsItsProgressAndItsButtonActsOnIt(int row, string button, string progress, string expect)
    {
        JavaSide.WxBind = true;
        Tap("Canvas/Top/InviteBtn");
        string friend = Invite + "Friend" + row;

        Assert.Equal(button, Text(friend + "/withDrawButton/friendBtnText"));
        Assert.Equal(progress, Text(friend + "/inviteScrollbar/Sliding Area/slidingText"));
        Tap(friend + "/withDrawButton");
        Assert.True(Saw(expect));
    }
}
