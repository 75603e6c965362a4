namespace ElneNex.Drawing
{
    /// <summary>
    /// Represents a direction of rotation.
    /// </summary>
    public enum Rotation
    {
        None = 0,
        Clockwise = 1,
        CounterClockwise = 2
    }
}
