namespace ELRITRA
{
    /// <summary>
    /// The answer of YesNoYesToAllNoToAll.ShowMemoryDialog. YesNotChosen and NoNotChosen are a
    /// plain Yes or No for this item only; YesToAll and NoToAll are kept by the dialog and
    /// answer every later question on the same instance.
    /// </summary>
    public enum YNY2AllN2AllResult
    {
        YesNotChosen,
        NoNotChosen,
        YesToAll,
        NoToAll
    }
}
