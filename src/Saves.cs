/*
 * Keeps the loaded save in current and its text in PlayerPrefs under one key, leaving parsing and
 * the default save to The.setup. CheckProgress deletes stored text that no longer parses.
 * LoadSaveOrCreateNew fills current and writes a default when nothing loads. Save needs current
 * set first.
 */
using UnityEngine;

/// <summary>
/// The player's save, kept in PlayerPrefs under one key.
/// </summary>
public static class Saves
{
    private const string Key = "progress";

    public static ProgressAbstract current;

    public static void CheckProgress()
    {
        if (PlayerPrefs.HasKey(Key) && The.setup.DeserializeProgress(PlayerPrefs.GetString(Key)) == null)
        {
            Debug.LogWarning("Dropping a save that no longer parses");
            PlayerPrefs.DeleteKey(Key);
        }
    }

    public static void LoadSaveOrCreateNew()
    {
        current = PlayerPrefs.HasKey(Key) ? The.setup.DeserializeProgress(PlayerPrefs.GetString(Key)) : null;
        if (current == null)
        {
            current = The.setup.CreateDefaultSave();
            Save();
        }
    }

    public static void Save()
    {
        PlayerPrefs.SetString(Key, current.Serialize());
        PlayerPrefs.Save();
    }
}
