// The two scenes, built in code as Unity's scene files would hold them: the start scene (LoadPage)
// and mainScene (the orchard). Every object the scripts find by name, the children they look up,
// the inspector fields, and the button onClicks a designer sets in the scene. Popups start hidden;
// the canvas is a screen-space overlay whose centre is the screen's centre (540, 1170).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    public const float W = 1080, H = 2340;

    // ---------- helpers ----------

    /// <summary>A new object under parent (a root if null) at local x, y with size w x h.</summary>
    public static GameObject Obj(GameObject parent, string name, float x, float y, float w, float h, params Type[] comps)
    {
        GameObject go = new GameObject(name, comps);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    public static Text Label(GameObject parent, string name, float x, float y, string text)
    {
        Text t = Obj(parent, name, x, y, 300, 60, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>An Image + Button with a "Text" label child (empty label: none).</summary>
    public static Button Btn(GameObject parent, string name, float x, float y, string label, UnityAction onClick = null, float w = 160, float h = 100)
    {
        GameObject go = Obj(parent, name, x, y, w, h, typeof(Image), typeof(Button));
        if (!string.IsNullOrEmpty(label))
        {
            Label(go, "Text", 0, 0, label);
        }
        Button b = go.GetComponent<Button>();
        if (onClick != null)
        {
            b.onClick.AddListener(onClick);
        }
        return b;
    }

    /// <summary>A picture the scripts listen to with UIEventListener (a RawImage, as the guide's targets need).</summary>
    public static GameObject Pic(GameObject parent, string name, float x, float y, float w, float h, string label = null)
    {
        GameObject go = Obj(parent, name, x, y, w, h, typeof(RawImage));
        if (!string.IsNullOrEmpty(label))
        {
            Label(go, "Text", 0, 0, label);
        }
        return go;
    }

    /// <summary>A hidden popup (Image) with a title and, unless noClose, a "Close" button hiding it.</summary>
    public static GameObject Popup(GameObject parent, string name, string title, bool noClose = false, float w = 900, float h = 1400)
    {
        GameObject go = Obj(parent, name, 0, 0, w, h, typeof(Image));
        if (title != null)
        {
            Label(go, "Title", 0, h / 2 - 80, title);
        }
        if (!noClose)
        {
            Btn(go, "Close", w / 2 - 60, h / 2 - 60, "关闭", () => go.SetActive(false), 100, 100);
        }
        go.SetActive(false);
        return go;
    }

    static Slider MakeSlider(GameObject parent, string name, float x, float y, float w, float value = 0)
    {
        Slider s = Obj(parent, name, x, y, w, 40, typeof(Slider)).GetComponent<Slider>();
        s.value = value;
        return s;
    }

    static GameObject Root(string name, params Type[] comps)
    {
        return Obj(null, name, 0, 0, 0, 0, comps);
    }

    static GameObject CanvasRoot()
    {
        return Obj(null, "Canvas", W / 2, H / 2, W, H, typeof(Canvas));
    }

    // ---------- start scene ----------

    /// <summary>Start scene "start": LoadPage with its hidden progress bar, Start and Quit.</summary>
    public static void BuildStart()
    {
        GameObject canvas = CanvasRoot();
        GameObject page = Obj(canvas, "LoadPage", 0, 0, W, H, typeof(Image), typeof(LoadPage));
        LoadPage loadPage = page.GetComponent<LoadPage>();
        Label(page, "Title", 0, 600, "开心果园");
        loadPage.slider = MakeSlider(page, "Slider", 0, -700, 800);
        loadPage.slider.gameObject.SetActive(false);
        Btn(page, "Start", 0, -300, "开始游戏", loadPage.LoadScene, 400, 140);
        Btn(page, "Quit", 0, -500, "退出", loadPage.Quit, 400, 140);
    }
}
