namespace Infragistics.Win.UltraWinSpellChecker
{
    using System;
    using System.Drawing;

    /// <summary>
    /// The text a spell checker checks as it is shown by an editor: the text, where its characters
    /// are drawn (so errors can be marked), which character is under a point or first visible,
    /// and the events that tell the checker to look again (the text changed, the control painted,
    /// the text scrolled).
    /// </summary>
    public interface ISpellCheckTarget
    {
    }
}
