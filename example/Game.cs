// The host's state and commands: sets the paths and screen Unity would give, resets the scripts'
// static state to what a fresh process has, registers the scenes and prefabs, and runs one player
// command at a time (tap, wait, sdk, show, quit). Used by Program and by the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Paths (dataPath: the repo's Assets; persistentDataPath: the given folder, created), a phone's
    /// screen, clean engine and SDK stand-ins, the scripts' statics as a new process has them,
    /// scenes and prefabs registered, then the start scene loaded.
    /// </summary>
    public static void Setup(string persistentDataPath)
    {
        Application.dataPath = FindAssets();
        Directory.CreateDirectory(persistentDataPath);
        Application.persistentDataPath = Path.GetFullPath(persistentDataPath);
        Application.streamingAssetsPath = Application.persistentDataPath;
        Screen.width = 1080;
        Screen.height = 2340;
        Engine.Reset();
        JavaSide.Reset();
        ResetStatics();
        Prefabs.Register();
        Engine.RegisterScene("start", Scenes.BuildStart);
        Engine.RegisterScene("mainScene", Scenes.BuildMain);
        Engine.LoadScene("start");
    }

    /// <summary>
    /// Runs one command; false once the game should end (quit, or the app called Application.Quit).
    /// tap &lt;path&gt;: a player's tap; wait &lt;seconds&gt;: frames of game time; sdk &lt;json&gt;:
    /// a message from the Android side; show &lt;path&gt;: the active texts under the object.
    /// Blank lines and lines starting with '#' are skipped.
    /// </summary>
    public static bool Command(string line)
    {
        line = (line ?? "").Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return !Engine.QuitRequested;
        }
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "quit":
                return false;
            case "tap":
                GameObject go = Engine.FindPath(arg);
                if (go == null || !Engine.Tap(go))
                {
                    Console.WriteLine("cannot tap " + arg);
                }
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                {
                    Console.WriteLine("wait needs seconds: " + arg);
                    break;
                }
                Engine.Run(seconds);
                break;
            case "sdk":
                GameObject receiver = GameObject.Find("NorroBexCallback");
                if (receiver == null)
                {
                    Console.WriteLine("no NorroBexCallback in scene " + Engine.ActiveScene);
                    break;
                }
                // As UnitySendMessage("NorroBexCallback", "callback", json): an exception is the
                // script's, logged like any other.
                try
                {
                    receiver.GetComponent<NorroBexCallback>().callback(arg);
                }
                catch (Exception e)
                {
                    if (Engine.ThrowOnError) throw;
                    Debug.LogException(e);
                }
                break;
            case "show":
                foreach (string text in Show(arg))
                {
                    Console.WriteLine(text);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line + " (tap, wait, sdk, show, quit)");
                break;
        }
        if (Engine.QuitRequested)
        {
            Console.WriteLine("[quit]");
            return false;
        }
        return true;
    }

    /// <summary>
    /// "path: text" for every non-empty Text active in hierarchy at or under the object, path
    /// relative to it (the object itself by its name), and "path: [value]" for each active Slider
    /// (progress bars); an unknown or hidden object says so.
    /// </summary>
    public static List<string> Show(string path)
    {
        List<string> lines = new List<string>();
        GameObject go = Engine.FindPath(path);
        if (go == null)
        {
            lines.Add("no " + path);
            return lines;
        }
        if (!go.activeInHierarchy)
        {
            lines.Add(path + " is hidden");
            return lines;
        }
        Collect(go.transform, go.name, lines);
        return lines;
    }

    static void Collect(Transform t, string rel, List<string> lines)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled && text.text.Length > 0)
        {
            lines.Add(rel + ": " + text.text);
        }
        Slider slider = t.GetComponent<Slider>();
        if (slider != null)
        {
            lines.Add(rel + ": [" + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + "]");
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            Collect(c, rel + "/" + c.name, lines);
        }
    }

    // The folder holding Resources, walking up from the program's folder: the repo's Assets.
    static string FindAssets()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
            {
                return Path.Combine(d.FullName, "Assets");
            }
        }
        throw new DirectoryNotFoundException("no Assets/Resources above " + AppContext.BaseDirectory);
    }

    /// <summary>
    /// The scripts' static state as a fresh process has it: DataManager's declared values, the
    /// config lists, the guide and growth flags, and no instances.
    /// </summary>
    public static void ResetStatics()
    {
        DataManager.TotalMoney = 0;
        DataManager.TotalWater = 3000;
        DataManager.TotalGlod = 5000;
        DataManager.PartTotalGlod = 0;
        DataManager.PartTotalRedBag = 0;
        DataManager._GuoShiNum = new List<int>();
        DataManager.level = 0;
        DataManager.Exp = 0;
        DataManager.TotalRedBag = 0;
        DataManager.huoYueDay = 0;
        DataManager.recordTime = 0;
        DataManager.recordStealTimes = 0;
        DataManager.user_info_id = null;
        DataManager.dynamic_num = 0;
        DataManager.Auto_ID = new List<int>();
        DataManager.AutoFruits = new List<int>();
        DataManager.AutoWater = new List<int>();
        DataManager.robotDynamicIns = new List<RobotDynamic>();
        DataManager.isvideoLock = new List<int>();
        DataManager.isPlant = new List<int>();
        DataManager.isCollect = new List<bool>();
        DataManager.isDynamic = false;
        DataManager.isPlay = false;
        DataManager.isFirstLogin = false;
        DataManager._isHavaTree = false;
        DataManager.treeId = 0;
        DataManager.treeIdPic = 0;
        DataManager.treeSlider = 0;
        DataManager.UserSlider = 0;
        DataManager.getTree = false;
        DataManager.OpenProps = false;
        DataManager.Steal_two = 0;
        DataManager.timeRewardMoney = new List<int>();
        DataManager.saveMoney = 0;
        DataManager.saveMoneyWithdraw = 0;
        DataManager.collectFruitNum = new List<int>();
        DataManager.saveFlag = 0;
        DataManager.saveDate = null;
        DataManager.timeRewardFlag = 0;
        DataManager.timeRewardDays = 0;
        DataManager.rewardTotalMoney = 0;
        DataManager.dateDay = null;
        DataManager.adNumPerDay = 0;
        DataManager.insertAdNum = 0;
        DataManager.isGetWindow = 0;
        DataManager.YinDaoId = 0;
        DataManager.IsOverYinDao = false;
        DataManager.recordStealDay = null;
        DataManager.a = DataManager.a1 = DataManager.a2 = DataManager.a3 = DataManager.a4 = false;
        DataManager.recordWater_1 = new Dictionary<Vector3, int>();
        DataManager.recordWater_2 = new Dictionary<Vector3, int>();
        DataManager.game = new List<GameObject>();

        jsonChange.list = new ListClass();
        jsonChange.WaterNum_min = 0;
        jsonChange.WaterNum_max = 0;
        jsonChange.WaterGetTime = 0;
        jsonChange.saveMoney_min = 0;
        jsonChange.saveMoney_max = 0;
        jsonChange._isLoadDataOver = false;
        CreateJson.listGeneral = new List<General>();
        CreateJson.listSeed = new List<Seed_Shop>();
        CreateJson.listLevel = new List<Level>();
        CreateJson.listProps = new List<Props>();
        CreateJson.WaterNum_min = 0;
        CreateJson.WaterNum_max = 0;
        growthTree.isPlay = false;
        ControlPanel.ProtectTime = 0;

        jsonChange.Instance = null;
        growthTree.Instance = null;
        fruitMove.Instance = null;
        ChangeScene.Instance = null;
        PersonYinDao.Instance = null;
        PersonYinDao1.Instance = null;
        CircleShaderController.Instance = null;
        EventPenetrate.Instance = null;
        EventPenetrate1.Instance = null;
        NorroBexCallback.Instance = null;
        CollectMoney.Instance = null;
        ControlAudio.Instance = null;
        finger.Instance = null;
        getWindow.Instance = null;
        RecordJson.Instance = null;
        WithDraw.Instance = null;
        CreateJson.Instance = null;
    }
}
