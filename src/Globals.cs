namespace ELRITRA
{
    /// <summary>
    /// Gives every part of the add-in the running add-in, set when the add-in starts.
    /// </summary>
    public static class Globals
    {
        public static ThisAddIn ThisAddIn { get; internal set; }
    }
}
