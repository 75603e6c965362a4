namespace ElneNex.Forms
{
    /// <summary>
    /// Represents what a guessing session presents: a symbol to name, or an element to give the
    /// symbol of.
    /// </summary>
    public enum GussingGameType
    {
        PresentAcronym,
        PresentElement
    }
}
