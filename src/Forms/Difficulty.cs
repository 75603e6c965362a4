namespace ElneNex.Forms
{
    /// <summary>
    /// Represents how many elements a guessing session uses.
    /// </summary>
    public enum Difficulty
    {
        Easy,
        Moderate,
        Hard
    }
}
