namespace SpreadFooting.MessageWindows
{
    /// <summary>
    /// Codes that DisplayMessage and ClosingMessage return from whichBtnClick
    /// </summary>
    public enum DMessageButtons
    {
        YesBtn = 1,
        NoBtn = 2,
        CancelBtn = 3
    }
}
