namespace com.syvoto.globallocalization
{
    /// <summary>
    /// Looks up the text to show for a key. The site ships no translations, so the key itself is
    /// the text shown.
    /// </summary>
    public static class LocalizationManager
    {
        public static string GetLocalizedText(string text)
        {
            return text;
        }
    }
}
