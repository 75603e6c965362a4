namespace ElneNex.Forms
{
    /// <summary>
    /// Represents what a guessing session asks for: PresentAcronym shows a name and offers symbols,
    /// PresentElement shows a symbol and offers names.
    /// </summary>
    public enum GussingGameType
    {
        PresentAcronym,
        PresentElement
    }
}
