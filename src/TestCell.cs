/*
 * One expected cell in a test grid, made of the expected result, item kind, lives, cell kind and a
 * general boolean flag, converted to and from JSON with enums stored as names.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class TestCell
{
    public TestCellResult result;
    public ItemKind itemKind;
    public int lives;
    public CellKind cellKind;
    public bool boolean;

    public static TestCell Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    /// <summary>
    /// A null source gives null, which TestRow keeps as a null element.
    /// </summary>
    public static TestCell DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        TestCell result = new TestCell();
        // Each enum gets its default before parsing, so a missing, empty or unknown name leaves
        // None, None and Normal respectively, and the error is logged.
        result.result = TestCellResult.None;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("result"));
            if (val != string.Empty)
            {
                result.result = (TestCellResult)Enum.Parse(typeof(TestCellResult), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        result.itemKind = ItemKind.None;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("itemKind"));
            if (val != string.Empty)
            {
                result.itemKind = (ItemKind)Enum.Parse(typeof(ItemKind), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        } 
        // Lives is read as a long and narrowed to int.
        result.lives = (int)source.GetLong("lives");
        result.cellKind = CellKind.Normal;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("cellKind"));
            if (val != string.Empty)
            {
                result.cellKind = (CellKind)Enum.Parse(typeof(CellKind), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        } 
        result.boolean = source.GetBoolean("boolean");
        return result;
    }

    public string Serialize()
    {
        return SerializeJson().ToString();
    }

    /// <summary>
    /// Enum names are always written, while lives and the flag appear only when non-zero or true; a
    /// cell with all fields at the reader's defaults writes result None, itemKind None and cellKind
    /// Normal and nothing else.
    /// </summary>
    public JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();
        json.Add("result", Utils.EncodeNonAsciiCharacters(result.ToString()));
        json.Add("itemKind", Utils.EncodeNonAsciiCharacters(itemKind.ToString()));
        if (lives != 0) json.Add("lives", lives);
        json.Add("cellKind", Utils.EncodeNonAsciiCharacters(cellKind.ToString()));
        if (boolean) json.Add("boolean", boolean);
        return json;        
    }
}
