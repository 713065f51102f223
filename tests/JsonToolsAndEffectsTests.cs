/*
 * These tests, built on Harness, cover the settings panel's mute toggles and policy links, the
 * rule that drops a sound effect while another plays, the JSON helpers' key sorting and range
 * parsing, and time-driven UI effects: hand and button scaling, the tree animation, the falling
 * leaf, cloud drift, cloud sprite sizing and the tutorial spotlight. Most tests reach the main
 * scene through StartMain, tap objects by path, then advance game time with Engine.Run or
 * Engine.Frame before they read transforms, components or the calls recorded by JavaSide. The
 * helper tests load mainScene directly with Engine.LoadScene and call the singletons' methods.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JsonToolsAndEffectsTests : Harness
{
    /// <summary>
    /// Gives the local x of the object at path; Find fails the test first if that object is
    /// missing.
    /// </summary>
    static float X(string path)
    {
        return Find(path).transform.localPosition.x;
    }

    [Theory]
    [InlineData("Music", "Audio/BgAudio")]
    [InlineData("Sound", "Audio/GameAudio")]
    public void SettingsButtonMutesAndUnmutes(string button, string source)
    {
        StartMain();
        SkipTutorial();
        Tap("Canvas/Top/SettingBtn");
        AudioSource audio = Find(source).GetComponent<AudioSource>();

        Tap("Canvas/Panel/Setting/" + button);
        // The first tap must silence the source and show its Off marker. The second tap must bring
        // the volume back to exactly 1 and hide the marker, so each button toggles both states.
        Assert.Equal(0f, audio.volume);
        Assert.True(Shown("Canvas/Panel/Setting/" + button + "/Off"));

        Tap("Canvas/Panel/Setting/" + button);
        Assert.Equal(1f, audio.volume);
        Assert.False(Shown("Canvas/Panel/Setting/" + button + "/Off"));
    }

    [Fact]
    public void EffectIsDroppedWhileAnotherPlays()
    {
        StartMain();
        SkipTutorial();
        AudioSource game = Find("Audio/GameAudio").GetComponent<AudioSource>();

        // Effect 1 starts on GameAudio and effect 2, asked for at once, must be dropped, so the
        // clip is still "ripe". After 1.1 s of game time, the test expects the first clip to have
        // ended, since isPlaying compares Engine.time with its end time, so effect 2 now plays
        // "coin".
        ControlAudio.Instance.PlayAudio(1);
        ControlAudio.Instance.PlayAudio(2);
        Assert.True(game.isPlaying);
        Assert.Equal("ripe", game.clip.name);

        Engine.Run(1.1f);
        ControlAudio.Instance.PlayAudio(2);
        Assert.Equal("coin", game.clip.name);
    }

    [Theory]
    [InlineData("Agreement", "startWebView(1)")]
    [InlineData("Privacy", "startWebView(2)")]
    public void PolicyButtonOpensItsPage(string button, string call)
    {
        StartMain();
        SkipTutorial();
        Tap("Canvas/Top/SettingBtn");

        Tap("Canvas/Panel/Setting/" + button);

        // Called checks the list of calls JavaSide recorded, so each button must send its own page
        // number.
        Assert.True(Called(call));
    }

    /// <summary>
    /// The expected strings show keys sorted at every depth, including in objects inside arrays.
    /// The array items keep their order, as in [3,1,2], and values keep their JSON types: "2" stays
    /// a string, null and true stay literals.
    /// </summary>
    [Theory]
    [InlineData("{\"b\":1,\"a\":{\"d\":[{\"y\":1,\"x\":\"2\"},{\"k\":true,\"j\":null}],\"c\":3}}", "{\"a\":{\"c\":3,\"d\":[{\"x\":\"2\",\"y\":1},{\"j\":null,\"k\":true}]},\"b\":1}")]
    [InlineData("{\"n\":[3,1,2],\"a\":\"x\"}", "{\"a\":\"x\",\"n\":[3,1,2]}")]
    [InlineData("{\"list\":[{\"b\":{\"y\":1,\"x\":2},\"a\":1}]}", "{\"list\":[{\"a\":1,\"b\":{\"x\":2,\"y\":1}}]}")]
    [InlineData("{\"list\":[{\"b\":[{\"d\":1,\"c\":2}],\"a\":1}]}", "{\"list\":[{\"a\":1,\"b\":[{\"c\":2,\"d\":1}]}]}")]
    public void SortJsonOrdersKeysOfNestedObjectsAndArrayItems(string json, string expected)
    {
        string sorted = JsonSort.SortJson(JsonSort.ReadJSON(json), null);

        Assert.Equal(expected, sorted);
    }

    [Fact]
    public void CreateJsonReadsTheWaterRangeOfAConfigFile()
    {
        Engine.LoadScene("mainScene");
        string path = Path.Combine(SaveDir, "Config.json");
        // The "[3,9]" range string must stay as read and also be split into 3 and 9. The second
        // file checks that a new read replaces both bounds (7 and 42) and does not keep the first
        // ones.
        File.WriteAllText(path, "{\"General\":[{\"WaterNum\":\"[3,9]\"}]}");

        CreateJson.Instance.ReadJson(path);

        Assert.Equal("[3,9]", CreateJson.listGeneral[0].WaterNum);
        Assert.Equal(3, CreateJson.WaterNum_min);
        Assert.Equal(9, CreateJson.WaterNum_max);

        File.WriteAllText(path, "{\"General\":[{\"WaterNum\":\"[7,42]\"}]}");
        CreateJson.Instance.ReadJson(path);
        Assert.Equal(7, CreateJson.WaterNum_min);
        Assert.Equal(42, CreateJson.WaterNum_max);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SplitStringReadsBothEndsOfARange(bool createJson)
    {
        Engine.LoadScene("mainScene");
        int min, max;

        // Both helpers must parse "[12,345]" the same way, into 12 and 345.
        if (createJson)
            CreateJson.Instance.SplitString("[12,345]", out min, out max);
        else
            jsonChange.Instance.SplitString("[12,345]", out min, out max);

        Assert.Equal(12, min);
        Assert.Equal(345, max);
    }

    [Fact]
    public void CreateJsonSaveToLocalWritesItsText()
    {
        Engine.LoadScene("mainScene");
        // This redirects the output to the test's save folder, which Dispose deletes.
        Application.streamingAssetsPath = SaveDir;

        CreateJson.Instance.SaveToLocal();

        Assert.StartsWith("\"111,222\"", File.ReadAllText(Path.Combine(SaveDir, "Json.json")));
    }

    [Fact]
    public void TapGrowsTheHandAndClosingTheShopPopsItsButton()
    {
        StartMain();
        SkipTutorial();
        Transform hand = Find("Canvas/YinDaoPage/Hand").transform;
        // The hand starts from a known 0.3 scale, so the value of 0.8 after 0.6 s shows that the
        // tap made it grow. Closing the shop must snap its button to 0.3 at once and bring it back
        // to 1 within 0.4 s.
        hand.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        Tap("Canvas/Bottom/SeedStoreBut");
        Engine.Run(0.6f);
        Assert.Equal(0.8f, hand.localScale.x, 3);

        Tap("Canvas/Panel/SeedStorePar/Close");
        Transform shop = Find("Canvas/Bottom/SeedStoreBut").transform;
        Assert.Equal(0.3f, shop.localScale.x, 3);
        Engine.Run(0.4f);
        Assert.Equal(1f, shop.localScale.x, 3);
    }

    [Fact]
    public void TapOnTheTreePlaysItsAnimation()
    {
        StartMain();
        SkipTutorial();
        GameObject tree = Find("Canvas/TotalPanel/Orchard/Tree");
        tree.SetActive(false);
        tree.SetActive(true);

        Tap("Canvas/TotalPanel/Orchard/Tree");

        // The stub Animator only stores the name given to Play, so this checks which state the tap
        // asked for.
        Assert.True(tree.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("tree"));
    }

    [Fact]
    public void LeafFallsThenHidesBackAtItsStart()
    {
        StartMain();
        GameObject leaf = Find("Canvas/TotalPanel/Orchard/Leaf");
        Assert.False(leaf.activeSelf);
        // The leaf starts hidden at (250, 300, 0). After 1 s active it must still be shown, with y
        // within 10 of 0, so it has fallen about 300 units.
        Assert.Equal(new Vector3(250, 300, 0), leaf.transform.localPosition);

        leaf.SetActive(true);
        Engine.Run(1);

        Assert.True(leaf.activeSelf);
        Assert.InRange(leaf.transform.localPosition.y, -10f, 10f);
    }

    [Fact]
    public void CloudAnimationTakesItsSpritesNativeSize()
    {
        StartMain();
        GameObject cloud = Find("Canvas/TotalPanel/Orchard/CloudAni");
        // The sprite's rect is 123 by 45, and one frame must be enough for that size to become the
        // cloud's sizeDelta.
        cloud.GetComponent<Image>().sprite = Sprite.Create(new Texture2D(123, 45), new Rect(0, 0, 123, 45), Vector2.zero);
        cloud.SetActive(true);

        Engine.Frame();

        Assert.Equal(new Vector2(123, 45), cloud.GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void CloudsDriftApartThenBack()
    {
        StartMain();
        float x1 = X("Canvas/TotalPanel/Orchard/Cloud1"), x2 = X("Canvas/TotalPanel/Orchard/Cloud2");

        // In the first 10 s, Cloud1 must move about 300 to the right and Cloud2 about 300 to the
        // left. Once 40 s have passed, Cloud1's next 10 s must carry it back leftwards by 280 to
        // 310.
        Engine.Run(10);
        Assert.InRange(X("Canvas/TotalPanel/Orchard/Cloud1") - x1, 290f, 310f);
        Assert.InRange(x2 - X("Canvas/TotalPanel/Orchard/Cloud2"), 290f, 310f);

        Engine.Run(30);
        float turned = X("Canvas/TotalPanel/Orchard/Cloud1");
        Engine.Run(10);
        Assert.InRange(turned - X("Canvas/TotalPanel/Orchard/Cloud1"), 280f, 310f);
    }

    [Fact]
    public void SpotlightShrinksOntoTheNextTarget()
    {
        StartMain();
        Material spot = Find("Canvas/YinDaoPage").GetComponent<Image>().material;
        Vector3[] corners = new Vector3[4];
        Find("Canvas/Panel/SeedStorePar/Content/苹果/seed").GetComponent<RectTransform>().GetWorldCorners(corners);
        // The target's radius is half the diagonal of its world rect; for example, a 100 by 100
        // rect gives about 70.7.
        float radius = Vector2.Distance(corners[0], corners[2]) / 2;

        Tap("Canvas/Bottom/SeedStoreBut");
        Engine.Run(0.25f);
        float wide = spot.GetFloat("_Slider");
        Engine.Run(1);

        // A quarter second after the tap, _Slider must still be wider than the target's diameter.
        // One more second must shrink it to the radius, compared at one decimal place.
        Assert.True(wide > 2 * radius, wide + " vs " + radius);
        Assert.Equal(radius, spot.GetFloat("_Slider"), 1);
    }
}
