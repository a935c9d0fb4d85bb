/*
 * Supplies the setup values for one game variant: fixed feature switches, the lobby server address
 * taken from config with a built-in fallback, and factories that create or deserialize progress
 * and level configuration.
 */
using UnityEngine;

public class SetupCod : Setup
{
    public override bool mergeSaveFormats
    {
        get { return false; }
    }

    public override bool LegacyDeviceUniqueIdentifier
    {
        get
        {
            // True only when the configured skin name equals this exact string, compared
            // case-sensitively.
            string skin = The.config.skin;
            return skin == "ClashOfDiamonds";
        }
    }

    public override bool editorEnabled
    {
        get { return true; }
    }

    public override bool levelUpdatesEnabled
    {
        get { return true; }
    }

    public override string LobbyServerAddress
    {
        get
        {
            // A null or empty configured address falls back to the built-in default.
            if (!string.IsNullOrEmpty(The.config.lobbyServerAddress))
                return The.config.lobbyServerAddress;
            
            return "http://gdb.lobby.example:8080/cop/rest/";
        }
    }

    public override string LobbyServersUrl
    {
        get { return The.config.loadBalancerUrl; }
    }

    public override ProgressAbstract CreateDefaultSave()
    {
        return Progress.CreateDefaultSave();
    }

    public override ProgressAbstract DeserializeProgress(string json)
    {
        return Progress.Deserialize(json);
    }

    public override LevelConfigAbstract DeserializeLevelConfig(string json, GameObject go, out LevelConfigAbstract result)
    {
        // The LevelConfig component is added to the given object and filled from the JSON; the
        // component is returned, while the deserializer's own return value goes out through
        // result.
        LevelConfig levelConfig = go.AddComponent<LevelConfig>();
        result = LevelConfig.Deserialize(json, levelConfig);
        return levelConfig;
    }
}
