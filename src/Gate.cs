/*
 * Describes a gate by its side, its position along that side and a section number, with JSON
 * conversion. GetShiftedCoords places the gate one cell outside the bounds of a board of given
 * size, FitCoords tests a coordinate against that spot, and GetRotation returns the rotation that
 * matches the side.
 */
using System;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class Gate
{
    public int coord;
    public int section;
    public GateSide side;

    public static Gate Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    /// <summary>
    /// The side falls back to Up when missing or unparseable; the parse error is logged, not
    /// thrown.
    /// </summary>
    public static Gate DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        Gate result = new Gate();
        result.coord = (int)source.GetLong("coord");
        result.section = (int)source.GetLong("section");
        result.side = GateSide.Up;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("side"));
            if (val != string.Empty)
            {
                result.side = (GateSide)Enum.Parse(typeof(GateSide), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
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
        if (coord != 0) json.Add("coord", coord);
        if (section != 0) json.Add("section", section);
        json.Add("side", Utils.EncodeNonAsciiCharacters(side.ToString()));
        return json;        
    }

    public bool FitCoords(int width, int height, int x, int y)
    {
        int shiftedRow, shiftedColumn;
        // The first output is the column and the second the row, matching x1 and y1 of
        // GetShiftedCoords.
        GetShiftedCoords(width, height, out shiftedColumn, out shiftedRow);

        return x == shiftedColumn && y == shiftedRow;
    }

    /// <summary>
    /// The gate lies one step beyond the edge: with width 8, height 9 and coord 3 the result is
    /// (3,-1) for Up, (8,3) for Right, (3,9) for Down and (-1,3) for Left.
    /// </summary>
    public void GetShiftedCoords(int width, int height, out int x1, out int y1)
    {
        switch (side)
        {
            case GateSide.Up:
                x1 = coord;
                y1 = -1;
                break;
            case GateSide.Right:
                x1 = width;
                y1 = coord;
                break;
            case GateSide.Down:
                x1 = coord;
                y1 = height;
                break;
            case GateSide.Left:
                x1 = -1;
                y1 = coord;
                break;
            default:
                // A side outside the four cases throws here, whereas GetRotation returns identity
                // for it.
                throw new ArgumentOutOfRangeException();
        }
    }
    
    public Quaternion GetRotation()
    {
        // Up and Down share the identity rotation; Right turns 90 degrees and Left -90 degrees
        // about the z axis.
        switch (side)
        {
            case GateSide.Up:
                return Quaternion.identity;
            case GateSide.Right:
                return Quaternion.Euler(0f, 0f, 90f);
            case GateSide.Down:
                return Quaternion.identity;
            case GateSide.Left:
                return Quaternion.Euler(0f, 0f, -90f);
            default:
                return Quaternion.identity;
        }
    }
}
