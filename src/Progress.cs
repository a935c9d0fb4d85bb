/*
 * Holds the save's current campaign and converts it to and from JSON under the key campaign, with
 * non-ASCII characters escaped by Utils. Deserialize parses the text and DeserializeJson builds
 * the object from it. A null source gives null, and a name that is not a Campaign gives
 * Campaign.None with an error logged.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The player's save: the current campaign.
/// </summary>
[Serializable]
public class Progress : ProgressAbstract
{
    public Campaign campaign;

    public static Progress CreateDefaultSave()
    {
        return new Progress { campaign = Campaign.Candy };
    }

    public static Progress Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    public static Progress DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        Progress result = new Progress();
        result.campaign = Campaign.None;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("campaign"));
            // An empty value leaves None in place, since Enum.Parse would throw on it.
            if (val != string.Empty)
            {
                result.campaign = (Campaign)Enum.Parse(typeof(Campaign), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        return result;
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();
        json.Add("campaign", Utils.EncodeNonAsciiCharacters(campaign.ToString()));
        return json;
    }
}
