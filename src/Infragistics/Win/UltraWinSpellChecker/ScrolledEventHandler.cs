namespace Infragistics.Win.UltraWinSpellChecker
{
    /// <summary>
    /// Handles the Scrolled event of a spell check target.
    /// </summary>
    public delegate void ScrolledEventHandler(object sender, ScrolledEventArgs e);
}
