/*
 * One row of expected cells in a test grid, serialized as a JSON object with a cells array, and
 * built either empty or filled with blank cells.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class TestRow
{
    public List<TestCell> cells = new List<TestCell>();

    /// <summary>
    /// Used by DeserializeJson; the row starts with the initializer's empty list.
    /// </summary>
    public TestRow()
    {
    }

    /// <summary>
    /// Fills the row with maxColumnCount blank cells whose fields hold their type defaults; a count
    /// of zero or less gives an empty row.
    /// </summary>
    public TestRow(int rowNumber, int maxColumnCount)
    {
        cells = new List<TestCell>();
        for (int column = 0; column < maxColumnCount; column++)
        {
            cells.Add(new TestCell());
        }
    }

    public static TestRow Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    public static TestRow DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        TestRow result = new TestRow();
        JSONArray cellsJson = source.GetArray("cells");
        // Without a cells array the row keeps its empty list; each entry goes through TestCell,
        // and null results are kept in place.
        if (cellsJson != null)
        {
            result.cells = new List<TestCell>();
            foreach (JSONValue val in cellsJson)
            {
                TestCell o = TestCell.DeserializeJson(val.Obj);
                result.cells.Add(o);
            }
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
        if (cells != null)
        {
            JSONArray cellsJson = new JSONArray();
            foreach (TestCell o in cells)
            {
                if (o != null)
                {
                    cellsJson.Add(o.SerializeJson());
                }
                else
                {
                    // Null cells become JSON null so column positions are preserved.
                    cellsJson.Add(new JSONValue((JsonObject)null));
                }
            }
            json.Add("cells", cellsJson);
        }
        return json;        
    }
}
