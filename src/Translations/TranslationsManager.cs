namespace FileShredder.Translations
{
    /// <summary>
    /// The program has only its English texts: a text is its own translation, with each written
    /// "\n" turned into a line break.
    /// </summary>
    public static class TranslationsManager
    {
        public static string GetTranslation(string text)
        {
            return text.Replace("\\n", "\n");
        }
    }
}
