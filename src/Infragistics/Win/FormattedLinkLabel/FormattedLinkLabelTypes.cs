/*
 * Declares the enums, delegates and interfaces used by the formatted link label and its editor.
 * These cover border sides, float and clear settings, line alignment, editor actions and editor
 * state, context menu items, event and property identifiers, and text break modes. Several of the
 * enums are flag sets whose All member is a precomputed union of chosen bits.
 * IFormattedLinkLabelOwner describes what an owner must supply for resolving appearance, handling
 * links and drawing text. ISupportDialog passes a Hashtable into a dialog and reads a Hashtable
 * back, keyed by the names in its nested ParameterNames class.
 */
using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.FormattedLinkLabel
{
    [Flags]
    public enum BorderSides : int
    {
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.BorderSides.None")]
        None = 0,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.BorderSides.Default")]
        Default = 1,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.BorderSides.Left")]
        Left = 2,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.BorderSides.Right")]
        Right = 4,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.BorderSides.Top")]
        Top = 8,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.BorderSides.Bottom")]
        Bottom = 16,
        /// <summary>
        /// All is 30 = Left 2 + Right 4 + Top 8 + Bottom 16. It therefore excludes Default (1), so
        /// All | Default is 31 and is not equal to All.
        /// </summary>
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.BorderSides.All")]
        All = 30,
    }

    /// <summary>
    /// Default (0) is a separate member from None (1), so a zeroed value reads as Default rather
    /// than as an explicit choice not to clear. FloatType follows the same pattern.
    /// </summary>
    public enum ClearFloatingElements : int
    {
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.ClearFloatingElements.Default")]
        Default = 0,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.ClearFloatingElements.None")]
        None = 1,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.ClearFloatingElements.Left")]
        Left = 2,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.ClearFloatingElements.Right")]
        Right = 3,
        [LocalizedDisplayName("DisplayName_Infragistics.Win.FormattedLinkLabel.ClearFloatingElements.All")]
        All = 4,
    }

    public delegate void EditStateChangedEventHandler(object sender, EditStateChangedEventArgs e);

    public enum EventIds : int
    {
        LinkClicked = 0,
        ParseError = 1,
        ValueChanged = 2,
        EditStateChanged = 3,
        [EditorBrowsable(EditorBrowsableState.Never)]
        LastEventId = 3,
    }

    public enum FloatType : int
    {
        Default = 0,
        None = 1,
        Left = 2,
        Right = 3,
    }

    /// <summary>
    /// These are the editor's actions, numbered 0 to 39. Moves, edits, clipboard and undo come
    /// first, then toggles, then explicit true and false setters for each font style.
    /// </summary>
    public enum FormattedLinkEditorAction : int
    {
        Left = 0,
        Right = 1,
        WordLeft = 2,
        WordRight = 3,
        Up = 4,
        Down = 5,
        LineBegin = 6,
        LineEnd = 7,
        DocumentBegin = 8,
        DocumentEnd = 9,
        Delete = 10,
        Backspace = 11,
        Copy = 12,
        Cut = 13,
        Paste = 14,
        Undo = 15,
        Redo = 16,
        InsertLineBreak = 17,
        ToggleBold = 18,
        ToggleItalics = 19,
        ToggleUnderline = 20,
        PageDown = 21,
        PageUp = 22,
        SelectAll = 23,
        CancelIMEComposition = 24,
        CompleteIMEComposition = 25,
        ToggleStrikeout = 26,
        ToggleSubscript = 27,
        ToggleSuperscript = 28,
        SetBoldTrue = 29,
        SetBoldFalse = 30,
        SetItalicsTrue = 31,
        SetItalicsFalse = 32,
        SetUnderlineTrue = 33,
        SetUnderlineFalse = 34,
        SetStrikeoutTrue = 35,
        SetStrikeoutFalse = 36,
        /// <summary>
        /// The Browsable and EditorBrowsable attributes keep this and the next two underline-style
        /// actions out of the property grid and mark them as advanced in IntelliSense.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        SetUnderlineStyleDouble = 37,
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        SetUnderlineStyleSingleAccounting = 38,
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        SetUnderlineStyleDoubleAccounting = 39,
    }

    /// <summary>
    /// These are independent bits that can be combined, for example Selected | CanUndo = 3. The
    /// enum has no zero member, so an empty state has no named value.
    /// </summary>
    [Flags]
    public enum FormattedLinkEditorState : int
    {
        Selected = 1,
        CanUndo = 2,
        CanRedo = 4,
    }

    [Flags]
    public enum FormattedTextMenuItems : int
    {
        None = 0,
        Default = 1,
        Cut = 2,
        Copy = 4,
        Paste = 8,
        Delete = 16,
        Undo = 32,
        Redo = 64,
        SelectAll = 128,
        Font = 256,
        Image = 512,
        Link = 1024,
        LineAlignment = 2048,
        Paragraph = 4096,
        Bold = 8192,
        Italics = 16384,
        Underline = 32768,
        SpellingSuggestions = 65536,
        Strikeout = 131072,
        Superscript = 262144,
        Subscript = 524288,
        /// <summary>
        /// SpellCheckerItems is an alias with the same value as SpellingSuggestions, 65536.
        /// </summary>
        SpellCheckerItems = SpellingSuggestions,
        /// <summary>
        /// Reserved is 15728640, which is bits 20 through 23. It sits above Subscript (bit 19), the
        /// highest named item.
        /// </summary>
        Reserved = 15728640,
        /// <summary>
        /// All is 16777214, which is every bit from 1 through 23. It covers each named item from
        /// Cut onward, plus the Reserved bits, but leaves out Default (bit 0). So All | Default is
        /// 16777215 and is not equal to All.
        /// </summary>
        All = 16777214,
    }

    /// <summary>
    /// This is what an owner supplies to the label. It resolves appearance through ref parameters,
    /// receives link clicks together with the mouse buttons, answers whether a link has been
    /// visited, and exposes the font, flags, image cache and base URL used for drawing.
    /// </summary>
    internal interface IFormattedLinkLabelOwner
    {
        void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info);
        void OnLinkClicked(NodeAnchor node, System.Windows.Forms.MouseButtons mouseButtons);
        bool IsLinkVisited(NodeAnchor node);
        System.Drawing.Font BaseFont { get; }
        bool IsEnabled { get; }
        bool AreLinksSupported { get; }
        GdiDrawStringFlags GdiDrawStringFlags { get; }
        ImageCache ImageCache { get; }
        DefaultableBoolean WrapText { get; }
        string BaseURL { get; }
        bool ShouldIncludeSpaceAfterParagraph { get; }
    }

    public interface IFormattedTextEditorDesignInfoBase
    {
        DefaultableInteger GetTextBaseLine();
    }

    internal interface IIMEHostControl
    {
        void OnRequestImeStartComposition();
    }

    internal interface IIMENativeWindow
    {
        bool CancelComposition();
        bool CompleteComposition();
        void SetEditor(FormattedLinkEditor editor);
        void VerifySelectionIsInComposition();
    }

    /// <summary>
    /// This is a single-method predicate over T, returning true when the item meets the criteria.
    /// </summary>
    internal interface IMeetsCriteria<T>
    {
        bool MeetsCriteria(T item);
    }

    /// <summary>
    /// Data goes into the dialog through the Initialize Hashtable and comes back through the Result
    /// Hashtable, with keys taken from ParameterNames. Dispose is declared directly on this
    /// interface rather than inherited from IDisposable.
    /// </summary>
    public interface ISupportDialog
    {
        void Initialize(System.Collections.Hashtable initializationData, EventHandler applyCallback);
        System.Collections.Hashtable Result { get; }
        void Dispose();
        System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner);

        /// <summary>
        /// The keys of the initialization data and of the result a dialog and its caller exchange.
        /// </summary>
        public static class ParameterNames
        {
            public const string SourceEditor = "SourceEditor";
            public const string PreviewVisible = "PreviewVisible";
            public const string AdvancedSettingsVisible = "AdvancedSettingsVisible";
            public const string DisplayTextVisible = "DisplayTextVisible";
            public const string Modified = "Modified";
            public const string Style = "Style";
            public const string ClearStyleAttributes = "ClearStyleAttributes";
            public const string WrapText = "WrapText";
            public const string URL = "URL";
            public const string ToolTipText = "ToolTipText";
            public const string DisplayText = "DisplayText";
            public const string AnchorTag = "AnchorTag";
            public const string Image = "Image";
            public const string ImageTag = "ImageTag";
            public const string Embedded = "Embedded";
        }
    }

    /// <summary>
    /// Both methods take the same three arguments, a link reference, the link text and a context
    /// object. An implementation can therefore record a link with AddToVisitedList and later match
    /// it in IsLinkVisited.
    /// </summary>
    public interface IVisitedLinksManager
    {
        void AddToVisitedList(string linkRef, string linkText, object context);
        bool IsLinkVisited(string linkRef, string linkText, object context);
    }

    /// <summary>
    /// Default is 0. Middle (6) is listed after the horizontal alignments.
    /// </summary>
    public enum LineAlignment : int
    {
        Default = 0,
        Left = 1,
        Center = 2,
        Right = 3,
        Justify = 4,
        Distributed = 5,
        Middle = 6,
    }

    public delegate void LinkClickedEventHandler(object sender, LinkClickedEventArgs e);

    /// <summary>
    /// This holds a single state per link, not a flag set.
    /// </summary>
    internal enum LinkState : int
    {
        None = 0,
        HotTracked = 1,
        Active = 2,
    }

    public delegate void ParseErrorEventHandler(object sender, ParseErrorEventArgs e);

    /// <summary>
    /// These are property identifiers numbered 0 to 22, one for each listed property.
    /// </summary>
    public enum PropertyIds : int
    {
        Appearance = 0,
        ActiveLinkAppearance = 1,
        HotTrackLinkAppearance = 2,
        LinkAppearance = 3,
        VisitedLinkAppearance = 4,
        AutoSize = 5,
        BorderStyle = 6,
        TreatValueAs = 7,
        Padding = 8,
        ShowTitleToolTips = 9,
        UnderlineLinks = 10,
        WrapText = 11,
        ReadOnly = 12,
        TextSmoothingMode = 13,
        ScrollBarDisplayStyle = 14,
        DisplayStyle = 15,
        ContextMenuItems = 16,
        AlwaysInEditMode = 17,
        HideSelection = 18,
        BaseURL = 19,
        SpellChecker = 20,
        ScrollBarLook = 21,
        TextSectionBreakMode = 22,
    }

    /// <summary>
    /// Default is 0 and is listed apart from the two explicit modes.
    /// </summary>
    public enum TextSectionBreakMode : int
    {
        Default = 0,
        Word = 1,
        OnlyWhenNecessary = 2,
    }
}
