/*
 * Tests the neighbour-visit flow by tapping through the UI and advancing engine time. Each test
 * starts the main scene past the tutorial, with tree ratios set so that every neighbour has fruit.
 * VisitUntilADropShows moves between neighbours until a water drop is visible and returns that
 * drop's path. StealFruit taps the neighbour's tree and returns how much fruit it added. The tests
 * combine these two helpers to check the steal-try counter, the water credit, the double-steal
 * counter, the video offer for more tries, and the daily reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NeighbourTests : Harness
{
    const string Enemy = "Canvas/TotalPanel/Enemy/";

    public NeighbourTests()
    {
        StartMain();
        SkipTutorial();
        // Every visit finds a tree with fruit.
        jsonChange.list.General.TreeRatio_1 = "0";
        jsonChange.list.General.TreeRatio_2 = "-21";
    }

    /// <summary>
    /// Sums the fruit of every kind in the storehouse, so a steal shows up as a rise here whatever
    /// kind the neighbour grows.
    /// </summary>
    static int Fruit => DataManager._GuoShiNum.Sum();

    /// <summary>
    /// Opens the first neighbour and checks drop slots 0 to 4 on up to 30 neighbours, tapping
    /// NextHome with a one-second wait between visits. Returns the path of the first visible slot,
    /// or fails the test if none appears.
    /// </summary>
    static string VisitUntilADropShows()
    {
        Tap("Canvas/TotalPanel/Orchard/HomeSteal");
        Engine.Run(1);
        for (int visits = 0; visits < 30; visits++)
        {
            for (int i = 0; i < 5; i++)
            {
                if (Shown(Enemy + "EnemyDrops/Drop" + i))
                {
                    return Enemy + "EnemyDrops/Drop" + i;
                }
            }
            Tap(Enemy + "NextHome");
            Engine.Run(1);
        }
        throw new Xunit.Sdk.XunitException("no neighbour had water");
    }

    static int StealFruit()
    {
        int before = Fruit;
        Tap(Enemy + "EnemyTree");
        // The gain is measured around one tap. The toast must name the seed for the current fruit
        // id and this exact amount, so a gain of 7 must appear as x7.
        int got = Fruit - before;
        string seed = jsonChange.list.Seed_Shop[ChangeScene.Instance.GteFruitID].SeedName;
        Assert.True(Called("showToast(获得" + seed + "x" + got + ")"));
        return got;
    }

    [Fact]
    public void Visit_ShowsTheRobotLetsThePlayerStealFruitAndWaterAndGoHome()
    {
        string drop = VisitUntilADropShows();

        Assert.Equal(-771, Find("Canvas/TotalPanel").transform.localPosition.x);
        Robot robot = jsonChange.list.robot;
        Assert.Contains(robot, jsonChange.list.TenRobot);
        Assert.Equal(robot.nickname, Text(Enemy + "PerName"));
        Assert.Equal(robot.level, Text(Enemy + "PerLevel"));
        Assert.Equal("剩余偷取次数:5", Text(Enemy + "StealNum"));

        // Tries start at 5. This fruit steal leaves 4, and the water steal below leaves 3.
        Assert.InRange(StealFruit(), 1, 13);
        Assert.Equal(4, DataManager.recordStealTimes);
        Assert.True(Shown(Enemy + "SecondFruits/Fruit0"));
        int water = int.Parse(Text(drop + "/Text"));
        Assert.InRange(water, 5, 19);
        Tap(drop);
        // Water is checked only after this wait, as the starting 3000 plus the number printed on
        // the drop.
        Engine.Run(0.7f);
        Assert.Equal(3000 + water, DataManager.TotalWater);
        Assert.Equal(3, DataManager.recordStealTimes);
        Assert.False(Shown(drop));
        Assert.False(Shown(Enemy + "SecondFruits/Fruit0"));

        // Going home returns the panel from x -771, where it sits while visiting, to x 0.
        Tap(Enemy + "Home");
        Engine.Run(0.5f);
        Assert.Equal(0, Find("Canvas/TotalPanel").transform.localPosition.x);
    }

    [Fact]
    public void LastTry_IsSpentThenStealingOpensThePopupAndTakesNothing()
    {
        string drop = VisitUntilADropShows();
        // With one try left, the fruit steal below spends the last one.
        DataManager.recordStealTimes = 1;

        StealFruit();
        Engine.Frame();
        Assert.Equal("剩余偷取次数:0", Text(Enemy + "StealNum"));
        int fruit = Fruit;
        // With no tries left, tapping the tree or the drop opens the popup that offers 3 more
        // tries, and neither fruit nor water changes.
        Tap(Enemy + "EnemyTree");
        Assert.True(Shown("Canvas/StealContent"));
        Assert.Equal("x3", Text("Canvas/StealContent/Num/Text"));
        Tap("Canvas/StealContent/Close");
        Tap(drop);
        Engine.Run(0.7f);

        Assert.True(Shown("Canvas/StealContent"));
        Assert.Equal(fruit, Fruit);
        Assert.Equal(3000, DataManager.TotalWater);
        Assert.True(Shown(drop));
    }

    [Fact]
    public void StealTries_AreResetOnceOnTheFirstFrameOfANewDay()
    {
        DataManager.recordStealTimes = 1;
        Engine.Frame();
        Assert.Equal(1, DataManager.recordStealTimes);

        // Moving the stored reset day to yesterday makes the next frame restore 5 tries. Setting 2
        // afterwards survives another frame, so the reset runs only once per day.
        ChangeScene.Instance.stealResetDay = System.DateTime.Now.Date.AddDays(-1);
        Engine.Frame();
        Assert.Equal(5, DataManager.recordStealTimes);
        DataManager.recordStealTimes = 2;
        Engine.Frame();
        Assert.Equal(2, DataManager.recordStealTimes);
    }

    [Fact]
    public void StealTriesByVideo_OfferedOnlyWhenNoneAreLeft()
    {
        Tap("Canvas/TotalPanel/Orchard/HomeSteal");
        Engine.Run(1);
        // While tries remain, this button opens nothing.
        Tap(Enemy + "StealToVideo");
        Assert.False(Shown("Canvas/StealContent"));

        DataManager.recordStealTimes = 0;
        Tap(Enemy + "StealToVideo");
        Assert.True(Shown("Canvas/StealContent"));
        Tap("Canvas/StealContent/PlayVideo");
        Assert.True(Called("playfromRewardVideo(stealNum, C)"));
        Reward("stealNum");

        Assert.Equal(3, DataManager.recordStealTimes);
        Assert.True(Called("showToast(获得3次偷取次数)"));
        Assert.False(Shown("Canvas/StealContent"));
    }

    [Fact]
    public void DoubleSteals_DoubleOneFruitStealAndOneWaterStealThenEnd()
    {
        // Steal_two counts the doubled steals left. With 2, one fruit steal (an even amount) and
        // one water steal (twice the drop's label) each use one.
        DataManager.Steal_two = 2;
        string drop = VisitUntilADropShows();
        Assert.True(Shown(drop + "/two"));

        int got = StealFruit();
        Assert.Equal(0, got % 2);
        Assert.Equal(1, DataManager.Steal_two);
        int water = int.Parse(Text(drop + "/Text"));
        Tap(drop);
        Engine.Run(0.7f);

        Assert.Equal(3000 + 2 * water, DataManager.TotalWater);
        Assert.Equal(0, DataManager.Steal_two);
        Assert.False(Find(Enemy + "EnemyDrops/Drop0/two").activeSelf);
    }
}
