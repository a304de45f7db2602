namespace Infragistics.Win.UltraWinSpellChecker
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The text a spell checker checks as an editor shows it (as its implementer, the formatted
    /// text editor's spell checker target, declares it): the text and its selection, where its
    /// characters are drawn (so errors can be marked), which character is under a point or first
    /// visible, replacing and undoing, and the events that tell the checker to look again (the
    /// text changed, the control painted, the text scrolled).
    /// </summary>
    public interface ISpellCheckTarget
    {
        string Text { get; }
        int GetBaselineOffsetAtCharIndex(int characterPosition);
        int GetCharWidth(int characterPosition);
        Point GetPointFromCharIndex(int characterPosition);
        int GetCharIndexFromPoint(Point location);
        int GetFirstVisibleCharIndex();

        event EventHandler ControlPaint;
        event ScrolledEventHandler Scrolled;
        event EventHandler TextChanged;

        void BeginUpdate();
        void EndUpdate();
        void EnsureCharacterInView(int characterPosition);
        void Replace(int startIndex, int length, string newText);
        void Undo();

        bool CanUndo { get; }
        Control Control { get; }
        bool IsUpdating { get; }
        Point Offset { get; }
        string SelectedText { get; set; }
        int SelectionLength { get; set; }
        int SelectionStart { get; set; }
        Size Size { get; }
        bool DrawsErrors { get; }
    }
}
