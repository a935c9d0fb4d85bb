using UnityEngine;

public enum MusicTrackKind
{
    None,
    Map
}

/// <summary>
/// Tracks which music plays and which played before it.
/// </summary>
public static class Music
{
    public static MusicTrackKind current;
    public static MusicTrackKind previous;

    public static void Play(MusicTrackKind kind, bool loop)
    {
        previous = current;
        current = kind;
        Debug.Log("Music: " + kind + (loop ? " (loop)" : string.Empty));
    }

    public static void RestorePrevious()
    {
        Play(previous, true);
    }
}
