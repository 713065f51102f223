/*
 * Covers the start page, the agreement cover and loading the server config at startup. The
 * start-page tests tap buttons and step the engine by frames or seconds to check the slider, the
 * scene switch and the quit flag. The config tests compare the cached file with the stub server's
 * answer and count what the panels were built from. A spoiled or missing answer is staged by
 * pointing Application.dataPath at a new directory. Robot name files are produced by Encrypted for
 * GetnickName and GetDynamicnickName.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartAndLoadTests : Harness
{
    [Fact]
    public void Start_ShowsTheBarThenLoadsMainScene()
    {
        Tap("Canvas/LoadPage/Start");

        // The bar is already at 0.9 right after the tap, and the active scene becomes mainScene
        // only after one more frame.
        Assert.True(Shown("Canvas/LoadPage/Slider"));
        Assert.Equal(0.9f, Find("Canvas/LoadPage/Slider").GetComponent<Slider>().value);
        Engine.Frame();
        Assert.Equal("mainScene", Engine.ActiveScene);
    }

    [Fact]
    public void Quit_EndsTheGame()
    {
        Tap("Canvas/LoadPage/Quit");

        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Agree_FillsTheBarAndHidesTheCoverAfterAboutTwoSeconds()
    {
        Tap("Canvas/LoadPage/Start");
        // The frame after Start is stepped before tapping the cover's buttons.
        Engine.Frame();
        Tap("Canvas/Bg/Agree");

        // At 1.5 seconds the cover and its bar are still up. By 2.5 seconds the cover is gone and
        // the bar is full, so the hide must fall between those two times.
        Engine.Run(1.5f);
        Assert.True(Shown("Canvas/Bg"));
        Assert.True(Shown("Canvas/Bg/Slider"));
        Engine.Run(1);
        Assert.False(Shown("Canvas/Bg"));
        Assert.Equal(1f, Find("Canvas/Bg/Slider").GetComponent<Slider>().value);
    }

    [Fact]
    public void Disagree_QuitsTheGame()
    {
        Tap("Canvas/LoadPage/Start");
        Engine.Frame();
        Tap("Canvas/Bg/NoAgree");

        Assert.True(Engine.QuitRequested);
    }

    [Theory]
    [InlineData("Canvas/Bg/Xieyi", "Canvas/Bg/XieyiPage")]
    [InlineData("Canvas/Bg/Yisi", "Canvas/Bg/YisiPage")]
    public void AgreementLinks_ShowTheirPage(string link, string page)
    {
        Tap("Canvas/LoadPage/Start");
        Engine.Frame();
        Tap(link);

        Assert.True(Shown(page));
        Tap(page + "/Close");
        Assert.False(Shown(page));
    }

    [Fact]
    public void Start_LoadsTheServerConfigCachesItAndBuildsThePanels()
    {
        StartMain();

        // The stub server's config.txt, found relative to Application.dataPath, must be stored
        // unchanged at readJsonPathLocal.
        string answer = File.ReadAllText(Path.Combine(Application.dataPath, "..", "stubs", "server", "config.txt"));
        Assert.Equal(answer, File.ReadAllText(NetInterface.readJsonPathLocal));
        Assert.Equal(5, jsonChange.list.Seed_Shop.Count);
        Assert.Equal(10, jsonChange.list.TenRobot.Count);
        Assert.Equal(30, jsonChange.WaterGetTime);
        // These are the ranges read from that config: water from 5 to 20 and piggy-bank coins from
        // 10 to 50.
        Assert.Equal((5, 20), (jsonChange.WaterNum_min, jsonChange.WaterNum_max));
        Assert.Equal((10, 50), (jsonChange.saveMoney_min, jsonChange.saveMoney_max));
        Assert.Equal(5, Find("Canvas/Panel/SeedStorePar/Content").transform.childCount);
        Assert.Equal("100", Text("Canvas/Panel/SeedStorePar/Content/苹果/seedsMoney"));
        Assert.Equal("0", Text("Canvas/Panel/WareHousePar/GuoShi0/seedsRedBag"));
        Assert.Equal(5, DataManager._GuoShiNum.Count);
        Assert.Equal("5000", Text("Canvas/Top/Gold/Text"));
        Assert.Equal("果园玩家", Text("Canvas/Top/UserName"));
        Assert.Equal(5, DataManager.recordStealTimes);
        Assert.Equal(6, Find("Canvas/Panel/WithDrawPanel/Content").transform.childCount);
        Assert.Equal(6, Find("Canvas/Panel/NewPersonMoney/Content").transform.childCount);
        Assert.Equal(7, Find("Canvas/Panel/InvitePanel/Content").transform.childCount);
        Assert.Equal(5, Find("Canvas/Panel/Collect/Content").transform.childCount);
        Assert.False(Shown("Canvas/Bg"));
    }

    [Theory]
    [InlineData("not the server's answer")]
    [InlineData(null)]
    public void SpoiledOrMissingAnswer_StartsFromTheCache(string answer)
    {
        StartMain();
        // The first start fills the cache from the good answer. Its text is kept so the end of the
        // test can show the second start left it unchanged.
        string cache = File.ReadAllText(NetInterface.readJsonPathLocal);
        Game.Setup(SaveDir);
        string server = Path.Combine(SaveDir, "server");
        Directory.CreateDirectory(Path.Combine(server, "Assets"));
        Directory.CreateDirectory(Path.Combine(server, "stubs", "server"));
        // Linking Resources into the new asset directory keeps that folder reachable under the new
        // data path while only the server answer changes.
        Directory.CreateSymbolicLink(Path.Combine(server, "Assets", "Resources"), Path.Combine(Application.dataPath, "Resources"));
        // A null answer leaves config.txt absent, which is the missing case; otherwise the file
        // holds the spoiled text.
        if (answer != null)
        {
            File.WriteAllText(Path.Combine(server, "stubs", "server", "config.txt"), answer);
        }
        Application.dataPath = Path.Combine(server, "Assets");

        StartMain();

        // What is built from the cache matches the good config: 5 seeds including 苹果, and 10
        // robots.
        Assert.Equal(5, Find("Canvas/Panel/SeedStorePar/Content").transform.childCount);
        Assert.Equal("苹果", Text("Canvas/Panel/SeedStorePar/Content/苹果/name"));
        Assert.Equal(10, jsonChange.list.TenRobot.Count);
        Assert.Equal(cache, File.ReadAllText(NetInterface.readJsonPathLocal));
    }

    [Fact]
    public void RobotNameFiles_FillTheRobotAndTheRobotList()
    {
        StartMain();
        string one = Encrypted("{\"data\":{\"id\":7,\"level\":\"3\",\"nickname\":\"阿七\",\"heat_img\":\"h7\"}}");
        string many = Encrypted("{\"data\":{\"list\":[{\"id\":8,\"level\":\"4\",\"nickname\":\"阿八\",\"heat_img\":\"h8\"}]}}");

        jsonChange.Instance.GetnickName(one);
        jsonChange.Instance.GetDynamicnickName(many);
        Engine.Run(0.1f);

        Assert.Equal("阿七", jsonChange.list.robot.nickname);
        Assert.Equal(7, jsonChange.list.robot.id);
        // The list grows from the 10 configured robots to 11, with the new one at index 10.
        Assert.Equal(11, jsonChange.list.TenRobot.Count);
        Assert.Equal("阿八", jsonChange.list.TenRobot[10].nickname);
    }

    /// <summary>
    /// Writes json to a uniquely named file under SaveDir as Base64 of its AES-ECB ciphertext with
    /// PKCS7 padding, keyed by the UTF-8 bytes of NetInterface.aesKey, and returns the path.
    /// Aes.Key throws unless that key is 16, 24 or 32 bytes long.
    /// </summary>
    string Encrypted(string json)
    {
        using var aes = System.Security.Cryptography.Aes.Create();
        aes.Key = System.Text.Encoding.UTF8.GetBytes(NetInterface.aesKey);
        byte[] plain = System.Text.Encoding.UTF8.GetBytes(json);
        string path = Path.Combine(SaveDir, System.Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(path, System.Convert.ToBase64String(aes.EncryptEcb(plain, System.Security.Cryptography.PaddingMode.PKCS7)));
        return path;
    }
}
