/*
 * GameStart's Awake puts a SetupCod into The.setup; subclasses supply read-only flags and server
 * addresses, and build a default save or read saves and level configs from JSON strings.
 */
using UnityEngine;

/// <summary>
/// Per-game settings and the factories for its save and level formats.
/// </summary>
public abstract class Setup
{
    public abstract bool mergeSaveFormats { get; }
    public abstract bool LegacyDeviceUniqueIdentifier { get; }
    public abstract bool editorEnabled { get; }
    public abstract bool levelUpdatesEnabled { get; }
    public abstract string LobbyServerAddress { get; }
    public abstract string LobbyServersUrl { get; }

    public abstract ProgressAbstract CreateDefaultSave();
    public abstract ProgressAbstract DeserializeProgress(string json);
    /// <summary>
    /// Yields a level config twice, as the return value and through result, built from the JSON and
    /// the given GameObject.
    /// </summary>
    public abstract LevelConfigAbstract DeserializeLevelConfig(string json, GameObject go, out LevelConfigAbstract result);
}
