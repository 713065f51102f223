// Stand-in for the Java side of the Android SDK (ads, WeChat sign-in, payouts) that
// NorroBexCallback reaches through AndroidJavaClass.CallStatic. Every call is recorded in Calls;
// calls without an answer are printed on standard output ("[toast] text" for showToast,
// "[sdk] method(args)" for the rest). Answers come from its own state (a shiftable clock, a record
// file) and from settings.json. It sends no callbacks of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class JavaSide
{
    static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    static string settingsPath;
    static bool loaded;
    static bool wxBind;
    static string channel;
    static string userInfo;
    static string drawMission;
    static long clockOffsetMs;

    /// <summary>Every call as "method(arg1, arg2)", in order.</summary>
    public static List<string> Calls { get; } = new List<string>();

    /// <summary>The settings file; settings.json beside the stubs assembly unless set.</summary>
    public static string SettingsPath
    {
        get
        {
            if (settingsPath == null)
            {
                string dir = Path.GetDirectoryName(typeof(JavaSide).Assembly.Location);
                settingsPath = Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, "settings.json");
            }
            return settingsPath;
        }
        set { settingsPath = value; loaded = false; }
    }

    public static bool WxBind
    {
        get { EnsureLoaded(); return wxBind; }
        set { EnsureLoaded(); wxBind = value; }
    }

    public static string Channel
    {
        get { EnsureLoaded(); return channel; }
        set { EnsureLoaded(); channel = value; }
    }

    /// <summary>Clears the calls and the clock offset and reloads the settings file.</summary>
    public static void Reset()
    {
        Calls.Clear();
        clockOffsetMs = 0;
        LoadSettings();
    }

    public static object Call(string method, object[] args)
    {
        EnsureLoaded();
        if (args == null) args = new object[0];
        string[] texts = new string[args.Length];
        for (int i = 0; i < args.Length; i++)
            texts[i] = Convert.ToString(args[i], CultureInfo.InvariantCulture);
        string call = method + "(" + string.Join(", ", texts) + ")";
        Calls.Add(call);

        switch (method)
        {
            case "getCurrentTime": return NowMs();
            case "getRecord": return GetRecord(texts[0]);
            case "getChannelUnityApp": return channel;
            case "isWXBind": return wxBind;
            case "getUserInfo": return userInfo;
            case "getDrawMission": return drawMission;
        }

        if (method == "showToast")
            Console.WriteLine("[toast] " + (texts.Length > 0 ? texts[0] : ""));
        else if (method == "saveRecord")
            Console.WriteLine("[sdk] saveRecord(" + texts[1] + ")");
        else
            Console.WriteLine("[sdk] " + call);

        switch (method)
        {
            case "saveRecord":
                SaveRecord(texts[0], texts[1]);
                break;
            case "getNextDayTime":
                DateTime local = DateTimeOffset.FromUnixTimeMilliseconds(NowMs()).LocalDateTime;
                long nextMidnight = new DateTimeOffset(local.Date.AddDays(1)).ToUnixTimeMilliseconds();
                clockOffsetMs = nextMidnight - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                break;
            case "getNowTime":
                clockOffsetMs = 0;
                break;
            case "getWxBind":
                // The player binds in WeChat; the wx_success message itself comes from the sender.
                wxBind = true;
                break;
        }
        return null;
    }

    static long NowMs()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + clockOffsetMs;
    }

    static string RecordsPath
    {
        get { return Application.persistentDataPath + "/sdk_records.json"; }
    }

    static Dictionary<string, string> ReadRecords()
    {
        if (!File.Exists(RecordsPath)) return new Dictionary<string, string>();
        return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(RecordsPath))
            ?? new Dictionary<string, string>();
    }

    static string GetRecord(string key)
    {
        string value;
        return ReadRecords().TryGetValue(key, out value) && value != null ? value : "";
    }

    static void SaveRecord(string record, string key)
    {
        Dictionary<string, string> records = ReadRecords();
        records[key] = record;
        File.WriteAllText(RecordsPath, JsonSerializer.Serialize(records, jsonOptions));
    }

    static void EnsureLoaded()
    {
        if (!loaded) LoadSettings();
    }

    static void LoadSettings()
    {
        JsonNode settings = File.Exists(SettingsPath) ? JsonNode.Parse(File.ReadAllText(SettingsPath)) : null;
        channel = (string)settings?["channel"] ?? "";
        wxBind = (bool?)settings?["wxBind"] ?? false;
        userInfo = settings?["userInfo"]?.ToJsonString(jsonOptions) ?? "{}";
        drawMission = settings?["drawMission"]?.ToJsonString(jsonOptions)
            ?? "{\"Withdraw\":[],\"Welfare\":[],\"Friends\":[]}";
        loaded = true;
    }
}
