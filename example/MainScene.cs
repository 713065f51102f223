// mainScene, built in code: the orchard (home and neighbour, sliding), the top and bottom bars, the
// control panel's popups, the guide overlay, the agreement cover, and the script holders the scripts
// find by name. Positions are local to the canvas (centre of the screen, y up).
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>mainScene: everything the scripts find, with their inspector fields and onClicks.</summary>
    public static void BuildMain()
    {
        // ---- the canvas and what is drawn, back to front ----
        GameObject canvas = CanvasRoot();
        // The canvas's first component, added before any child exists under it.
        canvas.AddComponent<NewBehaviourScript>();

        // Orchard: the home at 0, the neighbour at 771; ChangeScene slides the whole panel.
        GameObject total = Obj(canvas, "TotalPanel", 0, 0, W, H);
        // The home orchard takes the full canvas size at the panel's origin, so it fills the
        // screen whenever TotalPanel's x is 0.
        GameObject home = Obj(total, "Orchard", 0, 0, W, H, typeof(Image));
        GameObject[] clouds = new GameObject[2];
        clouds[0] = Obj(home, "Cloud1", -300, 750, 300, 150, typeof(Image));
        clouds[1] = Obj(home, "Cloud2", 300, 650, 300, 150, typeof(Image));
        GameObject leaf = Obj(home, "Leaf", 250, 300, 60, 60, typeof(Image), typeof(gameMove));
        // The Animator and TreeAni share this object, so the TreeAni.animator assignment two lines
        // down can take the sibling component directly.
        GameObject tree = Obj(home, "Tree", 0, -100, 400, 500, typeof(RawImage), typeof(Animator), typeof(TreeAni));
        // The tree's RawImage starts disabled, so nothing draws until a script enables it;
        // SeedStore.Tree is this same RawImage.
        tree.GetComponent<RawImage>().enabled = false;
        tree.GetComponent<TreeAni>().animator = tree.GetComponent<Animator>();
        GameObject[] guoZi = new GameObject[5];
        // Five fruit spots on the tree, x = -160 + 80·i, giving -160, -80, 0, 80, 160: an even row
        // centred on the trunk. They become growthTree.m_GuoZi.
        for (int i = 0; i < 5; i++)
        {
            guoZi[i] = Obj(tree, "GuoZi" + i, -160 + 80 * i, 120, 60, 60, typeof(RawImage));
        }
        // CloudAni starts inactive, and growthTree receives it as CloudAni; while inactive, Show
        // skips it and its children.
        GameObject cloudAni = Obj(home, "CloudAni", 0, 250, 500, 300, typeof(Image), typeof(SetAni));
        cloudAni.SetActive(false);
        // The growth bar and its "0.00%" label: growthTree drives both, and SeedStore also gets
        // the label as m_Text2.
        Slider growth = MakeSlider(home, "GrowthSlider", 0, -420, 400);
        Text growthText = Label(growth.gameObject, "Text", 0, 0, "0.00%");
        GameObject mainFruits = Obj(home, "MainFruits", 0, 0, 0, 0);
        GameObject[] mainFruit = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The same x spacing as GuoZi, but under MainFruits at the orchard's centre; each
            // fruit starts inactive and carries AppAni. fruitMove gets them as m_MainFruits.
            mainFruit[i] = Obj(mainFruits, "Fruit" + i, -160 + 80 * i, 0, 60, 60, typeof(RawImage), typeof(AppAni));
            mainFruit[i].SetActive(false);
        }
        // Where the water drops appear (ControlPanel.m_WaterPlace), and the double-steal marks by
        // the home tree (ChangeScene.m_Tree: five, each with "two" and "Text").
        GameObject places = Obj(home, "WaterPlaces", 0, 350, 0, 0);
        // Five drop places with x = -400 + 200·i (-400, -200, 0, 200, 400), spread across the
        // width; they are empty holders that ControlPanel uses only for position.
        GameObject[] waterPlace = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            waterPlace[i] = Obj(places, "Place" + i, -400 + 200 * i, 0, 100, 100);
        }
        // This loop builds the home drop marks; each Text starts empty, and Show prints only
        // non-empty texts, so a drop prints nothing until a script fills it.
        GameObject myDrops = Obj(home, "Drops", 0, 480, 0, 0);
        for (int i = 0; i < 5; i++)
        {
            GameObject d = Obj(myDrops, "Drop" + i, -400 + 200 * i, 0, 80, 80);
            // The "two" mark starts inactive under each drop; its parent drop stays active here,
            // unlike the neighbour's drops below.
            Obj(d, "two", 0, 40, 40, 40, typeof(Image)).SetActive(false);
            Label(d, "Text", 0, 0, "");
        }
        // Btn's return value is dropped here, so the button is found again by its name as a direct
        // child of the orchard.
        Btn(home, "HomeSteal", 400, -600, "去偷取");
        GameObject homeSteal = home.transform.Find("HomeSteal").gameObject;

        // The neighbour's orchard sits 771 units right of the home inside the same TotalPanel, so
        // moving TotalPanel shows one or the other.
        GameObject enemy = Obj(total, "Enemy", 771, 0, W, H, typeof(Image));
        GameObject enemyTree = Obj(enemy, "EnemyTree", 0, -100, 400, 500, typeof(RawImage));
        GameObject enemyDrops = Obj(enemy, "EnemyDrops", 0, 100, 0, 0);
        for (int i = 0; i < 5; i++)
        {
            // Neighbour drops use the same five x positions as the home drops but carry
            // WaterToKettle1; they start inactive with a "0" text.
            GameObject d = Obj(enemyDrops, "Drop" + i, -400 + 200 * i, 0, 80, 80, typeof(Image), typeof(WaterToKettle1));
            Obj(d, "two", 0, 40, 40, 40, typeof(Image)).SetActive(false);
            Label(d, "Text", 0, 0, "0");
            d.SetActive(false);
        }
        // These five fruits serve two scripts: fruitMove gets them as m_SecondFruits and
        // growthTree as m_AutoGuoZi, so both scripts hold the same array.
        GameObject secondFruits = Obj(enemy, "SecondFruits", 0, 0, 0, 0);
        GameObject[] secondFruit = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            secondFruit[i] = Obj(secondFruits, "Fruit" + i, -160 + 80 * i, 0, 60, 60, typeof(RawImage), typeof(AppAni));
            secondFruit[i].SetActive(false);
        }
        // Avatar, name and level of the neighbour being visited, all filled by ChangeScene; both
        // labels start empty.
        RawImage perImage = Obj(enemy, "PerImage", -420, 780, 120, 120, typeof(RawImage)).GetComponent<RawImage>();
        Text perName = Label(enemy, "PerName", -220, 800, "");
        Text perLevel = Label(enemy, "PerLevel", -220, 740, "");
        // One Text is wired twice into ChangeScene, as m_Text and as m_stealNum, so both fields
        // write the same label.
        Text stealNum = Label(enemy, "StealNum", 0, -480, "");
        Obj(enemy, "Kettle1", 320, -800, 150, 150, typeof(Image));
        // Only the GameObjects are kept for the Home and NextHome buttons; no onClick is added
        // here, and ChangeScene gets the objects as m_Home and m_NextHome.
        GameObject backHome = Btn(enemy, "Home", -320, -800, "回家", null, 150, 150).gameObject;
        GameObject nextHome = Btn(enemy, "NextHome", 0, -800, "下一家", null, 150, 150).gameObject;
        // StealToVideo's onClick calls changeScene.ShitWindow; that listener is added in the
        // onClick section.
        Button stealToVideo = Btn(enemy, "StealToVideo", 320, -600, "偷取次数");

        // Top bar.
        GameObject top = Obj(canvas, "Top", 0, 1000, W, 340);
        // The user's avatar and name; ControlPanel gets them as m_UserHead and m_UserName, and
        // RecordJson also holds the name Text as userID.
        RawImage userHead = Obj(top, "UserHead", -460, 80, 100, 100, typeof(RawImage)).GetComponent<RawImage>();
        Text userName = Label(top, "UserName", -300, 100, "");
        Text level = Label(top, "Level", -300, 40, "Lv.0");
        Slider levelSlider = MakeSlider(top, "LevelSlider", -300, 0, 200);
        // Gold and Red are each an image with a count Text; they are also the targets
        // ControlPanel's fly-outs head for (m_GoldTarget, m_RedTarget).
        GameObject gold = Obj(top, "Gold", -40, 80, 180, 60, typeof(Image));
        Text totalGold = Label(gold, "Text", 0, 0, "0");
        GameObject red = Obj(top, "Red", 160, 80, 180, 60, typeof(Image));
        Text totalRed = Label(red, "Text", 0, 0, "0");
        // The withdraw button's onClick calls the SDK script's BindWx, not the withdraw panel.
        Button withDrawBtn = Btn(top, "WithDrawBtn", 420, 80, "提现", null, 120, 100);
        // Second row: the popups' buttons. NewPersonBtn is the guide's last target.
        Button collectBtn = Btn(top, "CollectBtn", -440, -100, "收集有礼", null, 120, 120);
        // Each of these buttons gets its onClick at the end of this method, mostly just activating
        // its popup.
        Button saveMoneyBtn = Btn(top, "SaveMoneyBtn", -300, -100, "储蓄罐", null, 120, 120);
        Button timeRewardBtn = Btn(top, "TimeRewardBtn", -160, -100, "限时红包", null, 120, 120);
        Button inviteBtn = Btn(top, "InviteBtn", -20, -100, "邀请好友", null, 120, 120);
        Button dynamicBtn = Btn(top, "DynamicBtn", 120, -100, "动态", null, 120, 120);
        // Unlike Btn, Pic leaves no Button here, so one is added by hand; the onClick near the end
        // fetches it with GetComponent<Button>.
        GameObject newPersonBtn = Pic(top, "NewPersonBtn", 280, -100, 120, 120, "新人红包");
        newPersonBtn.AddComponent<Button>();
        Button settingBtn = Btn(top, "SettingBtn", 440, -100, "设置", null, 120, 120);
        // The test button sits alone on a third row, at y -260, which it shares with the free
        // gold, free water, protect and double-steal buttons.
        Button testBtn = Btn(top, "TestBtn", 440, -260, "测试", null, 120, 120);
        Button freeGoldBtn = Btn(top, "FreeGoldBtn", -440, -260, "免费金币", null, 120, 120);
        Button freeWaterBtn = Btn(top, "FreeWaterBtn", -300, -260, "免费水滴", null, 120, 120);
        // Protect and double-steal stay plain Pics with no Button; ControlPanel receives them as
        // m_ProtectBut and m_DoubleStealBut.
        GameObject protectBtn = Pic(top, "ProtectBtn", -160, -260, 120, 120, "防护罩");
        GameObject doubleStealBtn = Pic(top, "DoubleStealBtn", -20, -260, 120, 120, "双倍偷取");

        // Bottom bar: seed shop, storehouse, kettle (watering); fruit flies to the storehouse,
        // water drops to the kettle.
        GameObject bottom = Obj(canvas, "Bottom", 0, -1000, W, 300);
        // The seed shop button is the guide's first target, and EventPenetrate starts on its
        // RawImage.
        GameObject seedStoreBut = Pic(bottom, "SeedStoreBut", -300, 0, 150, 150, "种子商店");
        GameObject warehouseBtn = Pic(bottom, "warehouseBtn", 0, 0, 150, 150, "仓库");
        // The kettle Pic has no caption; its child Text, 60 units below, shows the water total as
        // ControlPanel.m_TotalWater.
        GameObject kettle = Pic(bottom, "Kettle", 300, 0, 150, 150);
        Text totalWater = Label(kettle, "Text", 0, -60, "0");

        // Fly-outs of ControlPanel (start at their own place).
        GameObject goldFly = Obj(canvas, "GoldFly", 0, 0, 80, 80, typeof(RawImage));
        GameObject redFly = Obj(canvas, "RedFly", 0, -100, 80, 80, typeof(RawImage));

        // ---- ControlPanel and its popups ----
        GameObject panel = Obj(canvas, "Panel", 0, 0, 0, 0, typeof(ControlPanel));
        ControlPanel cp = panel.GetComponent<ControlPanel>();
        // Two full-screen dim layers, both inactive at start; BgPanel1 is shown and hidden
        // together with the limited-time reward popup.
        GameObject bgPanel = Obj(panel, "BgPanel", 0, 0, W, H, typeof(Image));
        bgPanel.SetActive(false);
        GameObject bgPanel1 = Obj(panel, "BgPanel1", 0, 0, W, H, typeof(Image));
        bgPanel1.SetActive(false);

        GameObject seedPar = Popup(panel, "SeedStorePar", "种子商店", true);
        // The seed list is an empty layout container; SeedStore fills it as m_Content.
        GameObject seedContent = Obj(seedPar, "Content", 0, 0, 800, 1100, typeof(VerticalLayoutGroup));
        Button seedClose = Btn(seedPar, "Close", 390, 640, "关闭", null, 100, 100);
        // The tip Text is used twice by SeedStore, as m_Text1 and m_showTip.
        Text seedText = Label(seedPar, "Tip", 0, -620, "选择一颗种子种下吧");

        GameObject housePar = Popup(panel, "WareHousePar", "仓库", true);
        GameObject[] guoShi = new GameObject[5];
        GameObject[] guoShiRedBag = new GameObject[5];
        // Five warehouse rows at y = 450 - 200·i (450, 250, 50, -150, -350), each holding sellNum,
        // seedsRedBag, a Price (Text plus RawImage) and a sellBut.
        for (int i = 0; i < 5; i++)
        {
            guoShi[i] = Obj(housePar, "GuoShi" + i, 0, 450 - 200 * i, 800, 160, typeof(RawImage));
            Label(guoShi[i], "sellNum", -250, 0, "0");
            Label(guoShi[i], "seedsRedBag", 0, 0, "0");
            guoShiRedBag[i] = Obj(guoShi[i], "Price", 0, -50, 200, 40, typeof(Text), typeof(RawImage));
            Pic(guoShi[i], "sellBut", 300, 0, 140, 100, "出售");
        }
        GameObject sellAllBut = Pic(housePar, "SellAllBut", -200, -600, 200, 100, "一键售卖");
        Text partRedAll = Label(housePar, "TotalRed", 150, -520, "0");
        Text partGoldAll = Label(housePar, "TotalGold", 150, -580, "0");
        Text withDrawRed = Label(housePar, "WithDrawRed", 150, -640, "0");
        Text withDrawGold = Label(housePar, "WithDrawGold", 150, -680, "0");
        Button houseClose = Btn(housePar, "Close", 390, 640, "关闭", null, 100, 100);

        // Four parallel arrays are built per fruit index, so WareHouse can use index i across all
        // of them for the same fruit.
        GameObject[] sellWindow = new GameObject[5];
        GameObject[] singleSellBut = new GameObject[5];
        Text[] partRed = new Text[5];
        Text[] partGold = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            // win is declared inside the loop body, so each SellBut lambda captures its own
            // window; with the variable hoisted outside the loop, all five would close the last
            // window.
            GameObject win = Popup(panel, "SellSingle" + i, "出售果实", false, 800, 800);
            GameObject image = Obj(win, "fruitImageSale", 0, 100, 300, 300, typeof(RawImage));
            GameObject allSell = Obj(image, "allsell", 0, -120, 200, 60);
            Label(allSell, "appNum", 0, 0, "0");
            partRed[i] = Label(image, "Red", -150, -200, "0");
            partGold[i] = Label(image, "Gold", 150, -200, "0");
            GameObject sb = Pic(win, "SellBut", 0, -300, 200, 100, "卖出");
            // Clicking SellBut closes its own window; WareHouse gets the same button as
            // m_single_SellBut[i] for the sale itself.
            sb.AddComponent<Button>().onClick.AddListener(() => win.SetActive(false));
            singleSellBut[i] = sb;
            sellWindow[i] = win;
        }
        // The sell-all window's list is an empty layout that WareHouse fills as m_SingleApplePar;
        // its SellBut closes the window the same way.
        GameObject sellAll = Popup(panel, "SellAll", "一键售卖", false, 800, 1000);
        GameObject appleList = Obj(sellAll, "List", 0, 100, 700, 500, typeof(VerticalLayoutGroup));
        Text partRedWin = Label(sellAll, "TotalRed", -150, -250, "0");
        Text partGoldWin = Label(sellAll, "TotalGold", 150, -250, "0");
        GameObject allSellBut = Pic(sellAll, "SellBut", 0, -400, 200, 100, "全部卖出");
        allSellBut.AddComponent<Button>().onClick.AddListener(() => sellAll.SetActive(false));

        // Level-up popup: ControlPanel fills its Text and uses the video button as m_getLevelBut.
        GameObject getLevel = Popup(panel, "GetLevel", "恭喜升级", false, 800, 800);
        Text getLevelText = Label(getLevel, "Text", 0, 100, "");
        GameObject getLevelBut = Pic(getLevel, "VideoBut", 0, -200, 300, 100, "看视频领取");

        // FreeGold, FreeWater and GetLevel each have a child named VideoBut, so a path must go
        // through the popup to reach the right one.
        GameObject freeGold = Popup(panel, "FreeGold", "金币不足", true, 800, 800);
        Label(freeGold, "Text", 0, 100, "看视频领金币");
        GameObject freeGoldBut = Pic(freeGold, "VideoBut", 0, -200, 300, 100, "看视频");
        GameObject freeWater = Popup(panel, "FreeWater", "水滴不足", true, 800, 800);
        Label(freeWater, "Text", 0, 100, "看视频领水滴");
        GameObject freeWaterBut = Pic(freeWater, "VideoBut", 0, -200, 300, 100, "看视频");
        // The unlock popup's Text starts empty and is ControlPanel.m_LockText.
        GameObject lockPar = Popup(panel, "Lock", "种子解锁", true, 800, 600);
        Text lockText = Label(lockPar, "Text", 0, 0, "");

        // The welfare list is filled by PersonWelfare and by the SDK script (m_contentWelfare); it
        // is opened from the top bar and from the withdraw panel.
        GameObject newPerson = Popup(panel, "NewPersonMoney", "新人福利", true);
        GameObject welfareContent = Obj(newPerson, "Content", 0, 0, 800, 1100, typeof(VerticalLayoutGroup));
        // This Close is a Pic with no Button added, passed to ControlPanel as
        // m_NewPersonMoneyClose.
        GameObject newPersonClose = Pic(newPerson, "Close", 390, 640, 100, 100, "关闭");

        GameObject withDrawPanel = Popup(panel, "WithDrawPanel", "提现");
        GameObject with = Obj(withDrawPanel, "with", 0, 500, 800, 200);
        GameObject withImage = Obj(with, "RawImage", 0, 0, 800, 200, typeof(RawImage));
        // redPackage is a Text with a child realMoney Text, so Show lists realMoney under
        // redPackage's path.
        Text redPackage = Label(withImage, "redPackage", 0, 40, "0");
        Label(redPackage.gameObject, "realMoney", 0, -60, "0.00元");
        Text day = Label(withDrawPanel, "Day", 0, 380, "");
        GameObject withDrawContent = Obj(withDrawPanel, "Content", 0, -100, 800, 800, typeof(VerticalLayoutGroup));
        // Only these three withdraw-panel buttons get onClicks here; the one named InviteBtn
        // shares its name with the top bar's, so paths need the parent to tell them apart.
        Button hisBtn = Btn(withDrawPanel, "HisBtn", -300, -620, "提现记录");
        Button welfareBtn = Btn(withDrawPanel, "WelfareBtn", 0, -620, "新人福利");
        Button bindBtn = Btn(withDrawPanel, "InviteBtn", 300, -620, "邀请好友");

        // History, invite and dynamic panels start with empty contents, filled by their scripts
        // and by the SDK script.
        GameObject hisPanel = Popup(panel, "WithDrawHisPanel", "提现记录");
        GameObject hisContent = Obj(hisPanel, "Content", 0, 0, 800, 1100, typeof(VerticalLayoutGroup));
        GameObject invitePanel = Popup(panel, "InvitePanel", "邀请好友");
        GameObject friendContent = Obj(invitePanel, "Content", 0, 0, 800, 1100, typeof(VerticalLayoutGroup));
        GameObject dynamicPanel = Popup(panel, "DynamicPanel", "好友动态");
        GameObject dynamicContent = Obj(dynamicPanel, "Content", 0, 0, 800, 1100);

        GameObject savePanel = Popup(panel, "SaveMoneyPanel", "储蓄罐", false, 800, 1000);
        // The inner RawImage is nested in saveImageSale, and its Text holds the saved amount as
        // SaveMoney.saveMoneyText.
        GameObject saveImage = Obj(Obj(savePanel, "saveImageSale", 0, 150, 500, 400, typeof(RawImage)), "RawImage", 0, 0, 300, 300, typeof(RawImage));
        Text saveText = Label(saveImage, "Text", 0, 0, "0");
        Label(savePanel, "Tip", 0, -100, "看视频存金币,次日可领取");
        // The collect button starts inactive and the gray one shows in the same spot; SaveMoney
        // swaps them as m_Save_But and m_Save_ButGrey.
        GameObject getBut = Obj(savePanel, "getBut", 0, -300, 300, 100, typeof(Image), typeof(Button));
        Label(getBut, "Text", 0, 0, "领取");
        getBut.SetActive(false);
        GameObject getButGray = Obj(savePanel, "getButGray", 0, -300, 300, 100, typeof(Image));
        Label(getButGray, "Text", 0, 0, "明日领取");
        // The red bag starts inactive; SaveMoney also gets the top bar's Red as RedBag_end.
        GameObject saveRedBag = Obj(savePanel, "RedBag", 0, 0, 100, 100, typeof(RawImage));
        saveRedBag.SetActive(false);

        // The only popup built with a null title; its visible title comes from the Title label on
        // the inner LimitedTimeReward image.
        GameObject limitedPar = Popup(panel, "LimitedTimeRewardPar", null, true, 800, 1000);
        GameObject limited = Obj(limitedPar, "LimitedTimeReward", 0, 0, 800, 1000, typeof(Image));
        Label(limited, "Title", 0, 420, "限时红包");
        GameObject lrImage = Obj(limited, "lrImageSale", 0, 100, 600, 400, typeof(RawImage));
        Label(lrImage, "lrTitleText", 0, 120, "");
        Label(lrImage, "Text", 0, 0, "");
        // The reserve button carries a hidden Image child and is ControlPanel.m_timeReward.
        Button timeReward = Btn(limited, "getMoneyBut", 0, -300, "立即预约", null, 300, 100);
        Obj(timeReward.gameObject, "Image", -120, 0, 60, 60, typeof(Image)).SetActive(false);
        // Close hides both the popup and BgPanel1, undoing exactly what the top bar's
        // TimeRewardBtn shows.
        Btn(limited, "Close", 340, 440, "关闭", () => { limitedPar.SetActive(false); bgPanel1.SetActive(false); }, 100, 100);

        GameObject collect = Popup(panel, "Collect", "收集有礼");
        // The collect list is filled by CollectMoney as m_Content, and the whole Collect popup is
        // its m_collectWindow.
        GameObject collectContent = Obj(collect, "Content", 0, 150, 800, 900, typeof(VerticalLayoutGroup));
        GameObject drawBg = Obj(collect, "drawBg", 0, -450, 800, 200, typeof(Image));
        Label(drawBg, "drawText", -200, 0, "0元");
        Btn(drawBg, "withDrawBut", 250, 0, "提现");
        GameObject lookGd = Obj(collect, "LookGd", 0, -620, 800, 120);
        Label(Obj(lookGd, "leftText", -200, 0, 300, 60), "Text", 0, 0, "0");
        Btn(lookGd, "LookMoveBut", 250, 0, "看视频加速");

        // Withdraw state popups, all under the panel and passed to ControlPanel by field.
        GameObject drawing = Popup(panel, "Drawing", "提现中", true, 600, 400);
        Label(drawing, "Text", 0, 0, "提现中,请稍候...");
        GameObject drawFail = Popup(panel, "DrawFail", "提现失败", false, 600, 400);
        Label(drawFail, "Text", 0, 0, "提现失败,请稍后再试");
        GameObject drawFailCollect = Popup(panel, "DrawFailCollect", "提现失败", false, 600, 400);
        Label(drawFailCollect, "Text", 0, 0, "收集金额满20元可提现");
        GameObject drawSuccess = Popup(panel, "DrawSuccess", "提现成功", false, 600, 400);
        Label(drawSuccess, "Text", 0, 0, "提现成功,请到微信查看");

        // Settings: music and sound (first child = the muted mark), policy pages.
        GameObject setting = Popup(panel, "Setting", "设置", false, 800, 1000);
        // Off is created before Text, so it is the first child of Music and Sound; moving the
        // Label above it would change which child comes first.
        GameObject music = Obj(setting, "Music", 0, 200, 300, 100, typeof(Image));
        Obj(music, "Off", 0, 0, 300, 100, typeof(Image)).SetActive(false);
        Label(music, "Text", 0, 0, "音乐");
        GameObject sound = Obj(setting, "Sound", 0, 50, 300, 100, typeof(Image));
        Obj(sound, "Off", 0, 0, 300, 100, typeof(Image)).SetActive(false);
        Label(sound, "Text", 0, 0, "音效");
        // Agreement and Privacy call ControlAudio.SwitchY with 1 and 2; Website calls the guide's
        // openUrl.
        Button policy1 = Btn(setting, "Agreement", -200, -150, "用户协议");
        Button policy2 = Btn(setting, "Privacy", 200, -150, "隐私政策");
        Button site = Btn(setting, "Website", 0, -300, "官方网站");

        // Test panel (PersonYinDao's buttons).
        GameObject test = Popup(panel, "Test", "测试", false, 800, 1000);
        // Six test buttons shared by PersonYinDao, PersonYinDao1, ControlAudio.m_TestBut and, for
        // the first four, the SDK script.
        Button tNow = Btn(test, "Time", -200, 300, "回到今天");
        Button tNext = Btn(test, "TimeNext", 200, 300, "到明天");
        Button tGg = Btn(test, "GG", -200, 150, "开广告");
        Button tNoGg = Btn(test, "NoGG", 200, 150, "关广告");
        Button tLevel = Btn(test, "AddLevel", -200, 0, "升一级");
        Button tRecord = Btn(test, "RecordTime", 200, 0, "记录时间");
        // An empty Text that the SDK script gets as showText.
        Text sdkText = Label(test, "SdkText", 0, -200, "");

        // The neighbour's out-of-tries popup (ChangeScene).
        GameObject stealContent = Popup(canvas, "StealContent", "偷取次数不足", true, 800, 800);
        Label(Obj(stealContent, "Num", 0, 100, 200, 80, typeof(Image)), "Text", 0, 0, "");
        GameObject playVideo = Pic(stealContent, "PlayVideo", 0, -150, 300, 100, "看视频领次数");
        // Close has two listeners, ChangeScene.CloseStealNum and then a direct hide of the popup.
        Button stealClose = Btn(stealContent, "Close", 340, 340, "关闭", null, 100, 100);

        // ---- the guide overlay (spotlight + click-through), drawn over all of the above ----
        GameObject yinDaoPage = Obj(canvas, "YinDaoPage", 0, 0, W, H, typeof(Image), typeof(PersonYinDao), typeof(CircleShaderController), typeof(EventPenetrate));
        // One hint object per string, each inactive at start, with its text in a child Label.
        string[] hints = { "点击种子商店", "选择一颗种子种下", "点击水壶浇水", "果树成熟了,点击收获", "点击仓库", "点击出售果实", "确认出售", "点击领取新人红包", "新手引导完成" };
        GameObject[] hint = new GameObject[hints.Length];
        for (int i = 0; i < hints.Length; i++)
        {
            hint[i] = Obj(yinDaoPage, "Hint" + i, 0, 0, 400, 100, typeof(Image));
            Label(hint[i], "Text", 0, 0, hints[i]);
            hint[i].SetActive(false);
        }
        GameObject hand = Obj(yinDaoPage, "Hand", 0, 0, 100, 100, typeof(Image));
        // Indices match the guide steps: shop, seed, kettle, tree, warehouse, first row's sellBut,
        // first single SellBut, new-person button. sellBut must already exist under guoShi[0], so
        // this line stays after the warehouse rows.
        GameObject[] targets = { seedStoreBut, null, kettle, tree, warehouseBtn, guoShi[0].transform.Find("sellBut").gameObject, singleSellBut[0], newPersonBtn };
        // The guide's hint and target arrays and the test buttons are wired into PersonYinDao
        // here.
        PersonYinDao yd = yinDaoPage.GetComponent<PersonYinDao>();
        yd.m_time = tNow; yd.m_time_next = tNext; yd.m_gG = tGg; yd.m_NogG = tNoGg; yd.m_AddLevel = tLevel; yd.m_Recordtime = tRecord;
        yd.m_YinDao = hint;
        yd.m_YinDao1 = targets;   // [1], the first seed's buy button, is set by SeedStore.InitSeed
        CircleShaderController circle = yinDaoPage.GetComponent<CircleShaderController>();
        // Target is its own array with one slot per target, and targets without a RawImage leave
        // null; filling targets[1] later does not change Target[1].
        circle.Target = new RawImage[targets.Length];
        for (int i = 0; i < targets.Length; i++)
        {
            circle.Target[i] = targets[i] == null ? null : targets[i].GetComponent<RawImage>();
        }
        // The guide starts on the seed shop button.
        yinDaoPage.GetComponent<EventPenetrate>().target = seedStoreBut.GetComponent<RawImage>();

        // The anchor-based guide layout (PersonYinDao1), parked off screen as a finished guide is.
        GameObject yinDaoPage1 = Obj(canvas, "YinDaoPage1", 0, 3000, W, H, typeof(Image), typeof(PersonYinDao1), typeof(EventPenetrate1));
        // The second guide page gets the same six test buttons as the first.
        PersonYinDao1 yd1 = yinDaoPage1.GetComponent<PersonYinDao1>();
        yd1.m_time = tNow; yd1.m_time_next = tNext; yd1.m_gG = tGg; yd1.m_NogG = tNoGg; yd1.m_AddLevel = tLevel; yd1.m_Recordtime = tRecord;
        yd1.m_YinDao = new GameObject[4];
        yd1.m_YinDao_1 = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            yd1.m_YinDao[i] = Obj(yinDaoPage1, "Hint" + i, 0, 0, 400, 100, typeof(Image));
            // Four hints with four empty anchors at x = -300 + 200·i (-300, -100, 100, 300).
            yd1.m_YinDao_1[i] = Obj(yinDaoPage1, "Anchor" + i, -300 + 200 * i, 0, 10, 10);
        }

        // The agreement cover (getWindow), over everything while it shows.
        GameObject cover = Obj(canvas, "Bg", 0, 0, W, H, typeof(Image));
        Label(cover, "Title", 0, 500, "用户协议与隐私政策");
        Label(cover, "Text", 0, 300, "请阅读并同意《用户协议》和《隐私政策》");
        // Agree, NoAgree and the two link buttons call getWindow.isagree with 1 to 4, one value
        // per button.
        Button agree = Btn(cover, "Agree", 200, -500, "同意", null, 300, 120);
        Button noAgree = Btn(cover, "NoAgree", -200, -500, "不同意", null, 300, 120);
        Button xieyi = Btn(cover, "Xieyi", -200, 100, "《用户协议》", null, 300, 80);
        Button yisi = Btn(cover, "Yisi", 200, 100, "《隐私政策》", null, 300, 80);
        // The cover's slider starts hidden and is getWindow.m_SliderValue.
        Slider coverSlider = MakeSlider(cover, "Slider", 0, -800, 800);
        coverSlider.gameObject.SetActive(false);
        // Both policy pages are children of the cover, so hiding the cover hides them too.
        GameObject xieyiPage = Popup(cover, "XieyiPage", "用户协议");
        Label(xieyiPage, "Text", 0, 0, "用户协议正文");
        GameObject yisiPage = Popup(cover, "YisiPage", "隐私政策");
        Label(yisiPage, "Text", 0, 0, "隐私政策正文");

        // finger is added last, on the canvas, with the guide's Hand as ga; the seed and warehouse
        // Close buttons reach it later only through finger.Instance.
        canvas.AddComponent<finger>().ga = hand;

        // ---- the script holders found by name ----
        GameObject mainControl = Root("Main Control", typeof(jsonChange), typeof(CreateJson), typeof(JsonSort));
        Root("GetData", typeof(ReceiveNetData));
        SeedStore seedStore = Root("SeedStore", typeof(SeedStore)).GetComponent<SeedStore>();
        WareHouse wareHouse = Root("WareHouse", typeof(WareHouse)).GetComponent<WareHouse>();
        growthTree growthtree = Root("treeGrowth", typeof(growthTree)).GetComponent<growthTree>();
        fruitMove fruits = Root("fruitMove", typeof(fruitMove)).GetComponent<fruitMove>();
        ChangeScene changeScene = Root("ChangeScene", typeof(ChangeScene)).GetComponent<ChangeScene>();
        SaveMoney saveMoney = Root("SaveMoney", typeof(SaveMoney)).GetComponent<SaveMoney>();
        InviteFriend inviteFriend = Root("InviteFriend", typeof(InviteFriend)).GetComponent<InviteFriend>();
        WithDraw withDraw = Root("WithDraw", typeof(WithDraw)).GetComponent<WithDraw>();
        PersonWelfare welfare = Root("Welfare", typeof(PersonWelfare)).GetComponent<PersonWelfare>();
        WithDrawHis withDrawHis = Root("WithDrawHis", typeof(WithDrawHis)).GetComponent<WithDrawHis>();
        Root("Dynamic", typeof(EnemyDynamic));
        RecordJson record = Root("Record", typeof(RecordJson)).GetComponent<RecordJson>();
        // The root must keep this exact name: Game.Command's sdk verb finds the receiver with
        // GameObject.Find("NorroBexCallback").
        NorroBexCallback sdk = Root("NorroBexCallback", typeof(NorroBexCallback)).GetComponent<NorroBexCallback>();
        CollectMoney collectMoney = Root("CollectMoney", typeof(CollectMoney)).GetComponent<CollectMoney>();
        getWindow window = Root("getWindow", typeof(getWindow)).GetComponent<getWindow>();
        GameObject audio = Root("Audio", typeof(ControlAudio));
        // Background and effect sources are children of Audio, with the clip for the background
        // set after the clips exist.
        AudioSource bgSource = Obj(audio, "BgAudio", 0, 0, 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();
        AudioSource gameSource = Obj(audio, "GameAudio", 0, 0, 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();

        // ---- inspector fields ----
        cp.m_seedStore_Par = seedPar;
        cp.m_wareHouse_Par = housePar;
        cp.m_getLevel_Par = getLevel;
        cp.m_BgPanel = bgPanel;
        cp.m_BgPanel_1 = bgPanel1;
        cp.m_NewPersonMoney_Par = newPerson;
        cp.m_drawingMoney_Par = drawing;
        cp.m_drawFailMoney_Par = drawFail;
        cp.m_drawFailMoneyCollect_Par = drawFailCollect;
        cp.m_drawSuccessMoney_Par = drawSuccess;
        cp.m_saveMoney = savePanel;
        cp.m_withDraw = withDrawPanel;
        cp.m_LimitedTimeReward = limited;
        cp.m_LimitedTimeReward_Par = limitedPar;
        cp.m_Bth_LimitedTimeReward = timeRewardBtn.gameObject;
        cp.m_timeReward = timeReward;
        cp.m_TotalRed = totalRed;
        cp.m_TotalGlod = totalGold;
        cp.m_UserName = userName;
        cp.m_UserHead = userHead;
        cp.m_WaterBut = kettle;
        cp.m_SeedStoreBut = seedStoreBut;
        cp.m_WareHouseBut = warehouseBtn;
        cp.m_SeedStoreClose = seedClose.gameObject;
        cp.m_WareHouseClose = houseClose.gameObject;
        cp.m_NewPersonMoneyClose = newPersonClose;
        cp.m_FreeGold_Par = freeGold;
        cp.m_FreeGoldBut = freeGoldBut;
        cp.m_FreeWater_Par = freeWater;
        cp.m_FreeWaterBut = freeWaterBut;
        cp.m_ProtectBut = protectBtn;
        cp.m_DoubleStealBut = doubleStealBtn;
        cp.m_Lock_Par = lockPar;
        cp.m_LockText = lockText;
        cp.m_getLevelBut = getLevelBut;
        cp.m_getLevelText = getLevelText;
        cp.m_TotalWater = totalWater;
        cp.m_Level = level;
        cp.m_LevelSlider = levelSlider;
        cp.m_GoldFly = goldFly;
        cp.m_RedFly = redFly;
        cp.m_GoldTarget = gold;
        cp.m_RedTarget = red;
        cp.m_CollectTarget = collectBtn.gameObject;
        cp.m_WaterPlace = waterPlace;

        // The shop's heading Text is found as a direct child named Title of the seed popup.
        seedStore.m_Text = seedPar.transform.Find("Title").GetComponent<Text>();
        seedStore.m_Text1 = seedText;
        seedStore.m_Text2 = growthText;
        seedStore.m_showTip = seedText;
        // SeedStore gets the tree's RawImage that starts disabled.
        seedStore.Tree = tree.GetComponent<RawImage>();
        seedStore.m_Content = seedContent;

        wareHouse.m_GuoShi = guoShi;
        wareHouse.m_GuoShi_seedsRedBag = guoShiRedBag;
        wareHouse.m_Part_TotalRedBag = partRed;
        wareHouse.m_Part_TotalGlod = partGold;
        // WareHouse writes the red total to m_Part_TotalGold_All and the gold one to
        // m_Part_TotalRedBag_All, so the fields are wired crosswise to their labels.
        wareHouse.m_Part_TotalRedBag_All = partGoldAll;
        wareHouse.m_Part_TotalGold_All = partRedAll;
        wareHouse.m_Part_TotalRedBag_Window = partRedWin;
        wareHouse.m_Part_TotalGold_Window = partGoldWin;
        wareHouse.m_withDraw_TotalRedBag = withDrawRed;
        wareHouse.m_withDraw_TotalGlod = withDrawGold;
        wareHouse.m_CanKuSellAllBut = sellAllBut;
        wareHouse.m_SellSingle_Window = sellWindow;
        wareHouse.m_SellAll_Window = sellAll;
        wareHouse.m_single_SellBut = singleSellBut;
        wareHouse.m_All_SellBut = allSellBut;
        wareHouse.m_SingleApplePar = appleList;

        // growthTree takes the tree object, its slider and label, the five tree fruits, the
        // neighbour's fruits and the cloud animation.
        growthtree.TreeShit = tree;
        growthtree.m_growthSlider = growth;
        growthtree.m_persentSlider = growthText;
        growthtree.m_GuoZi = guoZi;
        growthtree.m_AutoGuoZi = secondFruit;
        growthtree.CloudAni = cloudAni;

        fruits.m_MainFruits = mainFruit;
        fruits.m_SecondFruits = secondFruit;
        fruits.cloud = clouds;

        changeScene.m_TotalPanel = total;
        changeScene.m_Home = backHome;
        changeScene.m_HomeSteal = homeSteal;
        changeScene.m_NextHome = nextHome;
        changeScene.m_Text = stealNum;
        changeScene.m_PerName = perName;
        changeScene.m_PerImage = perImage;
        changeScene.m_PerLevel = perLevel;
        changeScene.m_TreeImage = enemyTree.GetComponent<RawImage>();
        changeScene.m_stealNum = stealNum;
        changeScene.m_stealToVideo = stealToVideo.gameObject;
        changeScene.m_StealContent = stealContent;
        changeScene.m_PlayVideo = playVideo;
        changeScene.m_enemyTree = enemyDrops;
        // m_enemyTree and m_Tree are the neighbour's and home's drop holders; enemy1 is the whole
        // neighbour orchard.
        changeScene.m_Tree = myDrops;
        changeScene.enemy1 = enemy;

        saveMoney.m_Save_But = getBut;
        saveMoney.m_Save_ButGrey = getButGray;
        saveMoney.saveMoneyText = saveText;
        saveMoney.RedBag = saveRedBag;
        // RedBag_end is the top bar's Red, the same object as ControlPanel's red target.
        saveMoney.RedBag_end = red;

        // friendContent, withDrawContent, welfareContent and hisContent are each shared between
        // one script and the SDK script.
        inviteFriend.m_Content = friendContent;
        withDraw.m_Content = withDrawContent;
        withDraw.day = day;
        welfare.m_Content = welfareContent;
        withDrawHis.m_Content = hisContent;
        record.m_YinDaoPage = yinDaoPage;
        // userID is the top bar's UserName Text, also ControlPanel.m_UserName.
        record.userID = userName;

        // The SDK script gets the debug Text, four test buttons and five list containers.
        sdk.showText = sdkText;
        sdk.m_textBut = tNow;
        sdk.m_textBtn2 = tNext;
        sdk.m_textBtn3 = tGg;
        sdk.m_textBtn4 = tNoGg;
        sdk.m_contentDynamic = dynamicContent;
        sdk.m_contentFriend = friendContent;
        sdk.m_contentWithdraw = withDrawContent;
        sdk.m_contentWelfare = welfareContent;
        sdk.m_contentWithdrawHis = hisContent;

        collectMoney.m_Content = collectContent;
        collectMoney.m_collectWindow = collect;

        window.Bg = cover;
        window.m_agree = agree.gameObject;
        window.m_Noagree = noAgree.gameObject;
        window.but_xieyi = xieyi.gameObject;
        window.but_yisi = yisi.gameObject;
        window.m_xieyi = xieyiPage;
        window.m_yisi = yisiPage;
        window.m_SliderValue = coverSlider;

        ControlAudio controlAudio = audio.GetComponent<ControlAudio>();
        // Index 0 is the one the background source plays; the clips are made before any field
        // reads them.
        string[] clips = { "bgm", "ripe", "coin", "grow", "click" };
        controlAudio.audioClip = new AudioClip[clips.Length];
        for (int i = 0; i < clips.Length; i++)
        {
            // One second of silence each.
            controlAudio.audioClip[i] = AudioClip.Create(clips[i], 44100, 1, 44100, false);
        }
        // The background source's clip is set from index 0, which only works after the loop has
        // filled the array.
        bgSource.clip = controlAudio.audioClip[0];
        controlAudio.audioSourcesBg = bgSource;
        controlAudio.audioSourcesGame = gameSource;
        controlAudio.m_Bg = music;
        controlAudio.m_Game = sound;
        controlAudio.m_TestBut = new GameObject[] { tNow.gameObject, tNext.gameObject, tGg.gameObject, tNoGg.gameObject, tLevel.gameObject, tRecord.gameObject };

        // ---- onClicks set in the scene ----
        agree.onClick.AddListener(() => window.isagree(1));
        noAgree.onClick.AddListener(() => window.isagree(2));
        xieyi.onClick.AddListener(() => window.isagree(3));
        yisi.onClick.AddListener(() => window.isagree(4));
        yisi.onClick.AddListener(() => yisiPage.SetActive(true));
        // The top bar's withdraw button goes straight to the SDK script's BindWx.
        withDrawBtn.onClick.AddListener(sdk.BindWx);
        stealClose.onClick.AddListener(changeScene.CloseStealNum);
        stealClose.onClick.AddListener(() => stealContent.SetActive(false));
        stealToVideo.onClick.AddListener(changeScene.ShitWindow);
        policy1.onClick.AddListener(() => controlAudio.SwitchY(1));
        policy2.onClick.AddListener(() => controlAudio.SwitchY(2));
        site.onClick.AddListener(yd.openUrl);
        // Closing the seed shop or warehouse tells the finger which button was left, through the
        // static finger.Instance.
        seedClose.onClick.AddListener(() => finger.Instance.SetWindow(seedStoreBut));
        houseClose.onClick.AddListener(() => finger.Instance.SetWindow(warehouseBtn));
        collectBtn.onClick.AddListener(() => collect.SetActive(true));
        saveMoneyBtn.onClick.AddListener(() => savePanel.SetActive(true));
        // Shows the dim layer first, then the popup; the popup's Close hides both.
        timeRewardBtn.onClick.AddListener(() => { bgPanel1.SetActive(true); limitedPar.SetActive(true); });
        inviteBtn.onClick.AddListener(() => invitePanel.SetActive(true));
        // The withdraw panel's invite button opens the same InvitePanel as the top bar's.
        bindBtn.onClick.AddListener(() => invitePanel.SetActive(true));
        dynamicBtn.onClick.AddListener(() => dynamicPanel.SetActive(true));
        newPersonBtn.GetComponent<Button>().onClick.AddListener(() => newPerson.SetActive(true));
        hisBtn.onClick.AddListener(() => hisPanel.SetActive(true));
        // The withdraw panel's welfare button opens the same popup as NewPersonBtn.
        welfareBtn.onClick.AddListener(() => newPerson.SetActive(true));
        settingBtn.onClick.AddListener(() => setting.SetActive(true));
        testBtn.onClick.AddListener(() => test.SetActive(true));
        freeGoldBtn.onClick.AddListener(() => freeGold.SetActive(true));
        freeWaterBtn.onClick.AddListener(() => freeWater.SetActive(true));
    }
}
