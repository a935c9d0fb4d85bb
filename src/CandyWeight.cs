/*
 * Holds one weighted candy entry made of an item kind, a color and an integer weight, and converts
 * it to and from JSON with the enum values stored as their names.
 */
using System;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class CandyWeight
{
    public ItemKind candy;
    public ColorKind color;
    public int weight;

    public static CandyWeight Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    /// <summary>
    /// Returns null for a null source; otherwise every field gets a value even when keys are absent
    /// or malformed.
    /// </summary>
    public static CandyWeight DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        CandyWeight result = new CandyWeight();
        // The default is set before the try, so an empty string or a failed parse leaves None, and
        // the error is logged rather than thrown.
        result.candy = ItemKind.None;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("candy"));
            if (val != string.Empty)
            {
                result.candy = (ItemKind)Enum.Parse(typeof(ItemKind), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        result.color = ColorKind.Random;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("color"));
            if (val != string.Empty)
            {
                result.color = (ColorKind)Enum.Parse(typeof(ColorKind), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        // The JSON number is read as a long and narrowed to int.
        result.weight = (int)source.GetLong("weight");
        return result;
    }

    public string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();
        json.Add("candy", Utils.EncodeNonAsciiCharacters(candy.ToString()));
        json.Add("color", Utils.EncodeNonAsciiCharacters(color.ToString()));
        // Enum names are always written, but a zero weight is left out, so reading it back depends
        // on what the JSON library returns for a missing key.
        if (weight != 0) json.Add("weight", weight);
        return json;        
    }
}
