public static class LanguageUtils
{
    /// <summary>
    /// The singular text for one, else the key + "Plural" text when the localization has it.
    /// </summary>
    public static string GetUnits(int count, string key)
    {
        if (count != 1 && Localization.Exists(key + "Plural"))
        {
            return Localization.Get(key + "Plural");
        }
        return Localization.Get(key);
    }
}
