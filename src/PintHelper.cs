using System.Collections.Generic;

/// <summary>
/// The names of the members being read or written, outermost first; their path keys pint's save form.
/// </summary>
public static class PintHelper
{
    private static readonly List<string> memberNames = new List<string>();

    public static void PushMemberName(string name)
    {
        memberNames.Add(name);
    }

    public static void PopMemberName()
    {
        memberNames.RemoveAt(memberNames.Count - 1);
    }

    public static string CurrentPath()
    {
        return string.Join(".", memberNames);
    }
}
