/*
 * Describes a scripted test run: a score target, a time limit, a list of moves and a grid of
 * expected rows. DeserializeJson and SerializeJson convert the whole tree by delegating to
 * TestMove and TestRow, which in turn use Coords and TestCell.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class Test
{
    public int needScores;
    public List<TestMove> moves = new List<TestMove>();
    public List<TestRow> rows = new List<TestRow>();
    /// <summary>
    /// New instances start with a limit of 30, but DeserializeJson overwrites it from the JSON.
    /// </summary>
    public int timeLimit = 30;

    public static Test Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    public static Test DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        Test result = new Test();
        result.needScores = (int)source.GetLong("needScores");
        JSONArray movesJson = source.GetArray("moves");
        // When the array is absent, the empty list from the field initializer is kept; an entry
        // that gives no object becomes a null element, so positions are preserved.
        if (movesJson != null)
        {
            result.moves = new List<TestMove>();
            foreach (JSONValue val in movesJson)
            {
                TestMove o = TestMove.DeserializeJson(val.Obj);
                result.moves.Add(o);
            }
        }
        JSONArray rowsJson = source.GetArray("rows");
        if (rowsJson != null)
        {
            result.rows = new List<TestRow>();
            foreach (JSONValue val in rowsJson)
            {
                TestRow o = TestRow.DeserializeJson(val.Obj);
                result.rows.Add(o);
            }
        }
        result.timeLimit = (int)source.GetLong("timeLimit");
        return result;
    }

    public string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();
        if (needScores != 0) json.Add("needScores", needScores);
        if (moves != null)
        {
            JSONArray movesJson = new JSONArray();
            foreach (TestMove o in moves)
            {
                if (o != null)
                {
                    movesJson.Add(o.SerializeJson());
                }
                else
                {
                    // Null list elements are written as JSON null so element positions survive a
                    // round trip.
                    movesJson.Add(new JSONValue((JsonObject)null));
                }
            }
            json.Add("moves", movesJson);
        }
        if (rows != null)
        {
            JSONArray rowsJson = new JSONArray();
            foreach (TestRow o in rows)
            {
                if (o != null)
                {
                    rowsJson.Add(o.SerializeJson());
                }
                else
                {
                    rowsJson.Add(new JSONValue((JsonObject)null));
                }
            }
            json.Add("rows", rowsJson);
        }
        // A zero limit is left out on write.
        if (timeLimit != 0) json.Add("timeLimit", timeLimit);
        return json;        
    }

    public bool Exists()
    {
        // A test counts as present only when it has at least one move; rows alone are not enough.
        return moves.Count > 0;
    }
}
