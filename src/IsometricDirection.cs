namespace ELRITRA
{
    /// <summary>
    /// The isometric face a flat shape is turned into: the top, the left or the right face of a box.
    /// </summary>
    public enum IsometricDirection
    {
        Top,
        Left,
        Right
    }
}
