/*
 * Rebuilds a Json.NET token tree into a new container whose objects list their properties in
 * sorted key order, and returns the result as compact text. SortJson walks the source recursively.
 * It reads each object's property names, sorts them and copies the properties in that order,
 * handing nested objects and arrays to a recursive call that fills a fresh container already
 * attached to the output. Because the target is passed down, only the top call's returned string
 * matters. ReadJSON turns text into the source token.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System.IO;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

public class JsonSort : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
        
    }

    public static void SortJson()
    {
        JObject jLoadOld = JObject.Parse(File.ReadAllText(@"C:\Users\player01\Desktop\downjson.json"));
        foreach (var item in jLoadOld)
        {
        }
    }


    /// <summary>
    /// 读取JSON文本到JToken
    /// </summary>
    public static JToken ReadJSON(string jsonStr)
    {
        // JObject.Parse throws when the text's top level is not an object, such as an array.
        return JObject.Parse(jsonStr);
    }

    /// <summary>
    /// 对json键值对进行排序
    /// </summary>
    public static string SortJson(JToken jobj, JToken obj)
    {
        // A null target becomes a JObject. An array source needs a JArray target, because rebuilt
        // elements are appended only when the target is an array.
        if (obj == null)
        {
            obj = new JObject();
        }
        var list = jobj.ToList();
        if (jobj.Type == JTokenType.Object)
        {
            var Keys = new List<string>();
            foreach (var item in list)
            {
                // Loading a property from its own reader yields a copy that is used only to read
                // the name.
                var key = JProperty.Load(item.CreateReader()).Name;
                Keys.Add(key);
            }
            // List<string>.Sort uses the current culture's comparison, so {"b":1,"a":2} comes out
            // as {"a":2,"b":1}.
            Keys.Sort();           
            var renew = new List<JToken>();
            foreach (var item in Keys)
            {
                // Each key is matched by rescanning every property and reloading its name, which
                // is quadratic in the property count. Names in a JObject are unique, so one match
                // is found.
                renew.Add(list.Where(p => JProperty.Load(p.CreateReader()).Name == item).FirstOrDefault());
            }
            //按照key排序后重新赋值
            list = renew;
            //排完序，开始拆包
            foreach (var item in list)
            {

                var jp = JProperty.Load(item.CreateReader());
                if (item.First.Type == JTokenType.Object)//下层还是Jsonobject的时候
                {
                    // The child container is attached to the output before the recursive call
                    // fills it in place; the string that call returns is not used.
                    var jobj0 = new JObject();
                    (obj as JObject).Add(jp.Name, jobj0);
                    SortJson(item.First, jobj0);
                }
                else if (item.First.Type == JTokenType.Array)//为Json数组时候
                {
                    var jobj0 = new JArray();
                    // Under an object the array becomes a named property; under an array it is
                    // appended as an element.
                    if (obj.Type == JTokenType.Object)
                    {
                        (obj as JObject).Add(jp.Name, jobj0);
                    }
                    else if (obj.Type == JTokenType.Array)
                    {
                        (obj as JArray).Add(jobj0);
                    }
                    SortJson(item.First, jobj0);
                }

                else if (item.First.Type != JTokenType.Object && item.First.Type != JTokenType.Array)
                {
                    (obj as JObject).Add(jp.Name, item.First);
                }
            }
        }

        else if (jobj.Type == JTokenType.Array)
        {
            // An element that is an object has its keys sorted; any other element is kept as it is.
            foreach (var impitem in list)
            {
                if (impitem.Type != JTokenType.Object && obj.Type == JTokenType.Array)
                {
                    (obj as JArray).Add(impitem);
                    continue;
                }
                var childlist = impitem.ToList();
                var childKeys = new List<string>();
                foreach (var item in childlist)
                {
                    var key = JProperty.Load(item.CreateReader()).Name;
                    childKeys.Add(key);
                }
                childKeys.Sort();
                var childOrderlist = new List<JToken>();
                foreach (var item in childKeys)
                {
                    childOrderlist.Add(childlist.Where(p => JProperty.Load(p.CreateReader()).Name == item).FirstOrDefault());
                }
                // Reassigning list does not alter the outer foreach, which keeps enumerating the
                // element list it started with.
                list = childOrderlist;
                childlist = list;
                var orderjobj = new JObject();

                foreach (var item in childlist)
                {
                    var jp = JProperty.Load(item.CreateReader());
                    if (item.First.Type == JTokenType.Object)//下层还是Jsonobject的时候
                    {
                        var jobj0 = new JObject();
                        orderjobj.Add(jp.Name, jobj0);
                        SortJson(item.First, jobj0);
                    }
                    else if (item.First.Type == JTokenType.Array)//为Json数组时候
                    {
                        var jobj0 = new JArray();
                        orderjobj.Add(jp.Name, jobj0);
                        SortJson(item.First, jobj0);
                    }
                    else if (impitem.First.Type != JTokenType.Object && impitem.First.Type != JTokenType.Array)
                    {
                        // Plain values go straight into an object target, or into orderjobj when
                        // the target is an array.
                        if (obj.Type == JTokenType.Object)
                        {
                            (obj as JObject).Add(jp.Name, item.First);
                        }
                        else if (obj.Type == JTokenType.Array)
                        {
                            orderjobj.Add(jp.Name, item.First);
                        }
                    }
                }
                // The element copy is appended only after all of its properties are placed.
                if (obj.Type == JTokenType.Array)
                {
                    (obj as JArray).Add(orderjobj);
                }
            }
        }
        // Formatting.None gives one line without indentation; each recursive call also logs its
        // own subtree.
        string result = obj.ToString(Newtonsoft.Json.Formatting.None);
        Debug.Log(result);
        return result;
    }
    
}
