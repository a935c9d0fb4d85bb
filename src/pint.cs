using System.Globalization;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// An int kept XOR-masked in memory. Its save form is eight hex digits of the value XOR a hash of
/// PintHelper's current member path, so a value only reads back under the path it was written at.
/// </summary>
public struct pint
{
    private static readonly System.Random random = new System.Random();

    private readonly int mask;
    private readonly int masked;

    private pint(int value)
    {
        mask = random.Next(int.MinValue, int.MaxValue);
        masked = value ^ mask;
    }

    public static implicit operator int(pint value)
    {
        return value.masked ^ value.mask;
    }

    public static implicit operator pint(int value)
    {
        return new pint(value);
    }

    public string EncryptForSave()
    {
        return ((int)this ^ PathKey()).ToString("x8", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads the save form, or a plain JSON number.
    /// </summary>
    public static pint Parse(JSONValue source)
    {
        string text = source.Str;
        if (text == null)
        {
            return (int)source.Number;
        }
        int encrypted;
        if (int.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out encrypted))
        {
            return encrypted ^ PathKey();
        }
        Debug.LogError("Wrong pint format: " + text);
        return 0;
    }

    private static int PathKey()
    {
        uint hash = 2166136261;
        foreach (char c in PintHelper.CurrentPath())
        {
            hash = (hash ^ c) * 16777619;
        }
        return (int)hash;
    }
}
