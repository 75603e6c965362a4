namespace ElneNex
{
    /// <summary>
    /// Represents the group (family) an element belongs to.
    /// </summary>
    public enum ElementGroup
    {
        /// <summary>
        /// No group.
        /// </summary>
        None = 0,
        Actinide,
        AlkaliMetal,
        AlkalineEarthMetal,
        Halogen,
        Lanthanide,
        Metalloid,
        NobleGas,
        OtherNonmetal,
        PostTransitionMetal,
        TransitionMetal
    }
}
