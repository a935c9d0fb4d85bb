/*
 * Escapes every character above 127 as backslash-u and four lower-case hex digits and turns such
 * escapes back into characters, so stored text stays ASCII. Null passes through both methods as
 * null.
 */
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// \uXXXX escapes for non-ASCII characters in stored strings.
/// </summary>
public static class Utils
{
    public static string EncodeNonAsciiCharacters(string value)
    {
        if (value == null)
        {
            return null;
        }
        StringBuilder sb = new StringBuilder();
        foreach (char c in value)
        {
            if (c > 127)
            {
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    public static string DecodeEncodedNonAsciiCharacters(string value)
    {
        if (value == null)
        {
            return null;
        }
        return Regex.Replace(value, @"\\u([0-9a-fA-F]{4})",
            m => ((char)int.Parse(m.Groups[1].Value, NumberStyles.HexNumber)).ToString());
    }
}
