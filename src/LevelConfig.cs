/*
 * Reads a level from JSON text into an existing LevelConfig using the Boomlagoon JSON parser.
 * Deserialize parses the text and passes the object to DeserializeJson. That method copies width
 * and height, and rebuilds the cells, candy weights and gates lists from their arrays through each
 * element type's own DeserializeJson. It replaces the test only when the JSON has one.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// Board size, cells, candy weights, gates and the automated test of one level.
/// </summary>
public class LevelConfig : LevelConfigAbstract
{
    public int width;
    public int height;
    public List<CellConfig> cells = new List<CellConfig>();
    public List<CandyWeight> candyWeights = new List<CandyWeight>();
    public List<Gate> gates = new List<Gate>();
    public Test test;

    public static LevelConfig Deserialize(String s, LevelConfig into)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json, into);
    }

    /// <summary>
    /// Fills result; lists missing from the JSON keep their current content.
    /// </summary>
    public static LevelConfig DeserializeJson(JsonObject source, LevelConfig result)
    {
        // A null source returns null and leaves result as it was.
        if (source == null)
        {
            return null;
        }

        // The cast keeps only the low 32 bits of a long outside the int range.
        result.width = (int)source.GetLong("width");
        result.height = (int)source.GetLong("height");
        JSONArray cellsJson = source.GetArray("cells");
        if (cellsJson != null)
        {
            // A new list is assigned rather than the old one being cleared, so any list taken from
            // this object earlier keeps its old content.
            result.cells = new List<CellConfig>();
            foreach (JSONValue val in cellsJson)
            {
                result.cells.Add(CellConfig.DeserializeJson(val.Obj));
            }
        }
        JSONArray candyWeightsJson = source.GetArray("candyWeights");
        if (candyWeightsJson != null)
        {
            result.candyWeights = new List<CandyWeight>();
            foreach (JSONValue val in candyWeightsJson)
            {
                result.candyWeights.Add(CandyWeight.DeserializeJson(val.Obj));
            }
        }
        JSONArray gatesJson = source.GetArray("gates");
        if (gatesJson != null)
        {
            result.gates = new List<Gate>();
            foreach (JSONValue val in gatesJson)
            {
                result.gates.Add(Gate.DeserializeJson(val.Obj));
            }
        }
        // With no test object, the previous test stays, so reusing one LevelConfig for a second
        // level can carry the first level's test over.
        JsonObject testJson = source.GetObject("test");
        if (testJson != null)
        {
            result.test = Test.DeserializeJson(testJson);
        }
        return result;
    }
}
