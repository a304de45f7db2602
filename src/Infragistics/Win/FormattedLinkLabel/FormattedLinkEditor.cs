namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinScrollBar;

    /// <summary>
    /// The embeddable editor of formatted text: it shows its owner's value as formatted text (read
    /// as <see cref="TreatValueAs"/> says, see <see cref="ParsedFormattedTextValue"/>) with its
    /// links, and edits it in place. In edit mode the element being edited holds the edit state
    /// (<see cref="EditInfo"/>), a system caret follows the drawn one, and the control's IME window
    /// messages reach the editor.
    /// </summary>
    public class FormattedLinkEditor : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase
    {
        #region AccessibleTextManager

        /// <summary>
        /// Makes sure a control that hosts formatted text editor elements has its window handle, so
        /// accessibility clients can read the text through it.
        /// </summary>
        internal static class AccessibleTextManager
        {
            internal static void VerifyNativeWindowWasCreated(Control control)
            {
                if (null != control && !control.IsHandleCreated && !control.IsDisposed)
                {
                    IntPtr handle = control.Handle;
                }
            }
        }

        #endregion AccessibleTextManager

        #region IMEInfo class

        /// <summary>
        /// The state of an IME composition in the editor: whether one is in progress and whether
        /// part of it still waits to be converted.
        /// </summary>
        internal class IMEInfo
        {
            internal bool IsInComposition;
            internal bool IsConversionPending;
        }

        #endregion IMEInfo class

        #region Member Variables

        // The links clicked in any formatted text editor or label of the application.
        private static VisitedLinksCollection visitedLinks;

        // Whether an IME composition is edited in place (in the text) rather than in the IME's
        // own window. Off while only single paragraphs are edited reliably.
        private static bool enableInPlaceIMEEditing = false;

        private TreatValueAs treatValueAs = TreatValueAs.FormattedText;
        private TextSmoothingMode textSmoothingMode = TextSmoothingMode.Default;
        private DefaultableBoolean showTitleToolTips = DefaultableBoolean.Default;
        private ScrollBarDisplayStyle scrollBarDisplayStyle = ScrollBarDisplayStyle.Automatic;
        private FormattedTextMenuItems contextMenuItems = FormattedTextMenuItems.Default;
        private UnderlineLink underlineLinks = UnderlineLink.Default;
        private KeyActionMappings keyActionMappings;
        private bool hideSelection = true;
        private bool shouldIncludeSpaceAfterParagraph = true;
        private string baseURL;
        private IVisitedLinksManager visitedLinksManager;
        private TextSectionBreakMode textSectionBreakMode = TextSectionBreakMode.Default;

        private EditorCaretManager caretManager;
        private FormattedTextEditInfo editInfo;
        private IIMENativeWindow imeNativeWindow;
        private IMEInfo currentIMEInfo = new IMEInfo();

        // The element whose formatted text element is handling a mouse down, and where; its
        // embeddable element does not raise the mouse down a second time.
        internal EmbeddableUIElementBase processingMouseDownOnFormattedTextElem;

        /// <summary>True for the read-only display of formatted text, which does not enter edit mode.</summary>
        private bool isReadOnly;
        internal Point processingMouseDownOnFormattedTextElem_MousePoint;

        #endregion Member Variables

        #region Constructor(s)

        public FormattedLinkEditor()
            : this(null)
        {
        }

        public FormattedLinkEditor(EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner)
        {
            this.caretManager = new EditorCaretManager(this);
        }

        /// <summary>
        /// An editor of formatted text (<paramref name="isEditable"/> true) or a read-only display of it, as the
        /// link label uses it: a read-only editor does not enter edit mode.
        /// </summary>
        public FormattedLinkEditor(bool isEditable)
            : this(isEditable, null)
        {
        }

        /// <summary>
        /// An editor of formatted text or a read-only display of it (see <see cref="FormattedLinkEditor(bool)"/>),
        /// with its default owner.
        /// </summary>
        public FormattedLinkEditor(bool isEditable, EmbeddableEditorOwnerBase defaultOwner)
            : this(defaultOwner)
        {
            this.isReadOnly = !isEditable;
        }

        #endregion Constructor(s)

        #region Events

        /// <summary>
        /// Raised when the edit state (caret, selection, value) changes in edit mode.
        /// </summary>
        public event EditStateChangedEventHandler EditStateChanged;

        /// <summary>
        /// Raised when a link of the shown text is clicked, before it is opened.
        /// </summary>
        public event LinkClickedEventHandler LinkClicked;

        /// <summary>
        /// Raised when the owner's value does not read as the formatted text it is taken for; the
        /// handler may give another value or another <see cref="TreatValueAs"/> to read instead.
        /// </summary>
        public event ParseErrorEventHandler ParseError;

        #endregion Events

        #region Static Properties

        /// <summary>
        /// The links visited through any formatted text editor (unless an editor has its own
        /// <see cref="VisitedLinksManager"/>).
        /// </summary>
        public static VisitedLinksCollection VisitedLinks
        {
            get
            {
                if (visitedLinks == null)
                    visitedLinks = new VisitedLinksCollection();
                return visitedLinks;
            }
        }

        internal static bool EnableInPlaceIMEEditing
        {
            get { return enableInPlaceIMEEditing; }
            set { enableInPlaceIMEEditing = value; }
        }

        #endregion Static Properties

        #region Properties

        /// <summary>
        /// How the owner's value is read: as formatted text (the default), as one link, or as
        /// formatted text when it reads as such.
        /// </summary>
        public TreatValueAs TreatValueAs
        {
            get { return this.treatValueAs; }
            set { this.treatValueAs = value; }
        }

        /// <summary>
        /// How the text is smoothed where its nodes set nothing.
        /// </summary>
        public TextSmoothingMode TextSmoothingMode
        {
            get { return this.textSmoothingMode; }
            set { this.textSmoothingMode = value; }
        }

        /// <summary>
        /// Whether the titles of the nodes show as tool tips (Default: they do).
        /// </summary>
        public DefaultableBoolean ShowTitleToolTips
        {
            get { return this.showTitleToolTips; }
            set { this.showTitleToolTips = value; }
        }

        /// <summary>
        /// When links are underlined (Default: as the link appearances say).
        /// </summary>
        public UnderlineLink UnderlineLinks
        {
            get { return this.underlineLinks; }
            set { this.underlineLinks = value; }
        }

        /// <summary>
        /// Where a section of text may break onto the next line.
        /// </summary>
        public TextSectionBreakMode TextSectionBreakMode
        {
            get { return this.textSectionBreakMode; }
            set { this.textSectionBreakMode = value; }
        }

        /// <summary>
        /// The keys of the editor and the actions they invoke.
        /// </summary>
        public KeyActionMappings KeyActionMappings
        {
            get
            {
                if (this.keyActionMappings == null)
                    this.keyActionMappings = new KeyActionMappings();

                return this.keyActionMappings;
            }
        }

        /// <summary>
        /// When the element shows scroll bars.
        /// </summary>
        public ScrollBarDisplayStyle ScrollBarDisplayStyle
        {
            get { return this.scrollBarDisplayStyle; }
            set { this.scrollBarDisplayStyle = value; }
        }

        /// <summary>
        /// The items of the editor's context menu (Default: clipboard, undo and select all).
        /// </summary>
        public FormattedTextMenuItems ContextMenuItems
        {
            get { return this.contextMenuItems; }
            set { this.contextMenuItems = value; }
        }

        /// <summary>
        /// Whether the selection is hidden while the editor does not have the focus.
        /// </summary>
        public bool HideSelection
        {
            get { return this.hideSelection; }
            set { this.hideSelection = value; }
        }

        /// <summary>
        /// Whether an empty line separates paragraphs (an owner such as a label may turn it off).
        /// </summary>
        public bool ShouldIncludeSpaceAfterParagraph
        {
            get { return this.shouldIncludeSpaceAfterParagraph; }
            set { this.shouldIncludeSpaceAfterParagraph = value; }
        }

        /// <summary>
        /// The address relative links and images are resolved against.
        /// </summary>
        public string BaseURL
        {
            get { return this.baseURL; }
            set { this.baseURL = value; }
        }

        /// <summary>
        /// Keeps the visited links of this editor; null for the shared <see cref="VisitedLinks"/>.
        /// </summary>
        public IVisitedLinksManager VisitedLinksManager
        {
            get { return this.visitedLinksManager; }
            set { this.visitedLinksManager = value; }
        }

        internal IVisitedLinksManager VisitedLinksManagerResolved
        {
            get { return this.visitedLinksManager != null ? this.visitedLinksManager : VisitedLinks; }
        }

        /// <summary>
        /// The edit state of the element in edit mode; null when not editing.
        /// </summary>
        public FormattedTextEditInfo EditInfo
        {
            get { return this.editInfo; }
        }

        /// <summary>
        /// The edit state flags of the element in edit mode (none when not editing).
        /// </summary>
        public FormattedLinkEditorState CurrentState
        {
            get { return this.editInfo != null ? this.editInfo.CurrentState : 0; }
        }

        /// <summary>
        /// Performs an action on the value being edited; false when not editing or when the
        /// action does not apply.
        /// </summary>
        public bool PerformAction(FormattedLinkEditorAction actionCode, bool shift, bool control)
        {
            return this.editInfo != null && this.editInfo.PerformAction(actionCode, shift, control);
        }

        /// <summary>
        /// The plain text (raw) or the markup of the value being edited (empty when not editing).
        /// </summary>
        public string GetText(bool raw)
        {
            ParsedFormattedTextValue value = this.editInfo != null ? this.editInfo.Value : null;
            return value != null ? value.GetText(raw) : string.Empty;
        }

        internal EditorCaretManager CaretManagerInstance
        {
            get { return this.caretManager; }
        }

        internal IMEInfo CurrentIMEInfo
        {
            get { return this.currentIMEInfo; }
        }

        /// <summary>
        /// The IME window of the control being edited in; it is told which editor it serves.
        /// </summary>
        internal IIMENativeWindow IMENativeWindow
        {
            get { return this.imeNativeWindow; }
            set
            {
                if (this.imeNativeWindow == value)
                    return;

                if (this.imeNativeWindow != null)
                    this.imeNativeWindow.SetEditor(null);

                this.imeNativeWindow = value;

                if (this.imeNativeWindow != null)
                    this.imeNativeWindow.SetEditor(this);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Raises <see cref="EditStateChanged"/>.
        /// </summary>
        protected internal virtual void OnEditStateChanged(EditStateChangedEventArgs e)
        {
            if (this.EditStateChanged != null)
                this.EditStateChanged(this, e);
        }

        /// <summary>
        /// Raises <see cref="LinkClicked"/>.
        /// </summary>
        protected internal virtual void OnLinkClicked(LinkClickedEventArgs e)
        {
            if (this.LinkClicked != null)
                this.LinkClicked(this, e);
        }

        /// <summary>
        /// Adds the owner's border widths and twice its padding to <paramref name="paddingMargin"/>
        /// (the room the element's content loses on both sides together).
        /// </summary>
        internal void AdjustForBorderAndPadding(EmbeddableEditorOwnerBase owner, object ownerContext, ref Size paddingMargin)
        {
            if (owner == null)
                return;

            UIElementBorderStyle borderStyle;
            if (owner.GetBorderStyle(ownerContext, out borderStyle))
            {
                UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths(borderStyle, Border3DSide.All);
                paddingMargin.Width += borders.Left + borders.Right;
                paddingMargin.Height += borders.Top + borders.Bottom;
            }

            Size padding;
            if (owner.GetPadding(ownerContext, out padding))
            {
                paddingMargin.Width += 2 * padding.Width;
                paddingMargin.Height += 2 * padding.Height;
            }
        }

        /// <summary>
        /// The owner's value as formatted text: a parsed value as it is, anything else as its
        /// text read as <see cref="TreatValueAs"/> says (formatted text that does not read as
        /// such shows as plain text).
        /// </summary>
        internal ParsedFormattedTextValue ParseValue(object value)
        {
            return this.ParseValue(value, null, null);
        }

        /// <summary>
        /// The owner's value as formatted text (see <see cref="ParseValue(object)"/>); a value that
        /// does not read raises <see cref="ParseError"/> with the owner's context first, and the
        /// value and reading its handler gives are read instead.
        /// </summary>
        internal ParsedFormattedTextValue ParseValue(object value, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            ParsedFormattedTextValue parsed = value as ParsedFormattedTextValue;
            if (parsed != null)
                return parsed;

            Exception error;
            parsed = ParseValue(value, this.treatValueAs, out error);

            if (error != null && this.ParseError != null)
            {
                ParseErrorEventArgs e = new ParseErrorEventArgs(value, this.treatValueAs, error, ownerContext);
                this.ParseError(this, e);

                if (e.Value is ParsedFormattedTextValue)
                    return (ParsedFormattedTextValue)e.Value;

                parsed = ParseValue(e.Value, e.TreatValueAs, out error);
                value = e.Value;
            }

            if (parsed == null)
                parsed = ParsedFormattedTextValue.Parse(value == null || value is DBNull ? string.Empty : value.ToString(), ParsedFormattedTextValue.ValueType.Raw, out error);

            return parsed;
        }

        private static ParsedFormattedTextValue ParseValue(object value, TreatValueAs treatValueAs, out Exception error)
        {
            ParsedFormattedTextValue parsed;
            string text = value == null || value is DBNull ? string.Empty : value.ToString();

            switch (treatValueAs)
            {
                case TreatValueAs.URL:
                    {
                        string escaped = Parser.EscapeText(text);
                        parsed = ParsedFormattedTextValue.ParseFormattedText(
                            string.Format("<a href=\"{0}\">{0}</a>", escaped), out error);
                        break;
                    }
                case TreatValueAs.Auto:
                    parsed = ParsedFormattedTextValue.Parse(text, ParsedFormattedTextValue.ValueType.AutoDetect, out error);
                    break;
                default:
                    parsed = ParsedFormattedTextValue.Parse(text, ParsedFormattedTextValue.ValueType.FormattedText, out error);
                    break;
            }

            return parsed;
        }

        /// <summary>
        /// The distance from the top of the element to the baseline of its first line of text; 0
        /// when it shows no text.
        /// </summary>
        internal int GetTextBaseLine(FormattedLinkEmbeddableUIElement element)
        {
            TextSectionUIElement textElement = element == null ? null : element.GetDescendant(typeof(TextSectionUIElement)) as TextSectionUIElement;
            if (textElement == null)
                return 0;

            return textElement.Rect.Y - element.Rect.Y + textElement.GetTextBaseLine();
        }

        #endregion Methods

        #region Base overrides

        /// <summary>
        /// The edited value: its markup, or the parsed value itself when the owner keeps parsed
        /// values.
        /// </summary>
        protected override object GetEditorValue()
        {
            if (this.editInfo == null || this.editInfo.Value == null)
                return null;

            EmbeddableUIElementBase element = this.ElementBeingEdited;
            if (element != null && element.Owner != null &&
                typeof(ParsedFormattedTextValue) == element.Owner.GetDataType(element.OwnerContext))
                return this.editInfo.Value.Clone();

            return this.editInfo.Value.GetText(false);
        }

        public override bool CanEditType(Type type)
        {
            return type == typeof(string) || type == typeof(ParsedFormattedTextValue);
        }

        /// <summary>
        /// Any value renders, as its text.
        /// </summary>
        public override bool CanRenderType(Type type)
        {
            return true;
        }

        /// <summary>
        /// The text of the editor can be selected (and a system caret follows the drawn one).
        /// </summary>
        public override bool SupportsSelectableText
        {
            get { return true; }
        }

        /// <summary>
        /// The start of the selection in edit mode (0 otherwise).
        /// </summary>
        public override int SelectionStart
        {
            get { return this.editInfo != null ? this.editInfo.SelectionStart : 0; }
            set
            {
                if (this.editInfo != null)
                    this.editInfo.SelectionStart = value;
            }
        }

        /// <summary>
        /// The length of the selection in edit mode (0 otherwise).
        /// </summary>
        public override int SelectionLength
        {
            get { return this.editInfo != null ? this.editInfo.SelectionLength : 0; }
            set
            {
                if (this.editInfo != null)
                    this.editInfo.SelectionLength = value;
            }
        }

        public override Type GetEmbeddableElementType()
        {
            return typeof(FormattedLinkEmbeddableUIElement);
        }

        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            // the element in edit mode keeps its edit state, so it is always reused
            if (null != previousElement && (this.ElementBeingEdited == previousElement
                || (previousElement.Parent == parentElement && previousElement.GetType() == typeof(FormattedLinkEmbeddableUIElement))))
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }

            return new FormattedLinkEmbeddableUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            FormattedLinkEditor result = new FormattedLinkEditor(defaultOwner);
            result.InitializeFrom(this);

            return result;
        }

        protected override void InitializeFrom(EmbeddableEditorBase source)
        {
            base.InitializeFrom(source);

            FormattedLinkEditor editor = source as FormattedLinkEditor;

            if (null == editor)
                return;

            this.treatValueAs = editor.treatValueAs;
            this.textSmoothingMode = editor.textSmoothingMode;
            this.showTitleToolTips = editor.showTitleToolTips;
            this.underlineLinks = editor.underlineLinks;
            this.scrollBarDisplayStyle = editor.scrollBarDisplayStyle;
            this.contextMenuItems = editor.contextMenuItems;
            this.hideSelection = editor.hideSelection;
            this.shouldIncludeSpaceAfterParagraph = editor.shouldIncludeSpaceAfterParagraph;
            this.baseURL = editor.baseURL;
            this.visitedLinksManager = editor.visitedLinksManager;
            this.isReadOnly = editor.isReadOnly;
            this.textSectionBreakMode = editor.textSectionBreakMode;
        }

        /// <summary>
        /// A read-only editor refuses edit mode.
        /// </summary>
        protected override void OnBeforeEnterEditMode(ref bool cancel)
        {
            if (this.isReadOnly)
                cancel = true;

            base.OnBeforeEnterEditMode(ref cancel);
        }

        /// <summary>
        /// Sets up the edit state of the element being edited and connects the control's IME
        /// window before the caret is shown.
        /// </summary>
        protected override void OnAfterEnterEditMode()
        {
            FormattedLinkEmbeddableUIElement element = this.ElementBeingEdited as FormattedLinkEmbeddableUIElement;
            if (element != null)
            {
                this.currentIMEInfo = new IMEInfo();
                this.editInfo = new FormattedTextEditInfo(element);
                IMENativeWindowManager.OnEnterEditMode(this);
                element.DirtyChildElements();
            }

            base.OnAfterEnterEditMode();
        }

        /// <summary>
        /// Ends the edit state and disconnects the IME window.
        /// </summary>
        protected override void OnAfterExitEditMode()
        {
            FormattedTextEditInfo oldEditInfo = this.editInfo;
            this.editInfo = null;

            IMENativeWindowManager.OnExitEditMode(this);

            if (oldEditInfo != null)
                oldEditInfo.Dispose();

            base.OnAfterExitEditMode();
        }

        protected override void OnDispose()
        {
            if (null != this.caretManager)
            {
                this.caretManager.Dispose();
                this.caretManager = null;
            }

            base.OnDispose();
        }

        #endregion Base overrides
    }
}
