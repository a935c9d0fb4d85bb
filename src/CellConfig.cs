/*
 * Describes the starting setup of one board cell: whether it exists and is passable, its start
 * item and color, its cell kind, and extras such as cage, collector, teleport, gravity, generator,
 * walls and checkpoint. DeserializeJson and SerializeJson map these to and from JSON, writing
 * enums as names and leaving out false flags and zero numbers. Clear resets the cell's content to
 * an empty normal cell, and SetDefault builds on Clear to give an available cell with a normal
 * candy of random color. The query methods derive jelly and teleport state from the cell kind, the
 * start item and the teleport.
 */
using System;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class CellConfig
{
    public const int ColorOffset = 1;

    public bool isAvalable;
    /// <summary>
    /// Starts true for new instances, but DeserializeJson overwrites it from the JSON.
    /// </summary>
    public bool isPassable = true;

    public ItemKind startItem;
    public ColorKind startColor;

    public CellKind cellKind;
    public bool cage;
    public bool collector;
    public TeleportConfig teleport;
    public SpellKind bonusBooster;
    public GravityDirection gravity;
    public GeneratorState generator;

    public int lives;

    public bool wall;
    public bool wallHorizontal;
    public bool changeling;

    public int checkpoint;

    public static CellConfig Deserialize(String s)
    {
        JsonObject json = JsonObject.Parse(s);
        return DeserializeJson(json);
    }

    /// <summary>
    /// Each enum field below follows one pattern: assign the default, decode the string, parse only
    /// when it is non-empty, and on a parse error log it and keep the default.
    /// </summary>
    public static CellConfig DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        CellConfig result = new CellConfig();
        result.isAvalable = source.GetBoolean("isAvalable");
        result.isPassable = source.GetBoolean("isPassable");
        result.startItem = ItemKind.None;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("startItem"));
            if (val != string.Empty)
            {
                result.startItem = (ItemKind)Enum.Parse(typeof(ItemKind), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        // An absent or unknown color falls back to Random, the same value Clear uses.
        result.startColor = ColorKind.Random;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("startColor"));
            if (val != string.Empty)
            {
                result.startColor = (ColorKind)Enum.Parse(typeof(ColorKind), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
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
        result.cage = source.GetBoolean("cage");
        result.collector = source.GetBoolean("collector");
        // Teleport stays null when the key is missing, and TeleportEnabled reads null as disabled.
        JsonObject teleportJson = source.GetObject("teleport");
        if (teleportJson != null)
        {
            result.teleport = TeleportConfig.DeserializeJson(teleportJson);
        }
        result.bonusBooster = SpellKind.None;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("bonusBooster"));
            if (val != string.Empty)
            {
                result.bonusBooster = (SpellKind)Enum.Parse(typeof(SpellKind), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        // Gravity falls back to Down when the value is absent or cannot be parsed.
        result.gravity = GravityDirection.Down;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("gravity"));
            if (val != string.Empty)
            {
                result.gravity = (GravityDirection)Enum.Parse(typeof(GravityDirection), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        result.generator = GeneratorState.Default;
        try
        {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("generator"));
            if (val != string.Empty)
            {
                result.generator = (GeneratorState)Enum.Parse(typeof(GeneratorState), val);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        // Lives and checkpoint are read as longs and narrowed to int.
        result.lives = (int)source.GetLong("lives");
        result.wall = source.GetBoolean("wall");
        result.wallHorizontal = source.GetBoolean("wallHorizontal");
        result.changeling = source.GetBoolean("changeling");
        result.checkpoint = (int)source.GetLong("checkpoint");
        return result;
    }

    public string Serialize()
    {
        return SerializeJson().ToString();
    }

    /// <summary>
    /// Booleans are written only when true and counts only when non-zero, while every enum is
    /// written by name even at its default.
    /// </summary>
    public JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();
        if (isAvalable) json.Add("isAvalable", isAvalable);
        if (isPassable) json.Add("isPassable", isPassable);
        json.Add("startItem", Utils.EncodeNonAsciiCharacters(startItem.ToString()));
        json.Add("startColor", Utils.EncodeNonAsciiCharacters(startColor.ToString()));
        json.Add("cellKind", Utils.EncodeNonAsciiCharacters(cellKind.ToString()));
        if (cage) json.Add("cage", cage);
        if (collector) json.Add("collector", collector);
        if (teleport != null) json.Add("teleport", teleport.SerializeJson());
        json.Add("bonusBooster", Utils.EncodeNonAsciiCharacters(bonusBooster.ToString()));
        json.Add("gravity", Utils.EncodeNonAsciiCharacters(gravity.ToString()));
        json.Add("generator", Utils.EncodeNonAsciiCharacters(generator.ToString()));
        if (lives != 0) json.Add("lives", lives);
        if (wall) json.Add("wall", wall);
        if (wallHorizontal) json.Add("wallHorizontal", wallHorizontal);
        if (changeling) json.Add("changeling", changeling);
        if (checkpoint != 0) json.Add("checkpoint", checkpoint);
        return json;        
    }

    /// <summary>
    /// Resets content to an empty normal cell and drops the teleport by setting it to null;
    /// isAvalable, isPassable, lives and checkpoint are left as they were.
    /// </summary>
    public void Clear()
    {
		cage = false;
		collector = false;
        teleport = null;
		cellKind = CellKind.Normal;
        startItem = ItemKind.None;
        startColor = ColorKind.Random;
        if (teleport != null)
        {
            teleport.Disable();
        }
        bonusBooster = SpellKind.None;
        gravity = GravityDirection.Down;
		generator = GeneratorState.Default;
		wall = false;
		wallHorizontal = false;
        changeling = false;
    }

    public void SetDefault()
    {
        // Clear runs first so every extra is removed before the cell is marked available with a
        // normal candy of random color.
        Clear();
        isAvalable = true;
        cellKind = CellKind.Normal;
        startItem = ItemKind.Normal;
        startColor = ColorKind.Random;
    }

    public bool TeleportEnabled()
    {
        // A missing teleport counts as disabled, so callers need no null check.
        return teleport != null && teleport.Enabled();
    }

    public bool IsCellOverCandy()
    {
        // Returns false regardless of the cell's contents.
        return false;
    }

    public bool IsJellyOverCandy()
    {
        // True only for MovingJelly; the numbered jelly kinds return false here.
        return cellKind == CellKind.MovingJelly;
    }

    public bool IsJellyInvisible()
    {
        // True when a jelly of level 1 to 4 sits under a chocolate, chocolate generator, creme of
        // any level or cake start item; for example Jelly2 with Creme3 gives true, while Jelly2
        // with Normal gives false.
        return (cellKind == CellKind.Jelly1 ||
                cellKind == CellKind.Jelly2 ||
                cellKind == CellKind.Jelly3 ||
                cellKind == CellKind.Jelly4) &&
                (startItem == ItemKind.Chocolate || 
                 startItem == ItemKind.ChocolateGenerator ||
                 startItem == ItemKind.Creme1 ||
                 startItem == ItemKind.Creme2 ||
                 startItem == ItemKind.Creme3 ||
                 startItem == ItemKind.Creme4 ||
                 startItem == ItemKind.Cake);
    }
}
