/*
 * A plain x,y pair with JSON conversion and a readable ToString; zero components are left out when
 * writing.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class Coords
{
    public int x;
    public int y;

    public static Coords Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    public static Coords DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        // Both components are read as longs and narrowed to int.
        return new Coords
        {
            x = (int)source.GetLong("x"),
            y = (int)source.GetLong("y")
        };
    }

    public string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();
        // The point (0,0) serializes to an empty object.
        if (x != 0) json.Add("x", x);
        if (y != 0) json.Add("y", y);
        return json;        
    }

    public override string ToString()
    {
        // Produces text such as "X: 3, Y: 5".
        return string.Format("X: {0}, Y: {1}", x, y);
    }
}
