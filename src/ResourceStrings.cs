namespace ResourceStrings
{
    /// <summary>
    /// The program's hidden strings. Their table is not part of this source, so each lookup gives
    /// the placeholder "[n]" for its number n.
    /// </summary>
    public static class StringTable
    {
        public static string GetString(int n)
        {
            return "[" + n + "]";
        }
    }
}
