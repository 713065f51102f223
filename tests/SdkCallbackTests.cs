/*
 * Checks how the game handles SDK callbacks and which SDK calls it makes, using the shared
 * harness. Each test starts the main scene with the tutorial skipped. It then feeds a callback
 * JSON string to Sdk or taps buttons, and checks window visibility, texts, DataManager totals and
 * the logged JavaSide calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SdkCallbackTests : Harness
{
    public SdkCallbackTests()
    {
        StartMain();
        SkipTutorial();
    }

    [Theory]
    [InlineData("wx_success", "微信绑定成功", "阿果")]
    [InlineData("wx_fail", "微信绑定失败", "果园玩家")]
    public void WeChatBindingResultIsToldAndNamed(string type, string toast, string name)
    {
        // The log is cleared first so that a toast or getDrawMission call found later can only
        // come from this callback.
        JavaSide.Calls.Clear();

        // Both cases send the same user data with the nickname 阿果, and only the type differs. So
        // the expected name shows that success applies the nickname while failure keeps the
        // default 果园玩家.
        Sdk("{\"type\":\"" + type + "\",\"jsonData\":{\"user_info_id\":\"7\",\"wx_open_id\":\"o7\",\"wx_nickname\":\"阿果\",\"wx_img_path\":\"\"}}");

        Assert.True(Called("showToast(" + toast + ")"));
        Assert.Equal(name, Text("Canvas/Top/UserName"));
        // getDrawMission must follow a successful binding and must be absent after a failed one.
        Assert.Equal(type == "wx_success", Called("getDrawMission()"));
    }

    [Theory]
    [InlineData("{\"type\":\"money_success\",\"jsonData\":{\"with_draw_type\":\"Withdraw_5000\"}}", "Canvas/Panel/DrawSuccess", 5000)]
    [InlineData("{\"type\":\"money_fail\",\"jsonData\":{}}", "Canvas/Panel/DrawFail", 10000)]
    public void WithdrawalResultShowsItsWindow(string json, string window, double redLeft)
    {
        // From 10000, a money_success for Withdraw_5000 leaves 5000, while money_fail leaves the
        // 10000 untouched.
        DataManager.TotalRedBag = 10000;
        // The Drawing window is opened by hand so the test can see the callback close it in both
        // outcomes.
        Find("Canvas/Panel/Drawing").SetActive(true);

        Sdk(json);

        Assert.False(Shown("Canvas/Panel/Drawing"));
        Assert.True(Shown(window));
        Assert.Equal(redLeft, DataManager.TotalRedBag);
    }

    [Fact]
    public void MoneyListFillsTheWithdrawHistory()
    {
        // Amounts are in hundredths, so 150 must render as 1.5元. Each row's result_code picks the
        // success or the failure label.
        Sdk("{\"type\":\"money_list\",\"jsonData\":{\"list\":[{\"amount\":\"150\",\"add_time\":\"2024-05-01\",\"result_code\":\"SUCCESS\"},{\"amount\":\"30\",\"add_time\":\"2024-05-02\",\"result_code\":\"FAIL\"}]}}");

        Transform rows = Find("Canvas/Panel/WithDrawHisPanel/Content").transform;
        Assert.Equal(2, rows.childCount);
        Assert.Equal("1.5元现金红包", rows.GetChild(0).Find("Image/titleText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("提现成功", rows.GetChild(0).Find("getText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("提现失败", rows.GetChild(1).Find("getText").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ShareRebuildsTheFriendList()
    {
        JavaSide.Calls.Clear();

        Sdk("{\"type\":\"wxshare_success\",\"jsonData\":{}}");

        Assert.True(Called("getDrawMission()"));
        Assert.True(Called("recordMoneyList()"));
        // After a share, the invite list is rebuilt with the same 7 rows it has at startup.
        Assert.Equal(7, Find("Canvas/Panel/InvitePanel/Content").transform.childCount);
    }

    [Theory]
    [InlineData("FreeGold", "freeGold", "Canvas/Top/Gold/Text", "5100")]
    [InlineData("FreeWater", "freeWater", "Canvas/Bottom/Kettle/Text", "3050")]
    public void FreeVideoPaysItsReward(string popup, string location, string total, string text)
    {
        Tap("Canvas/Top/" + popup + "Btn");
        Tap("Canvas/Panel/" + popup + "/VideoBut");
        // Opening the popup and tapping its video button must request slot B for this reward
        // location.
        Assert.True(Called("playfromRewardVideo(" + location + ", B)"));

        Reward(location);

        // Gold starts at 5000 after startup, so 5100 means one free-gold video pays 100.
        Assert.Equal(text, Text(total));
        Assert.False(Shown("Canvas/Panel/" + popup));
    }

    [Theory]
    [InlineData("ProtectBtn", "Protected", "防护罩已开启3600秒")]
    [InlineData("DoubleStealBtn", "DoubleSteal", "获得3次双倍偷取")]
    public void PropVideoIsAskedForByItsButtonAndToldByToast(string button, string location, string toast)
    {
        Tap("Canvas/Top/" + button);
        // Prop buttons request slot C, not B.
        Assert.True(Called("playfromRewardVideo(" + location + ", C)"));

        Reward(location);

        Assert.True(Called("showToast(" + toast + ")"));
        Assert.Equal(location == "DoubleSteal" ? 3 : 0, DataManager.Steal_two);
        // Only DoubleSteal grants 3 double steals, and only Protected starts the shield. The bound
        // of 3590 rather than 3600 allows for the timer having ticked down.
        Assert.Equal(location == "Protected", ControlPanel.ProtectTime > 3590);
    }

    [Fact]
    public void WithdrawalFirstBindsWeChatThenIsRequested()
    {
        Tap("Canvas/Top/NewPersonBtn");
        string button = "Canvas/Panel/NewPersonMoney/Content/withDraw1/drawButton";

        // With no binding yet, the first tap asks for one and must not open Drawing. The second
        // tap sends the withdrawal with 12 and Welfare and opens it.
        Tap(button);
        Assert.True(Called("getWxBind()"));
        Assert.False(Shown("Canvas/Panel/Drawing"));

        Tap(button);
        Assert.True(Called("getGameWithDraw(12, Welfare)"));
        Assert.True(Shown("Canvas/Panel/Drawing"));
    }

    [Theory]
    [InlineData(2500, "Canvas/Panel/DrawFail")]
    [InlineData(2000, "Canvas/Panel/DrawFailCollect")]
    public void CollectionWithdrawalFailsByAmount(double collected, string window)
    {
        // Binding is marked up front so the tap reaches the amount check: 2500 gives the generic
        // failure window, 2000 the collection one.
        JavaSide.WxBind = true;
        DataManager.rewardTotalMoney = collected;
        Tap("Canvas/Top/CollectBtn");

        Tap("Canvas/Panel/Collect/drawBg/withDrawBut");

        Assert.True(Shown(window));
        // Exactly one failure window may be visible.
        Assert.Equal(1, new[] { "Canvas/Panel/DrawFail", "Canvas/Panel/DrawFailCollect" }.Count(Shown));
    }
}
