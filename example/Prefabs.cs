// The prefabs the scripts load with Resources.Load and Instantiate, built in code as Unity's prefab
// files would hold them: the children the scripts Find by name, with the components they look up,
// and the active states the designer left (hidden marks and claim buttons).
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
    public static void Register()
    {
        // One seed shop row (SeedStore.InitSeed). "seed" is the buy button the tutorial spotlights.
        Resources.RegisterPrefab("Prefab/seed/果树种子", () =>
        {
            var r = Child(null, "果树种子", new Vector2(300, 450), typeof(RawImage));
            Child(r, "name", typeof(Text));
            Child(r, "seedsMoney", typeof(Text));
            Child(r, "sell", typeof(Text));
            var lockImage = Child(Child(r, "appImage", typeof(RawImage)), "lockImage", typeof(RawImage));
            Child(lockImage, "Image", typeof(RawImage));
            Child(r, "seed", typeof(RawImage));
            Child(r, "seedVideo", typeof(RawImage)).SetActive(false);
            Child(r, "seedVideoBuy", typeof(RawImage)).SetActive(false);
            var level = Child(r, "seedLevel", typeof(RawImage));
            Child(level, "Text", typeof(Text));
            level.SetActive(false);
            var none = Child(r, "seedNone", typeof(RawImage));
            Child(none, "Text", typeof(Text));
            none.SetActive(false);
            Child(r, "redbag", typeof(RawImage));
            return r;
        });

        // Withdraw tier (WithDraw) and new-player welfare tier (PersonWelfare): same layout.
        Resources.RegisterPrefab("Prefab/withDP/withDrawPretab", () => DrawRow("withDrawPretab"));
        Resources.RegisterPrefab("Prefab/WelfareP/WelfarePretab", () => DrawRow("WelfarePretab"));

        // Invite-friends tier (InviteFriend).
        Resources.RegisterPrefab("Prefab/Friend/invitePrefab", () =>
        {
            var r = Child(null, "invitePrefab", new Vector2(900, 200), typeof(Image));
            Child(r, "tipText", typeof(Text));
            Child(r, "showText", typeof(Text));
            var bar = Child(r, "inviteScrollbar", new Vector2(500, 40), typeof(Slider));
            Child(Child(bar, "Sliding Area"), "slidingText", typeof(Text));
            Child(Child(r, "withDrawButton", typeof(Image), typeof(Button)), "friendBtnText", typeof(Text));
            return r;
        });

        // Withdraw history entry (WithDrawHis).
        Resources.RegisterPrefab("Prefab/withDHP/withDrawHisPretab", () =>
        {
            var r = Child(null, "withDrawHisPretab", new Vector2(900, 200), typeof(Image));
            var image = Child(r, "Image", typeof(Image));
            Child(image, "packText", typeof(Text));
            Child(image, "titleText", typeof(Text));
            Child(r, "moneyTime", typeof(Text));
            Child(r, "getText", typeof(Text));
            return r;
        });

        // Collection reward row (CollectMoney): the claim button and the claimed mark start hidden.
        Resources.RegisterPrefab("Prefab/collectWR/collectImageSlider", () =>
        {
            var r = Child(null, "collectImageSlider", new Vector2(900, 200), typeof(Image));
            Child(r, "Image", typeof(RawImage));
            Child(r, "Text", typeof(Text));
            Child(r, "saleMoney", typeof(Text));
            Child(Child(r, "levelSlider", new Vector2(500, 40), typeof(Slider)), "fruitRatio", typeof(Text));
            Child(r, "collectWRBtn", typeof(Image), typeof(Button)).SetActive(false);
            Child(r, "collectHaved", typeof(Image)).SetActive(false);
            return r;
        });

        // One fruit kind in the sell-all window (WareHouse.SellAllGuoZi): picture with its count.
        Resources.RegisterPrefab("Sell/singAppleNum", () =>
        {
            var r = Child(null, "singAppleNum", typeof(RawImage));
            Child(r, "Text", typeof(Text));
            return r;
        });

        // A water drop (ControlPanel.WaterDrop): tap it and it flies to the kettle with its amount.
        Resources.RegisterPrefab("Prefab/water/waterDrop", () =>
        {
            var r = Child(null, "waterDrop", typeof(Image), typeof(WaterToKettle));
            Child(r, "Text", typeof(Text));
            return r;
        });
    }

    // Withdraw / welfare tier: amount, state text, button, and the withdrawn mark (hidden).
    static GameObject DrawRow(string name)
    {
        var r = Child(null, name, new Vector2(900, 200), typeof(Image));
        Child(Child(r, "Image", typeof(Image)), "Text", typeof(Text));
        Child(Child(r, "drawButton", typeof(Image), typeof(Button)), "Text", typeof(Text));
        Child(r, "drawText", typeof(Text));
        Child(r, "haveDraw", typeof(Image)).SetActive(false);
        return r;
    }

    static GameObject Child(GameObject parent, string name, params Type[] comps) =>
        Child(parent, name, new Vector2(100, 100), comps);

    static GameObject Child(GameObject parent, string name, Vector2 size, params Type[] comps)
    {
        var go = new GameObject(name, comps);
        go.GetComponent<RectTransform>().sizeDelta = size;
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }
}
