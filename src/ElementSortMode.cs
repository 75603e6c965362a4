namespace ElneNex
{
    /// <summary>
    /// Represents the order in which <see cref="Element.Serialize"/> writes elements.
    /// </summary>
    public enum ElementSortMode
    {
        /// <summary>
        /// The order given.
        /// </summary>
        None,
        AtomicNumber,
        Name
    }
}
