/*
 * Holds a teleport's target column and row and an enabled flag, with JSON conversion that leaves
 * out zero coordinates and a false flag.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class TeleportConfig
{
    public int column;
    public int row;
    public bool enabled;

    public static TeleportConfig Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    public static TeleportConfig DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        return new TeleportConfig
        {
            column = (int)source.GetLong("column"),
            row = (int)source.GetLong("row"),
            enabled = source.GetBoolean("enabled")
        };
    }

    public string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();
        if (column != 0) json.Add("column", column);
        if (row != 0) json.Add("row", row);
        if (enabled) json.Add("enabled", enabled);
        return json;        
    }

    /// <summary>
    /// Only clears the flag; the target coordinates are kept, so a later Enable restores the same
    /// target.
    /// </summary>
    public void Disable()
    {
        enabled = false;
    }

    public bool Enabled()
    {
        return enabled;
    }

    public void Enable()
    {
        enabled = true;
        // The pair -1,-1 is replaced by 0,0 when enabling, so an enabled teleport never keeps that
        // pair; any other coordinates, including a single -1, stay as they are.
        if (column == -1 && row == -1)
        {
            column = 0;
            row = 0; 
        }
    }
}
