/*
 * One scripted move: two cell coordinates and a wait value, converted to and from JSON through
 * Coords.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class TestMove
{
    public Coords combo1;
    public Coords combo2;
    public float waitAfter;

    public static TestMove Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    public static TestMove DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        TestMove result = new TestMove();
        JsonObject combo1Json = source.GetObject("combo1");
        // A missing coordinate object leaves that field null rather than creating a zero point.
        if (combo1Json != null)
        {
            result.combo1 = Coords.DeserializeJson(combo1Json);
        }
        JsonObject combo2Json = source.GetObject("combo2");
        if (combo2Json != null)
        {
            result.combo2 = Coords.DeserializeJson(combo2Json);
        }
        float waitAfterD = (float)source.GetNumber("waitAfter");
        // A NaN value from the reader is ignored, so waitAfter stays 0.
        if(!float.IsNaN(waitAfterD))
        {
            result.waitAfter = waitAfterD;
        }
        return result;
    }

    public string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();
        if (combo1 != null) json.Add("combo1", combo1.SerializeJson());
        if (combo2 != null) json.Add("combo2", combo2.SerializeJson());
        // Null coordinates and a zero wait are left out, which matches the reader's defaults.
        if (waitAfter != 0f) json.Add("waitAfter", waitAfter);
        return json;        
    }
}
