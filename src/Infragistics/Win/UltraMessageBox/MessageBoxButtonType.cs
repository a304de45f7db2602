namespace Infragistics.Win.UltraMessageBox
{
    /// <summary>
    /// The buttons of a message box. Each value is the id of the button's caption in the string table of user32.dll,
    /// from which the captions are loaded.
    /// </summary>
    public enum MessageBoxButtonType
    {
        OK = 800,
        CANCEL = 801,
        ABORT = 802,
        RETRY = 803,
        IGNORE = 804,
        YES = 805,
        NO = 806,
        HELP = 808,
    }
}
