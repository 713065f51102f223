/*
 * Tests the orchard loop: buying a seed, watering the tree through its growth stages, harvesting
 * into the storehouse, and selling for gold, red packets and experience. Each test starts the main
 * scene past the tutorial with 5000 gold and 3000 water. Buy opens the seed shop and taps a row's
 * seed button. Water taps the kettle a given number of times. TreePicture reads the stage texture
 * that SeedStore keys by the stage number as a string, so tests can compare it with the orchard
 * tree image.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OrchardTests : Harness
{
    const string Shop = "Canvas/Panel/SeedStorePar/Content/";
    const string House = "Canvas/Panel/WareHousePar/";
    const string Orchard = "Canvas/TotalPanel/Orchard/";

    public OrchardTests()
    {
        StartMain();
        SkipTutorial();
    }

    static void Buy(string seed)
    {
        Tap("Canvas/Bottom/SeedStoreBut");
        Tap(Shop + seed + "/seed");
    }

    static void Water(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Tap("Canvas/Bottom/Kettle");
        }
    }

    /// <summary>
    /// Stage numbers become dictionary keys as text, so stage 2 looks up "2".
    /// </summary>
    static Texture TreePicture(int stage)
    {
        return Find("SeedStore").GetComponent<SeedStore>()._DicTree[stage.ToString()];
    }

    [Fact]
    public void SeedShop_ShowsEachRowAsItCanBeHadAndSellsAnAppleForGold()
    {
        // The shop rows show four states: a direct-buy button, a video-buy button, a video-unlock
        // button, and a level lock that shows Lv.2 for the grape.
        Tap("Canvas/Bottom/SeedStoreBut");

        Assert.True(Shown(Shop + "苹果/seed"));
        Assert.True(Shown(Shop + "梨子/seed"));
        Assert.True(Shown(Shop + "桃子/seedVideoBuy"));
        Assert.True(Shown(Shop + "橙子/seedVideo"));
        Assert.False(Shown(Shop + "橙子/seed"));
        Assert.Equal("Lv.2解锁", Text(Shop + "葡萄/seedLevel/Text"));
        Assert.False(Shown(Shop + "葡萄/seed"));

        Tap(Shop + "苹果/seed");

        // The apple costs 100 gold, so 5000 falls to 4900. The tree image then shows the stage-0
        // picture.
        Assert.Equal(4900, DataManager.TotalGlod);
        Assert.True(Called("showToast(种植成功)"));
        Assert.False(Shown("Canvas/Panel/SeedStorePar"));
        Assert.True(Find(Orchard + "Tree").GetComponent<RawImage>().enabled);
        Assert.Equal(TreePicture(0), Find(Orchard + "Tree").GetComponent<RawImage>().texture);
        Assert.True(DataManager._isHavaTree);
    }

    /// <summary>
    /// The apple is paid in gold and the pear in red packets. Having exactly the price, 100 gold or
    /// 1 red packet, is enough to buy, and it leaves both balances at 0.
    /// </summary>
    [Theory]
    [InlineData("苹果", 100, 0)]
    [InlineData("梨子", 0, 1)]
    public void BuyingAtExactlyThePrice_PlantsAndLeavesNothing(string seed, double gold, double red)
    {
        DataManager.TotalGlod = gold;
        DataManager.TotalRedBag = red;

        Buy(seed);

        Assert.True(DataManager._isHavaTree);
        Assert.Equal(0, DataManager.TotalGlod);
        Assert.Equal(0, DataManager.TotalRedBag);
        Assert.True(Called("showToast(种植成功)"));
    }

    [Fact]
    public void ShortOfTheGoldPrice_OffersFreeGoldAndPlantsNothing()
    {
        // At one gold under the price, the free-gold popup opens instead, and the balance, the
        // tree flag and the buy button are all unchanged.
        DataManager.TotalGlod = 99;

        Buy("苹果");

        Assert.True(Shown("Canvas/Panel/FreeGold"));
        Assert.Equal(99, DataManager.TotalGlod);
        Assert.False(DataManager._isHavaTree);
        Assert.True(Shown(Shop + "苹果/seed"));
    }

    [Fact]
    public void ShortOfTheRedPacketPrice_SaysSoAndPlantsNothing()
    {
        DataManager.TotalRedBag = 0.5;

        Buy("梨子");

        Assert.True(Called("showToast(红包余额不足！)"));
        Assert.Equal(0.5, DataManager.TotalRedBag);
        Assert.False(DataManager._isHavaTree);
    }

    [Fact]
    public void WithATreePlanted_NoSecondSeedIsSold()
    {
        // After the apple is planted, its row reads as the current planting and loses its buy
        // button. Trying the pear then only shows a toast, leaving the red packets at 10 and
        // treeId at 0.
        Buy("苹果");
        DataManager.TotalRedBag = 10;

        Buy("梨子");

        Assert.Equal("当前种植", Text(Shop + "苹果/seedNone/Text"));
        Assert.False(Shown(Shop + "苹果/seed"));
        Assert.True(Called("showToast(当前已种植果树,快去浇水吧)"));
        Assert.Equal(10, DataManager.TotalRedBag);
        Assert.Equal(0, DataManager.treeId);
    }

    [Fact]
    public void ShopBuiltAgain_StillSellsOneSeedATap()
    {
        // Rebuilding the shop must not make one tap buy twice. Gold at 4900 shows a single charge,
        // and no already-planted toast shows a second purchase was not attempted.
        Find("SeedStore").GetComponent<SeedStore>().InitSeed();

        Buy("苹果");

        Assert.Equal(4900, DataManager.TotalGlod);
        Assert.False(Called("showToast(当前已种植果树,快去浇水吧)"));
    }

    [Fact]
    public void BuyByVideo_PlantsThePeachWhenTheVideoCloses()
    {
        Tap("Canvas/Bottom/SeedStoreBut");
        Tap(Shop + "桃子/seedVideoBuy");

        Assert.True(Called("playfromRewardVideo(seedBuy_2, B)"));
        Assert.False(DataManager._isHavaTree);
        // Reward stands in for the SDK telling the game that the seedBuy_2 video ended. Only then
        // is the peach planted, isPlant[2] set to -1, and the picture under key 10 shown.
        Reward("seedBuy_2");

        Assert.True(DataManager._isHavaTree);
        Assert.Equal(-1, DataManager.isPlant[2]);
        Assert.Equal(TreePicture(10), Find(Orchard + "Tree").GetComponent<RawImage>().texture);
        Assert.False(Shown("Canvas/Panel/SeedStorePar"));
        Assert.True(Called("showToast(种植成功)"));
    }

    [Fact]
    public void TreeBoughtByVideo_IsStillThePeachAfterARestart()
    {
        Tap("Canvas/Bottom/SeedStoreBut");
        Tap(Shop + "桃子/seedVideoBuy");
        Reward("seedBuy_2");

        // After the restart, the picture and treeId 2 must come back from saved data.
        Restart();

        Assert.Equal(TreePicture(10), Find(Orchard + "Tree").GetComponent<RawImage>().texture);
        Assert.Equal(2, DataManager.treeId);
    }

    [Fact]
    public void UnlockByVideo_OpensTheOrangeRow()
    {
        Tap("Canvas/Bottom/SeedStoreBut");
        Tap(Shop + "橙子/seedVideo");

        Assert.True(Called("playfromRewardVideo(seed_3, B)"));
        Reward("seed_3");

        Assert.True(Shown(Shop + "橙子/seed"));
        Assert.False(Shown(Shop + "橙子/seedVideo"));
        Assert.Equal("橙子已解锁", Text("Canvas/Panel/Lock/Text"));
        // isvideoLock[3] at -1 marks the orange as unlocked. The checks after the restart show
        // that this persists and that the lock image stays hidden.
        Assert.Equal(-1, DataManager.isvideoLock[3]);

        Restart();
        Tap("Canvas/Bottom/SeedStoreBut");
        Assert.True(Shown(Shop + "橙子/seed"));
        Assert.False(Shown(Shop + "橙子/seedVideo"));
        Assert.False(Find(Shop + "橙子/appImage/lockImage").GetComponent<RawImage>().enabled);
    }

    [Fact]
    public void SaleExpReachingLevelTwo_PaysLevelRewardsAndOpensTheGrapeRow()
    {
        // Each sold apple gives 2 exp and 20 gold, so selling 5 brings Exp from 240 to 250. The
        // level stays at 1 until the level reward popup is claimed.
        DataManager.Exp = 240;
        DataManager._GuoShiNum[0] = 5;
        Tap("Canvas/Bottom/warehouseBtn");
        Tap(House + "GuoShi0/sellBut");
        Tap("Canvas/Panel/SellSingle0/SellBut");

        Assert.Equal("Lv.1", Text("Canvas/Top/Level"));
        Assert.Equal("200金币", Text("Canvas/Panel/GetLevel/Text"));
        Tap("Canvas/Panel/GetLevel/VideoBut");
        Assert.True(Called("playfromRewardVideo(BagGold_1, C)"));
        Reward("BagGold_1");

        // 5000 gold plus 100 from the sale plus the 200 level reward gives 5300. The popup then
        // shows the next reward, and the grape row unlocks.
        Assert.Equal(5300, DataManager.TotalGlod);
        Assert.Equal(2, DataManager.level);
        Assert.Equal("1红包", Text("Canvas/Panel/GetLevel/Text"));
        Assert.Equal("葡萄已解锁", Text("Canvas/Panel/Lock/Text"));
        Assert.True(Find(Shop + "葡萄/seed").activeSelf);
        Assert.False(Find(Shop + "葡萄/seedLevel").activeSelf);
    }

    [Fact]
    public void Watering_SpendsWaterAndGrowsTheTreeThroughItsStages()
    {
        Buy("苹果");

        // Each watering costs 10 water and adds 25% growth. Here 3000 becomes 2990 and the tree
        // moves to stage 1.
        Water(1);
        Assert.Equal(2990, DataManager.TotalWater);
        Assert.True(Shown(Orchard + "GrowthSlider"));
        Assert.Equal("25.00%", Text(Orchard + "GrowthSlider/Text"));
        Assert.Equal(TreePicture(1), Find(Orchard + "Tree").GetComponent<RawImage>().texture);

        Water(1);
        Assert.Equal("50.00%", Text(Orchard + "GrowthSlider/Text"));
        Assert.Equal(TreePicture(2), Find(Orchard + "Tree").GetComponent<RawImage>().texture);
        // The stage-2 change plays the grow sound and shows the cloud animation, which is gone
        // after 1.1 seconds.
        Assert.True(Shown(Orchard + "CloudAni"));
        AudioSource effects = Find("Audio/GameAudio").GetComponent<AudioSource>();
        Assert.True(effects.isPlaying);
        Assert.Equal("grow", effects.clip.name);
        Engine.Run(1.1f);
        Assert.False(Shown(Orchard + "CloudAni"));
    }

    [Fact]
    public void Watering_WithoutATreeOrEnoughWater_IsRefused()
    {
        // Without a tree, watering only shows a toast. With a tree and 9 water, the free-water
        // popup opens and growth stays at 0. Exactly 10 water is accepted and leaves 0.
        Water(1);
        Assert.True(Called("showToast(请先种植一棵果树吧)"));
        Assert.Equal(3000, DataManager.TotalWater);

        Buy("苹果");
        DataManager.TotalWater = 9;
        Water(1);
        Assert.True(Shown("Canvas/Panel/FreeWater"));
        Assert.Equal(9, DataManager.TotalWater);
        Assert.Equal(0, Find(Orchard + "GrowthSlider").GetComponent<Slider>().value);
        DataManager.TotalWater = 10;
        Water(1);
        Assert.Equal(0, DataManager.TotalWater);
        Assert.Equal(0.25f, Find(Orchard + "GrowthSlider").GetComponent<Slider>().value);
    }

    /// <summary>
    /// The stage bands are: 1 gives stage 0, up to 30 gives stage 1, 31 to 60 gives stage 2, 61 to
    /// 99 gives stage 3, and 100 gives stage 4. Values between the bands, such as 30.5 and 99.5,
    /// give -1, which the assertions pair with picture 0. Only stage 4 sets getTree.
    /// </summary>
    [Theory]
    [InlineData(1f, 0)]
    [InlineData(1.5f, 1)]
    [InlineData(30f, 1)]
    [InlineData(30.5f, -1)]
    [InlineData(31f, 2)]
    [InlineData(60f, 2)]
    [InlineData(61f, 3)]
    [InlineData(99f, 3)]
    [InlineData(99.5f, -1)]
    [InlineData(100f, 4)]
    public void TreeStage_FollowsTheGrowthPercent(float percent, int stage)
    {
        Buy("苹果");

        growthTree.Instance.ChangeTreePic(percent);

        Assert.Equal(stage, DataManager.treeIdPic);
        Assert.Equal(TreePicture(stage < 0 ? 0 : stage), Find(Orchard + "Tree").GetComponent<RawImage>().texture);
        Assert.Equal(stage == 4, DataManager.getTree);
    }

    [Fact]
    public void Harvest_SendsTheGrownTreesFruitToTheStorehouse()
    {
        Buy("苹果");
        // Four waterings reach 100%. The fifth shows the can-harvest toast without spending water,
        // so 3000 minus 4 times 10 gives 2960.
        Water(5);
        Assert.True(Called("showToast(可收货)"));
        Assert.Equal(2960, DataManager.TotalWater);

        // Harvesting moves 20 to 39 apples into the storehouse, hides the tree and slider, and
        // clears the tree flag. The fruit shown on the tree disappears after a second.
        Tap(Orchard + "Tree");

        Assert.InRange(DataManager._GuoShiNum[0], 20, 39);
        Assert.False(Find(Orchard + "Tree").GetComponent<RawImage>().enabled);
        Assert.False(Shown(Orchard + "GrowthSlider"));
        Assert.False(DataManager._isHavaTree);
        Assert.True(Shown(Orchard + "MainFruits/Fruit0"));
        Engine.Run(1);
        Assert.False(Shown(Orchard + "MainFruits/Fruit0"));
        Tap("Canvas/Bottom/warehouseBtn");
        Assert.Equal(DataManager._GuoShiNum[0].ToString(), Text(House + "GuoShi0/sellNum"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WaterDrop_FliesToTheKettleAndAddsItsWater(bool shownAgain)
    {
        // After 30 seconds a drop worth 5 to 20 water is in place 0. The second case hides and
        // shows it again before the tap. Either way, 1.5 seconds after the tap the water is
        // credited and the drop object no longer exists.
        Engine.Run(30);
        string drop = Orchard + "WaterPlaces/Place0/waterDrop(Clone)";
        int amount = int.Parse(Text(drop + "/Text"));
        Assert.InRange(amount, 5, 20);
        if (shownAgain)
        {
            Find(drop).SetActive(false);
            Find(drop).SetActive(true);
        }

        Tap(drop);
        Engine.Run(1.5f);

        Assert.Equal(3000 + amount, DataManager.TotalWater);
        Assert.Null(Engine.FindPath(drop));
    }

    [Fact]
    public void Storehouse_ShowsCountsAndValuesAndSellsOneKind()
    {
        // 10 apples are worth 5 red packets, 200 gold and 20 exp. 5 pears are worth 4 red packets,
        // 150 gold and 15 exp. That gives the totals of 9 red packets and 350 gold shown before
        // selling.
        DataManager._GuoShiNum[0] = 10;
        DataManager._GuoShiNum[1] = 5;
        Tap("Canvas/Bottom/warehouseBtn");

        Assert.Equal("10", Text(House + "GuoShi0/sellNum"));
        Assert.Equal("5", Text(House + "GuoShi0/seedsRedBag"));
        Assert.Equal("9", Text(House + "TotalRed"));
        Assert.Equal("350", Text(House + "TotalGold"));
        Tap(House + "GuoShi0/sellBut");
        Assert.Equal("10", Text("Canvas/Panel/SellSingle0/fruitImageSale/allsell/appNum"));
        Tap("Canvas/Panel/SellSingle0/SellBut");

        Assert.False(Shown("Canvas/Panel/SellSingle0"));
        Assert.Equal(5, DataManager.TotalRedBag);
        Assert.Equal(5200, DataManager.TotalGlod);
        Assert.Equal(20, DataManager.Exp);
        Assert.Equal(new[] { 0, 5, 0, 0, 0 }, DataManager._GuoShiNum);
        Assert.Equal("0", Text(House + "GuoShi0/sellNum"));
        Assert.Equal("4", Text(House + "TotalRed"));
        // With 20 exp, the level slider reads 0.2.
        Assert.Equal(0.2f, Find("Canvas/Top/LevelSlider").GetComponent<Slider>().value, 3);
    }

    [Fact]
    public void SellAll_PaysEveryKindAndEmptiesTheStorehouse()
    {
        DataManager._GuoShiNum[0] = 10;
        DataManager._GuoShiNum[1] = 5;
        Tap("Canvas/Bottom/warehouseBtn");
        Tap(House + "SellAllBut");

        // The sell-all list has one row per kind in stock, which is 2 here.
        Assert.Equal(2, Find("Canvas/Panel/SellAll/List").transform.childCount);
        Assert.Equal("9", Text("Canvas/Panel/SellAll/TotalRed"));
        Tap("Canvas/Panel/SellAll/SellBut");
        // The frame lets the removed list rows disappear before the list is counted. Unity
        // destroys objects only at the end of a frame.
        Engine.Frame();

        Assert.False(Shown("Canvas/Panel/SellAll"));
        Assert.Equal(9, DataManager.TotalRedBag);
        Assert.Equal(5350, DataManager.TotalGlod);
        Assert.Equal(35, DataManager.Exp);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, DataManager._GuoShiNum);
        Assert.Equal("0", Text(House + "TotalRed"));
        Assert.Equal(0, Find("Canvas/Panel/SellAll/List").transform.childCount);
    }

    [Theory]
    [InlineData("GuoShi0/sellBut")]
    [InlineData("SellAllBut")]
    public void EmptyStorehouse_SaysThereIsNoFruit(string button)
    {
        // Both sell buttons in an empty storehouse only show the no-fruit toast, and neither sell
        // popup opens.
        Tap("Canvas/Bottom/warehouseBtn");
        Tap(House + button);

        Assert.True(Called("showToast(没有果实哦,快去种植吧)"));
        Assert.False(Shown("Canvas/Panel/SellSingle0"));
        Assert.False(Shown("Canvas/Panel/SellAll"));
    }
}
