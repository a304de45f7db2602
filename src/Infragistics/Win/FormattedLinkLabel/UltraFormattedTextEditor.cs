/*
 * Hosts a formatted-text editor in a control that, by default, stays in edit mode from creation
 * and through losing focus. Most settings, such as context menu items, hidden selection and
 * section break mode, live on the inner editor and are copied to an external link editor when
 * there is one; display style, read-only and the spell checker are kept in fields here. On first
 * handle creation a nested native window subclasses the handle and answers standard edit-control
 * messages for selection, lines, clearing and character format from EditInfo. Reading EditInfo can
 * enter edit mode first, so every such message may switch the control into editing before it is
 * answered.
 */
namespace Infragistics.Win.FormattedLinkLabel
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.Design;
    using Infragistics.Win.Misc;
    using Infragistics.Win.Misc.CommonControls;
    using Infragistics.Win.UltraWinSpellChecker;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using NativeWindowMethods = Infragistics.Win.Misc.NativeWindowMethods;
    using Utilities = Infragistics.Win.Utilities;

    /// <summary>
    /// Licence validation runs in the constructor through the licence provider named here, and the
    /// designer type is bound by its full name as a string, so renaming that type breaks
    /// design-time support without a compile error.
    /// </summary>
    [LicenseProvider(typeof(UltraLicenseProvider)), ComponentTypeName("UltraFormattedTextEditor"), ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraFormattedTextEditor.png"), Designer("Infragistics.Win.FormattedLinkLabel.Design.UltraFormattedTextEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"), LocalizedDescription("LD_UltraFormattedTextEditor")]
    public class UltraFormattedTextEditor : UltraFormattedTextEditorBase, IUltraLicensedComponent
    {
        /// <summary>
        /// A private object used only as a key into the Events list; its identity, not its value,
        /// keeps these handlers apart from every other event stored there.
        /// </summary>
        private static readonly object EVENT_EDITSTATECHANGED = new object();
        private const bool DEFAULT_ALWAYS_IN_EDIT_MODE = true;
        /// <summary>
        /// Starts true, so OnCreateControl enters edit mode as soon as the control exists and
        /// OnLeave keeps it there; only the internal AlwaysInEditMode setter changes it.
        /// </summary>
        private bool alwaysInEditMode = true;
        /// <summary>
        /// False by default, which matches the DefaultValue(false) on ReadOnly, so the designer
        /// writes the property only when it is true.
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// Stays null when the licence file is missing, or when the validated licence is not an
        /// UltraLicense; the explicit interface property returns it as is.
        /// </summary>
        private UltraLicense license;
        /// <summary>
        /// Starts at the enum's zero value, which ShouldSerializeDisplayStyle treats as nothing to
        /// write.
        /// </summary>
        private EmbeddableElementDisplayStyle displayStyle;
        /// <summary>
        /// Only a reference is held; the setter tells a newly set checker about edit mode if
        /// editing is already under way.
        /// </summary>
        private IUltraSpellChecker spellChecker;
        /// <summary>
        /// Matches ResetHideSelection and ShouldSerializeHideSelection, which both treat true as
        /// the default.
        /// </summary>
        private const bool DEFAULT_HIDE_SELECTION = true;
        /// <summary>
        /// Holds the window subclasser built by CreateSubclasserUnsafe; it is typed as object and
        /// set once per first handle creation.
        /// </summary>
        private object nativeWindow;
        /// <summary>
        /// ShouldSerializeTextSectionBreakMode checks against the enum's zero value, while
        /// ResetTextSectionBreakMode assigns Default.
        /// </summary>
        private const TextSectionBreakMode DEFAULT_TEXTSECTIONBREAKMODE = TextSectionBreakMode.Default;

        /// <summary>
        /// A missing licence file is swallowed, so construction still succeeds and the licence
        /// stays null.
        /// </summary>
        public UltraFormattedTextEditor()
        {
            try
            {
                // The as-cast leaves the field null rather than throwing if the validated licence
                // is of another type; any exception other than a missing file still escapes the
                // constructor.
                this.license = LicenseManager.Validate(typeof(UltraFormattedTextEditor), this) as UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Handlers are kept in the component's Events list under a private key, so adding or
        /// removing the same delegate goes through that shared list.
        /// </summary>
        [LocalizedDescription("LD_FormattedLinkEditor_E_EditStateChanged")]
        public event EditStateChangedEventHandler EditStateChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_EDITSTATECHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_EDITSTATECHANGED, value);
            }
        }

        /// <summary>
        /// Forwards through EditInfo, whose getter may first enter edit mode; EndUndoTransaction
        /// forwards the closing call to the same EditInfo, so both ends reach one editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void BeginUndoTransaction(bool takeUndoSnapshot)
        {
            this.EditInfo.BeginUndoTransaction(takeUndoSnapshot);
        }

        /// <summary>
        /// Overrides the base factory; the owner is built with this control as its argument, tying
        /// the embedded editor to this instance.
        /// </summary>
        protected override EmbeddableEditorOwnerBase CreateEditorOwner()
        {
            return new FormattedTextEditorOwnerInfo(this);
        }

        /// <summary>
        /// The role carries the formatted text editor component type, which the style lookups in
        /// DisplayStyleResolved read back through ComponentRole.
        /// </summary>
        protected override ComponentRole CreateComponentRole()
        {
            return new MiscControlRole(this, StyleUtils.ComponentType.UltraFormattedTextEditor);
        }

        /// <summary>
        /// UIElement casts ControlUIElement back to FormattedTextEditorControlUIElement, so this
        /// factory must keep returning that type or the cast fails at run time.
        /// </summary>
        internal override FormattedTextEditorControlUIElementBase CreateControlUIElement()
        {
            return new FormattedTextEditorControlUIElement(this);
        }

        /// <summary>
        /// Pairs with BeginUndoTransaction; it also reads EditInfo, so with AlwaysInEditMode on it
        /// may enter edit mode before ending the transaction.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndUndoTransaction(bool storeUndoSnapshot)
        {
            this.EditInfo.EndUndoTransaction(storeUndoSnapshot);
        }

        /// <summary>
        /// Returns without action when there is no editor; OnLeave calls it only when
        /// AlwaysInEditMode is off.
        /// </summary>
        internal void ExitEditMode()
        {
            if (this.Editor != null)
            {
                this.Editor.ExitEditMode(false, true);
            }
        }

        /// <summary>
        /// Only EditStateChanged is handled here; every other id goes to the base. The cast throws
        /// if the arguments for that id are not EditStateChangedEventArgs.
        /// </summary>
        internal override void FireControlSpecificEvent(EventIds eventId, EventArgs e)
        {
            if (eventId == EventIds.EditStateChanged)
            {
                this.OnEditStateChanged((EditStateChangedEventArgs) e);
            }
            else
            {
                base.FireControlSpecificEvent(eventId, e);
            }
        }

        /// <summary>
        /// Subclassing needs unmanaged-code permission; if the permission is refused, the control
        /// works without answering the edit-control messages.
        /// </summary>
        private void CreateSubclasser()
        {
            try
            {
                SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                // The assertion is made only when Utilities.CanAssert allows it, and it lasts for
                // this method's frame, so it covers the native window constructor reached through
                // CreateSubclasserUnsafe.
                if (Utilities.CanAssert)
                {
                    permission.Assert();
                }
                this.CreateSubclasserUnsafe();
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        /// <summary>
        /// The native window either assigns the handle at once or waits for HandleCreated, as its
        /// constructor decides.
        /// </summary>
        private void CreateSubclasserUnsafe()
        {
            this.nativeWindow = new UltraFormattedTextEditorNativeWindow(this);
        }

        /// <summary>
        /// Enters edit mode only when not already in it, and never while disposing, disposed or in
        /// the designer.
        /// </summary>
        private void EnsureInEditMode()
        {
            // Short-circuit order matters: when there is no internal editor, IsInEditMode is never
            // read.
            if (!this.HasInternalEditor || !this.Editor.IsInEditMode)
            {
                if (!(this.Disposing || (this.IsDisposed || this.DesignMode)))
                {
                    // The editor is given the control element's EditorElement to edit in, so the
                    // UI element must be available by the time edit mode is entered.
                    this.Editor.EnterEditMode(this.UIElement.EditorElement);
                }
            }
        }

        protected override void OnCreateControl()
        {
            // The base runs first, so creation is complete before edit mode is entered; with
            // AlwaysInEditMode off the control stays out of edit mode until it gets focus.
            base.OnCreateControl();
            if (this.AlwaysInEditMode)
            {
                this.EnsureInEditMode();
            }
        }

        /// <summary>
        /// Edit mode is entered before base.OnEnter, so Enter handlers already see an active
        /// editor.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            this.EnsureInEditMode();
            base.OnEnter(e);
        }

        /// <summary>
        /// Reads the delegate list stored under the private key; it is null when no handler was
        /// added, and then nothing is raised. Overrides must call this base to keep raising the
        /// event.
        /// </summary>
        protected virtual void OnEditStateChanged(EditStateChangedEventArgs e)
        {
            EditStateChangedEventHandler handler = (EditStateChangedEventHandler) this.Events[EVENT_EDITSTATECHANGED];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The subclasser is built only on the first handle creation; on a handle recreation the
        /// existing native window is reused.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            if (!this.RecreatingHandle)
            {
                // Inside OnHandleCreated the handle already exists, so the native window assigns
                // it directly instead of waiting for the HandleCreated event; that is why this
                // runs before the base call.
                this.CreateSubclasser();
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// With AlwaysInEditMode on, leaving focus keeps the editor in edit mode.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            if (!this.AlwaysInEditMode)
            {
                // ExitEditMode checks for a null editor itself, so this is reached even before any
                // editor exists.
                this.ExitEditMode();
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// Compares against the first enum member, which Reset treats as Default.
        /// </summary>
        protected bool ShouldSerializeDisplayStyle()
        {
            return this.displayStyle != 0;
        }

        public void ResetDisplayStyle()
        {
            // Goes through the setter, so the ideal size, element, style cache and change notice
            // all update as for any other assignment.
            this.DisplayStyle = EmbeddableElementDisplayStyle.Default;
        }

        /// <summary>
        /// HideSelection defaults to true, so only false is written out.
        /// </summary>
        protected bool ShouldSerializeHideSelection()
        {
            return !this.HideSelection;
        }

        public void ResetHideSelection()
        {
            // Goes through the setter, so an external link editor is updated as well.
            this.HideSelection = true;
        }

        /// <summary>
        /// Reads the value from the inner editor, so it is written only when the editor's items
        /// differ from Default.
        /// </summary>
        protected bool ShouldSerializeContextMenuItems()
        {
            return FormattedTextMenuItems.Default != this.ContextMenuItems;
        }

        public void ResetContextMenuItems()
        {
            // Assigning through the setter keeps an external link editor in step with the inner
            // one.
            this.ContextMenuItems = FormattedTextMenuItems.Default;
        }

        protected bool ShouldSerializeTextSectionBreakMode()
        {
            // Reads through the property, which returns the inner editor's value; only a non-zero
            // enum value is written.
            return this.TextSectionBreakMode != 0;
        }

        public void ResetTextSectionBreakMode()
        {
            // Uses the setter, so the external link editor, if any, is reset too and a change
            // notice is raised.
            this.TextSectionBreakMode = TextSectionBreakMode.Default;
        }

        internal bool AlwaysInEditMode
        {
            get
            {
                return this.alwaysInEditMode;
            }
            // Turning the flag on enters edit mode at once; turning it off does not leave edit
            // mode until the next Leave.
            set
            {
                // Assigning the current value does nothing and raises no change notice.
                if (this.alwaysInEditMode != value)
                {
                    this.alwaysInEditMode = value;
                    if (this.alwaysInEditMode)
                    {
                        this.EnsureInEditMode();
                    }
                    // The notice is raised after edit mode has been entered, so listeners see the
                    // new state in place.
                    this.NotifyPropChange(PropertyIds.AlwaysInEditMode);
                }
            }
        }

        /// <summary>
        /// With a theme whose element alpha is not transparent, the border is forced to Solid;
        /// otherwise the base resolution applies.
        /// </summary>
        internal override UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                if (this.ThemesBeingUsed)
                {
                    // Only ThemedElementAlpha is requested; ResolveAppearance fills data and takes
                    // the flags by reference.
                    AppearanceData data = new AppearanceData();
                    AppearancePropFlags requestedProps = AppearancePropFlags.ThemedElementAlpha;
                    UltraFormattedTextEditor editor = this;
                    AppearanceBase hasAppearance;
                    if (this.HasAppearance)
                    {
                        hasAppearance = this.Appearance;
                    }
                    else
                    {
                        hasAppearance = null;
                    }
                    StyleUtils.ResolveAppearance(editor, hasAppearance, StyleUtils.Role.UltraFormattedTextEditor, RoleState.Normal, ref data, ref requestedProps);
                    // Any alpha other than Transparent gives a solid border, for example an opaque
                    // themed element; a transparent one falls to the base resolution.
                    if (data.ThemedElementAlpha != Alpha.Transparent)
                    {
                        return UIElementBorderStyle.Solid;
                    }
                }
                return base.BorderStyleResolved;
            }
        }

        /// <summary>
        /// Null when the constructor could not find a licence file.
        /// </summary>
        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }

        internal bool ThemesBeingUsed
        {
            get
            {
                // All three conditions must hold, tested left to right; only then does the
                // application's control theming decide, and otherwise themes count as unused.
                if ((base.UseOsThemesResolved && XPThemes.ThemesSupported) && XPThemes.IsThemeActive)
                {
                    return XPThemes.AppControlsThemeThemed;
                }
                return false;
            }
        }

        /// <summary>
        /// Reports the local ReadOnly flag to the base class rather than any setting on the editor.
        /// </summary>
        internal override bool IsReadOnly
        {
            get
            {
                return this.ReadOnly;
            }
        }

        /// <summary>
        /// The resolved style is cached; the DisplayStyle setter clears that cache so a change is
        /// seen on the next read.
        /// </summary>
        internal EmbeddableElementDisplayStyle DisplayStyleResolved
        {
            get
            {
                object obj2;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.DisplayStyle, out obj2))
                {
                    // On a cache miss the value is worked out from the role's view style, the
                    // DisplayStyle property and the Default and Standard values, then stored; the
                    // cast below expects the cache to hold a boxed display style.
                    obj2 = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.DisplayStyle, AppStyling.StyleUtilities.ViewStyleToEditorDisplayStyle(this.ComponentRole), this.DisplayStyle, EmbeddableElementDisplayStyle.Default, EmbeddableElementDisplayStyle.Standard);
                }
                return (EmbeddableElementDisplayStyle) obj2;
            }
        }

        internal override Infragistics.Win.UltraWinScrollBar.ScrollBarDisplayStyle DefaultScrollBarDisplayStyle
        {
            get
            {
                // Scroll bars appear only when needed unless the base's settings say otherwise.
                return Infragistics.Win.UltraWinScrollBar.ScrollBarDisplayStyle.Automatic;
            }
        }

        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                // 0xa4 is 164 pixels wide; the height comes from the base default.
                return new System.Drawing.Size(0xa4, base.DefaultSize.Height);
            }
        }

        protected override bool SupportsFormattedLinkEditor
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The value lives on the inner editor, so Editor must exist whenever this is read; the
        /// flags editor lets the designer pick several items and return to the default.
        /// </summary>
        [Editor(typeof(DefaultableFlagsEnumerationUITypeEditor), typeof(UITypeEditor)), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraFormattedTextEditor_P_ContextMenuItems")]
        public Infragistics.Win.FormattedLinkLabel.FormattedTextMenuItems ContextMenuItems
        {
            get
            {
                return this.Editor.ContextMenuItems;
            }
            // The external link editor, when present, is kept in step so both editors show the
            // same menu items.
            set
            {
                // Compares through the getter, so assigning the editor's current value is a no-op
                // with no notice.
                if (this.ContextMenuItems != value)
                {
                    this.Editor.ContextMenuItems = value;
                    if (this.HasExternalEditor)
                    {
                        this.ExternalLinkEditor.ContextMenuItems = value;
                    }
                    this.NotifyPropChange(PropertyIds.ContextMenuItems);
                }
            }
        }

        /// <summary>
        /// Kept in a local field, not on the editor, and read through DisplayStyleResolved for
        /// drawing.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedTextEditor_P_DisplayStyle"), LocalizedCategory("LC_Appearance")]
        public EmbeddableElementDisplayStyle DisplayStyle
        {
            get
            {
                return this.displayStyle;
            }
            set
            {
                if (value != this.displayStyle)
                {
                    this.displayStyle = value;
                    // The order matters: the ideal size is redone, the element is marked for
                    // repaint, the style cache is cleared so DisplayStyleResolved picks up the new
                    // value, and only then is the change announced.
                    this.SetIdealSizeHelper();
                    this.DirtyElement();
                    StyleUtils.DirtyCachedPropertyVals(this);
                    this.NotifyPropChange(PropertyIds.DisplayStyle);
                }
            }
        }

        /// <summary>
        /// Stored only on the inner editor; true by default, as ResetHideSelection shows.
        /// </summary>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_FormattedLinkEditor_P_HideSelection")]
        public bool HideSelection
        {
            get
            {
                return this.Editor.HideSelection;
            }
            set
            {
                // Equal values are ignored; a change is copied to the external link editor when
                // one exists.
                if (this.HideSelection != value)
                {
                    this.Editor.HideSelection = value;
                    if (this.HasExternalEditor)
                    {
                        this.ExternalLinkEditor.HideSelection = value;
                    }
                    this.NotifyPropChange(PropertyIds.HideSelection);
                }
            }
        }

        /// <summary>
        /// Unlike EditInfo, reading this never enters edit mode; it is false whenever there is no
        /// internal editor.
        /// </summary>
        [Browsable(false)]
        public bool IsInEditMode
        {
            get
            {
                if (this.HasInternalEditor)
                {
                    return this.InternalEditor.IsInEditMode;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the editor's own mappings object, so changes made through it act on the editor
        /// directly; it is hidden from code serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Infragistics.Win.FormattedLinkLabel.KeyActionMappings KeyActionMappings
        {
            get
            {
                return this.Editor.KeyActionMappings;
            }
        }

        /// <summary>
        /// Changing it does not touch the editor; the element is only marked for repaint and the
        /// change announced, and IsReadOnly reports it to the base.
        /// </summary>
        [LocalizedCategory("LC_Behavior"), DefaultValue(false), LocalizedDescription("LD_UltraFormattedTextEditor_P_ReadOnly")]
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                if (this.readOnly != value)
                {
                    this.readOnly = value;
                    this.DirtyElement();
                    this.NotifyPropChange(PropertyIds.ReadOnly);
                }
            }
        }

        /// <summary>
        /// A checker assigned while already in edit mode is told about edit mode at once, since it
        /// would otherwise miss the earlier enter.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedTextEditor_P_SpellChecker"), LocalizedCategory("LC_Behavior"), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public IUltraSpellChecker SpellChecker
        {
            get
            {
                return this.spellChecker;
            }
            set
            {
                if (value != this.spellChecker)
                {
                    this.spellChecker = value;
                    // The edit state is read from Editor directly, not through EditInfo, so
                    // assigning a checker never starts edit mode by itself; a null checker or
                    // missing editor skips the notice.
                    if ((this.spellChecker != null) && (this.Editor != null))
                    {
                        if (this.Editor.IsInEditMode)
                        {
                            this.spellChecker.OnEnterEditMode(this.Editor);
                        }
                    }
                    this.NotifyPropChange(PropertyIds.SpellChecker);
                }
            }
        }

        /// <summary>
        /// Stored on the inner editor and copied to an external link editor, like ContextMenuItems
        /// and HideSelection.
        /// </summary>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_FormattedLinkEditor_P_TextSectionBreakMode")]
        public TextSectionBreakMode TextSectionBreakMode
        {
            get
            {
                return this.Editor.TextSectionBreakMode;
            }
            set
            {
                // Comparing through the getter makes an unchanged assignment a no-op with no
                // notice.
                if (this.TextSectionBreakMode != value)
                {
                    this.Editor.TextSectionBreakMode = value;
                    if (this.HasExternalEditor)
                    {
                        this.ExternalLinkEditor.TextSectionBreakMode = value;
                    }
                    this.NotifyPropChange(PropertyIds.TextSectionBreakMode);
                }
            }
        }

        /// <summary>
        /// A hard cast of the base's control element; it yields null when that element is null and
        /// throws if it is another type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public FormattedTextEditorControlUIElement UIElement
        {
            get
            {
                return (FormattedTextEditorControlUIElement) this.ControlUIElement;
            }
        }

        /// <summary>
        /// Returns the editor's state directly; unlike EditInfo it does not enter edit mode first.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorState CurrentState
        {
            get
            {
                return this.Editor.CurrentState;
            }
        }

        /// <summary>
        /// Always null; it exists only so the designer can show an about dialog through the
        /// attached editor.
        /// </summary>
        [DesignOnly(true), LocalizedCategory("LC_Design"), Editor(typeof(AboutDialogEditor), typeof(UITypeEditor)), LocalizedDescription("LD_UltraFormattedTextEditor_P_About"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), ParenthesizePropertyName(true)]
        public object About
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Reading EditInfo can enter edit mode as a side effect when AlwaysInEditMode is on; the
        /// native message handlers rely on that.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Infragistics.Win.FormattedLinkLabel.FormattedTextEditInfo EditInfo
        {
            get
            {
                if (this.AlwaysInEditMode)
                {
                    this.EnsureInEditMode();
                }
                return this.Editor.EditInfo;
            }
        }

        /// <summary>
        /// Subclasses the control's window to answer standard edit-control messages from the
        /// formatted text model.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode), SecurityPermission(SecurityAction.InheritanceDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        private class UltraFormattedTextEditorNativeWindow : NativeWindow
        {
            /// <summary>
            /// Bits for the format's dwMask field: a set bit says the matching field or effect in
            /// the struct holds a reported value.
            /// </summary>
            private const int CFM_BOLD = 0x1;
            private const int CFM_ITALIC = 0x2;
            private const int CFM_UNDERLINE = 0x4;
            private const int CFM_STRIKEOUT = 0x8;
            private const int CFM_PROTECTED = 0x10;
            private const int CFM_LINK = 0x20;
            private const int CFM_SMALLCAPS = 0x40;
            private const int CFM_ALLCAPS = 0x80;
            private const int CFM_HIDDEN = 0x100;
            private const int CFM_OUTLINE = 0x200;
            private const int CFM_SHADOW = 0x400;
            private const int CFM_EMBOSS = 0x800;
            private const int CFM_IMPRINT = 0x1000;
            private const int CFM_DISABLED = 0x2000;
            private const int CFM_REVISED = 0x4000;
            private const int CFM_REVAUTHOR = 0x8000;
            /// <summary>
            /// This one spans two bits, so IsMaskPropFlagSet counts it as set only when both bits
            /// are present.
            /// </summary>
            private const int CFM_SUBSCRIPT_SUPERSCRIPT = 0x30000;
            private const int CFM_ANIMATION = 0x40000;
            private const int CFM_STYLE = 0x80000;
            private const int CFM_KERNING = 0x100000;
            private const int CFM_SPACING = 0x200000;
            private const int CFM_WEIGHT = 0x400000;
            private const int CFM_UNDERLINETYPE = 0x800000;
            private const int CFM_LCID = 0x2000000;
            private const int CFM_BACKCOLOR = 0x4000000;
            private const int CFM_CHARSET = 0x8000000;
            private const int CFM_OFFSET = 0x10000000;
            private const int CFM_FACE = 0x20000000;
            private const int CFM_COLOR = 0x40000000;
            /// <summary>
            /// The literal is above int.MaxValue, so unchecked turns it into a negative int with
            /// only the top bit set; the or and and-not mask operations still treat it as one bit.
            /// </summary>
            private const int CFM_SIZE = unchecked((int) 0x80000000);

            /// <summary>
            /// Bits for dwEffects; an effect is meaningful only when its mask bit is set. Most
            /// share their value with the matching mask bit, which GetEffectsFlag relies on.
            /// </summary>
            private const int CFE_BOLD = 0x1;
            private const int CFE_ITALIC = 0x2;
            private const int CFE_UNDERLINE = 0x4;
            private const int CFE_STRIKEOUT = 0x8;
            private const int CFE_DISABLED = 0x2000;
            private const int CFE_SUPERSCRIPT = 0x20000;
            private const int CFE_AUTOBACKCOLOR = 0x4000000;
            private const int CFE_AUTOCOLOR = 0x40000000;

            /// <summary>
            /// The two struct sizes let GetCharFormat tell from cbSize whether the caller passed
            /// the short or the extended format.
            /// </summary>
            private static readonly int charFormatSize = Marshal.SizeOf(typeof(NativeWindowMethods.CHARFORMAT));
            /// <summary>
            /// Also the buffer size for marshalling and the upper bound on the bytes copied to or
            /// from the caller.
            /// </summary>
            private static readonly int charFormat2Size = Marshal.SizeOf(typeof(NativeWindowMethods.CHARFORMAT2));

            /// <summary>
            /// The control whose EditInfo, UI element and font answer every handled message.
            /// </summary>
            private UltraFormattedTextEditor control;

            /// <summary>
            /// If the handle does not exist yet, assignment waits for HandleCreated; the handler
            /// detaches itself after one use.
            /// </summary>
            internal UltraFormattedTextEditorNativeWindow(UltraFormattedTextEditor control)
            {
                this.control = control;
                if (control.IsHandleCreated)
                {
                    this.AssignHandle(control.Handle);
                    return;
                }
                control.HandleCreated += new EventHandler(this.control_HandleCreated);
            }

            /// <summary>
            /// Enum.IsDefined needs the boxed int to match the enum's underlying type; unknown
            /// numbers skip the switch and go to the default handling at the end.
            /// </summary>
            protected override void WndProc(ref Message msg)
            {
                // Messages outside the known enum go straight to the default handling.
                if (Enum.IsDefined(typeof(NativeWindowMethods.WindowMessages), msg.Msg))
                {
                    switch ((NativeWindowMethods.WindowMessages) msg.Msg)
                    {
                        case NativeWindowMethods.WindowMessages.EM_GETSEL:
                        {
                            // Each EditInfo read may enter edit mode first when AlwaysInEditMode
                            // is on. The end is start plus length, so start 4 with length 3 gives
                            // end 7.
                            int selectionStart = this.control.EditInfo.SelectionStart;
                            int selectionEnd = selectionStart + this.control.EditInfo.SelectionLength;
                            // Both pointers are optional; each one given receives its value, and
                            // the packed result is returned either way.
                            if (msg.WParam != IntPtr.Zero)
                            {
                                Marshal.WriteInt32(msg.WParam, selectionStart);
                            }
                            if (msg.LParam != IntPtr.Zero)
                            {
                                Marshal.WriteInt32(msg.LParam, selectionEnd);
                            }
                            // Packs start into the low word and end into the high word; for
                            // example start 5 and end 12 give 5 + (12 << 16) = 786437. Values
                            // above 65535 do not fit their word.
                            msg.Result = new IntPtr(selectionStart + (selectionEnd << 16));
                            return;
                        }
                        case NativeWindowMethods.WindowMessages.EM_SETSEL:
                        {
                            int start = 0;
                            int end = 0;
                            if (msg.WParam != IntPtr.Zero)
                            {
                                // ToInt64 then a cast keeps the low 32 bits, so a -1 passed as
                                // wParam still reads as -1 on 64-bit systems.
                                start = (int) msg.WParam.ToInt64();
                            }
                            if (msg.LParam != IntPtr.Zero)
                            {
                                end = (int) msg.LParam.ToInt64();
                            }
                            // Start 0 with end -1 selects all; start -1 clears the selection
                            // length.
                            if ((start == 0) && (end == -1))
                            {
                                this.control.EditInfo.SelectAll();
                                return;
                            }
                            // The selection start stays where it is and only the length drops to
                            // 0, leaving a caret.
                            if (start == -1)
                            {
                                this.control.EditInfo.SelectionLength = 0;
                                return;
                            }
                            // A backwards range is swapped, so start 9 and end 3 select 3 with
                            // length 6.
                            if (start > end)
                            {
                                int temp = start;
                                start = end;
                                end = temp;
                            }
                            // The start is set before the length so the length counts from the new
                            // start; start 3 and end 9 give length 6.
                            this.control.EditInfo.SelectionStart = start;
                            this.control.EditInfo.SelectionLength = end - start;
                            return;
                        }
                        case NativeWindowMethods.WindowMessages.EM_GETLINECOUNT:
                            // Answered and returned here, so the native control never counts lines
                            // itself.
                            msg.Result = new IntPtr(this.control.EditInfo.GetLineCount());
                            return;
                        case NativeWindowMethods.WindowMessages.EM_LINEFROMCHAR:
                        {
                            // -1 asks for the line holding the current selection start.
                            int charIndex = (int) msg.WParam.ToInt64();
                            if (charIndex == -1)
                            {
                                charIndex = this.control.EditInfo.SelectionStart;
                            }
                            // Negative line numbers are clamped to 0.
                            int lineNumber = Math.Max(this.control.EditInfo.GetLineNumber(charIndex), 0);
                            msg.Result = new IntPtr(lineNumber);
                            return;
                        }
                        case NativeWindowMethods.WindowMessages.EM_GETFIRSTVISIBLELINE:
                        {
                            FormattedTextEditorControlUIElement controlElement = this.control.UIElement;
                            if (controlElement != null)
                            {
                                // Child elements are verified first so the section search below
                                // sees the current layout, not a stale one.
                                controlElement.VerifyChildElements();
                                FormattedTextUIElement textElement = controlElement.GetDescendant(typeof(FormattedTextUIElement)) as FormattedTextUIElement;
                                if (textElement != null)
                                {
                                    foreach (UIElement child in textElement.ChildElements)
                                    {
                                        SectionUIElement section = child as SectionUIElement;
                                        if (section != null)
                                        {
                                            // The first section child gives the top visible line;
                                            // its number is taken as one-based and returned
                                            // zero-based. With no section the message falls to
                                            // default handling.
                                            msg.Result = new IntPtr(section.GetLineNumber() - 1);
                                            return;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        // Returns in both branches, so the native control never handles a clear
                        // itself.
                        case NativeWindowMethods.WindowMessages.WM_CLEAR:
                            // With an empty selection, clear does nothing.
                            if (this.control.EditInfo.SelectionLength > 0)
                            {
                                this.control.EditInfo.Delete();
                            }
                            return;
                        case NativeWindowMethods.WindowMessages.EM_GETCHARFORMAT:
                        {
                            bool useDefaultFormat;
                            // wParam 0 asks for the default format and 1 for the selection's
                            // format; any other value, or a null lParam, goes to default handling.
                            switch ((int) msg.WParam.ToInt64())
                            {
                                case 0:
                                    useDefaultFormat = true;
                                    break;
                                case 1:
                                    useDefaultFormat = false;
                                    break;
                                default:
                                    base.WndProc(ref msg);
                                    return;
                            }
                            if (msg.LParam == IntPtr.Zero)
                            {
                                base.WndProc(ref msg);
                                return;
                            }
                            // The caller's cbSize is the first int in its buffer; it is clamped so
                            // at most the extended struct's size is copied, and a negative size
                            // becomes 0.
                            int charFormatBytes = Math.Max(0, Math.Min(Marshal.ReadInt32(msg.LParam), charFormat2Size));
                            NativeWindowMethods.CHARFORMAT2 charFormat2 = ReadCharFormat2(msg.LParam, charFormatBytes);
                            // The control's font is the base for every run's font, and the
                            // fallback when an appearance gives none.
                            Font baseFont = this.control.Font;
                            if (useDefaultFormat)
                            {
                                AppearanceData appData = new AppearanceData();
                                AppearancePropFlags appearancePropFlags = AppearancePropFlags.AllRender;
                                // The flags are passed by reference; GetCharFormat then reads the
                                // ForeColor and BackColor bits left in them to choose between
                                // appearance and automatic colours.
                                this.control.EditInfo.ResolveDefaultAppearance(ref appData, ref appearancePropFlags);
                                this.GetCharFormat(ref charFormat2, ref appData, appearancePropFlags, baseFont);
                            }
                            else
                            {
                                List<AppearanceData> appearances;
                                List<AppearancePropFlags> appearancePropFlagsList;
                                // With several selected runs, the first fills the result and each
                                // later run clears the mask bits whose values differ, so the mask
                                // keeps only properties shared by the whole selection.
                                this.control.EditInfo.ResolveSelectedNodeAppearances(out appearances, out appearancePropFlagsList);
                                // With no selected runs no GetCharFormat call is made, so the
                                // struct is written back as it was read and the result is the
                                // caller's own mask.
                                int count = appearances.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    AppearanceData appData = appearances[i];
                                    AppearancePropFlags appearancePropFlags = appearancePropFlagsList[i];
                                    if (i == 0)
                                    {
                                        this.GetCharFormat(ref charFormat2, ref appData, appearancePropFlags, baseFont);
                                    }
                                    else
                                    {
                                        // The fresh struct takes the caller's cbSize so
                                        // GetCharFormat takes the same short or extended branch as
                                        // for the first run.
                                        NativeWindowMethods.CHARFORMAT2 mergeCharFormat2 = new NativeWindowMethods.CHARFORMAT2();
                                        mergeCharFormat2.cbSize = charFormat2.cbSize;
                                        this.GetCharFormat(ref mergeCharFormat2, ref appData, appearancePropFlags, baseFont);
                                        this.MergeCharFormats(ref charFormat2, mergeCharFormat2);
                                    }
                                }
                            }
                            // The result value is the final mask, which reports which fields are
                            // uniform.
                            WriteCharFormat2(charFormat2, msg.LParam, charFormatBytes);
                            // The mask is returned as the message result as well as written into
                            // the caller's struct.
                            msg.Result = new IntPtr(charFormat2.dwMask);
                            return;
                        }
                    }
                }
                base.WndProc(ref msg);
            }

            /// <summary>
            /// Fills one run's format from its resolved appearance and font, setting a mask bit for
            /// each field it reports; the effect bits are built alongside.
            /// </summary>
            private void GetCharFormat(ref NativeWindowMethods.CHARFORMAT2 charFormat2, ref AppearanceData appData, AppearancePropFlags appearancePropFlags, Font baseFont)
            {
                // Mask and effects start empty so only the fields set below are reported.
                charFormat2.dwMask = 0;
                charFormat2.dwEffects = 0;
                bool isCharFormat2 = charFormat2.cbSize == charFormat2Size;
                // A font made from the appearance is disposed at the end; the control's own font
                // is used as a fallback and is not disposed.
                Font font = appData.CreateFont(baseFont);
                Font createdFont;
                if (font == null)
                {
                    font = this.control.Font;
                    createdFont = null;
                }
                else
                {
                    createdFont = font;
                }
                NativeWindowMethods.LOGFONT logFont = new NativeWindowMethods.LOGFONT();
                // The LOGFONT supplies the charset, pitch and family and, for the extended struct,
                // the weight.
                font.ToLogFont(logFont);
                // Height is in twips: a 9-point font gives 9 * 20 = 180.
                charFormat2.yHeight = (int) (font.SizeInPoints * 20f);
                charFormat2.dwMask |= CFM_SIZE;
                // Offset is always reported as 0, so no run is raised or lowered.
                charFormat2.yOffset = 0;
                charFormat2.dwMask |= CFM_OFFSET;
                // The system window-text colour is turned into a plain colour before conversion,
                // so it can be compared with the run's colour below.
                int autoTextColor = ColorTranslator.ToWin32(Utilities.GetNonSystemColor(SystemColors.WindowText));
                charFormat2.dwMask |= CFM_COLOR;
                // The appearance colour is used when the ForeColor flag is clear; otherwise the
                // system window-text colour is used and then marked as automatic.
                if ((appearancePropFlags & AppearancePropFlags.ForeColor) == 0)
                {
                    charFormat2.crTextColor = ColorTranslator.ToWin32(appData.ForeColor);
                }
                else
                {
                    charFormat2.crTextColor = autoTextColor;
                }
                charFormat2.bCharSet = logFont.lfCharSet;
                charFormat2.dwMask |= CFM_CHARSET;
                charFormat2.bPitchAndFamily = logFont.lfPitchAndFamily;
                charFormat2.szFaceName = font.Name;
                charFormat2.dwMask |= CFM_FACE;
                // Any run whose colour equals the automatic one gets the automatic-colour effect,
                // even when that colour came from the appearance.
                if (charFormat2.crTextColor == autoTextColor)
                {
                    charFormat2.dwEffects |= CFE_AUTOCOLOR;
                }
                charFormat2.dwMask |= CFM_BOLD;
                if (font.Bold)
                {
                    charFormat2.dwEffects |= CFE_BOLD;
                }
                // Set for every run while the control is disabled.
                if (!this.control.Enabled)
                {
                    charFormat2.dwEffects |= CFE_DISABLED;
                }
                charFormat2.dwMask |= CFM_ITALIC;
                if (font.Italic)
                {
                    charFormat2.dwEffects |= CFE_ITALIC;
                }
                charFormat2.dwMask |= CFM_STRIKEOUT;
                if (font.Strikeout)
                {
                    charFormat2.dwEffects |= CFE_STRIKEOUT;
                }
                charFormat2.dwMask |= CFM_UNDERLINE;
                if (font.Underline)
                {
                    charFormat2.dwEffects |= CFE_UNDERLINE;
                }
                // The protected bit is reported with no protected effect, so every run reads as
                // unprotected.
                charFormat2.dwMask |= CFM_PROTECTED;
                // The extended fields are written only when the caller's cbSize matches the
                // extended struct, so a shorter struct is never overrun.
                if (isCharFormat2)
                {
                    // The mask, weight and background fields are written only here, since a short
                    // caller struct has no room for them.
                    charFormat2.wWeight = (short) logFont.lfWeight;
                    charFormat2.dwMask |= CFM_WEIGHT;
                    int autoBackColor = ColorTranslator.ToWin32(Utilities.GetNonSystemColor(SystemColors.Window));
                    charFormat2.dwMask |= CFM_BACKCOLOR;
                    if ((appearancePropFlags & AppearancePropFlags.BackColor) == 0)
                    {
                        charFormat2.crBackColor = ColorTranslator.ToWin32(appData.BackColor);
                    }
                    else
                    {
                        charFormat2.crBackColor = autoBackColor;
                    }
                    charFormat2.dwReserved = 0;
                    // The font's style flags are cast straight into the style field.
                    charFormat2.sStyle = (short) font.Style;
                    charFormat2.dwMask |= CFM_STYLE;
                    if (font.Underline)
                    {
                        charFormat2.bUnderlineType = 1;
                    }
                    else
                    {
                        charFormat2.bUnderlineType = 0;
                    }
                    charFormat2.dwMask |= CFM_UNDERLINETYPE;
                    charFormat2.bAnimation = 0;
                    charFormat2.dwMask |= CFM_ANIMATION;
                    charFormat2.bRevAuthor = 0;
                    charFormat2.dwMask |= CFM_REVAUTHOR;
                    charFormat2.bReserved1 = 0;
                    charFormat2.dwMask |= CFM_ALLCAPS;
                    // As with text colour, a background that equals the automatic one gets the
                    // automatic-background effect.
                    if (charFormat2.crBackColor == autoBackColor)
                    {
                        charFormat2.dwEffects |= CFE_AUTOBACKCOLOR;
                    }
                    // These bits are reported with no matching effect bits, so each run reads as
                    // having none of these effects.
                    charFormat2.dwMask |= CFM_DISABLED;
                    charFormat2.dwMask |= CFM_EMBOSS;
                    charFormat2.dwMask |= CFM_HIDDEN;
                    charFormat2.dwMask |= CFM_IMPRINT;
                    charFormat2.dwMask |= CFM_LINK;
                    charFormat2.dwMask |= CFM_OUTLINE;
                    charFormat2.dwMask |= CFM_REVISED;
                    charFormat2.dwMask |= CFM_SHADOW;
                    charFormat2.dwMask |= CFM_SMALLCAPS;
                    charFormat2.dwMask |= CFM_SUBSCRIPT_SUPERSCRIPT;
                }
                // Only a font created from the appearance is disposed; the control's own font is
                // left alone.
                if (createdFont != null)
                {
                    createdFont.Dispose();
                }
            }

            /// <summary>
            /// The struct is passed by reference, so clearing a mask bit here changes the caller's
            /// struct, and values are compared by value.
            /// </summary>
            private void MergeCharFormatProperty(ref NativeWindowMethods.CHARFORMAT2 charFormat2, NativeWindowMethods.CHARFORMAT2 mergedCharFormat2, int maskPropFlag, object firstValue, object mergeValue)
            {
                // object.Equals compares boxed numbers by value and the face name string by
                // content; the bit is cleared only while still set, so a cleared bit stays
                // cleared.
                if (this.IsMaskPropFlagSet(charFormat2, maskPropFlag) && !object.Equals(firstValue, mergeValue))
                {
                    charFormat2.dwMask &= ~maskPropFlag;
                }
            }

            private void MergeCharFormatProperty(ref NativeWindowMethods.CHARFORMAT2 charFormat2, NativeWindowMethods.CHARFORMAT2 mergedCharFormat2, int maskPropFlag)
            {
                // Every flag MergeCharFormats passes here has a case in GetEffectsFlag; a flag
                // mapping to 0 would always compare equal and keep its bit.
                int effectsPropFlag = this.GetEffectsFlag(maskPropFlag);
                if (this.IsMaskPropFlagSet(charFormat2, maskPropFlag) && !CompareEffects(ref charFormat2, ref mergedCharFormat2, effectsPropFlag))
                {
                    charFormat2.dwMask &= ~maskPropFlag;
                }
            }

            /// <summary>
            /// Two runs agree on an effect when both have the bit or both lack it.
            /// </summary>
            private static bool CompareEffects(ref NativeWindowMethods.CHARFORMAT2 charFormat2, ref NativeWindowMethods.CHARFORMAT2 mergedCharFormat2, int effectsPropFlag)
            {
                bool isSet = (charFormat2.dwEffects & effectsPropFlag) == effectsPropFlag;
                bool isMergedSet = (mergedCharFormat2.dwEffects & effectsPropFlag) == effectsPropFlag;
                return isSet == isMergedSet;
            }

            /// <summary>
            /// Most mask bits share their value with the effect bit; sub/superscript is tested by
            /// its superscript bit, and bits without an effect return 0.
            /// </summary>
            private int GetEffectsFlag(int maskPropFlag)
            {
                switch (maskPropFlag)
                {
                    case CFM_BOLD:
                    case CFM_ITALIC:
                    case CFM_UNDERLINE:
                    case CFM_STRIKEOUT:
                    case CFM_PROTECTED:
                    case CFM_LINK:
                    case CFM_SMALLCAPS:
                    case CFM_ALLCAPS:
                    case CFM_HIDDEN:
                    case CFM_OUTLINE:
                    case CFM_SHADOW:
                    case CFM_EMBOSS:
                    case CFM_IMPRINT:
                    case CFM_DISABLED:
                    case CFM_REVISED:
                        return maskPropFlag;
                    case CFM_SUBSCRIPT_SUPERSCRIPT:
                        return CFE_SUPERSCRIPT;
                    default:
                        return 0;
                }
            }

            private bool IsMaskPropFlagSet(NativeWindowMethods.CHARFORMAT2 charFormat2, int maskPropFlag)
            {
                // Every bit of the flag must be present, which matters for multi-bit flags such as
                // sub/superscript.
                return (charFormat2.dwMask & maskPropFlag) == maskPropFlag;
            }

            private bool IsEffectsPropFlagSet(NativeWindowMethods.CHARFORMAT2 charFormat2, int effectPropFlag)
            {
                return (charFormat2.dwEffects & effectPropFlag) == effectPropFlag;
            }

            /// <summary>
            /// Only ever clears mask bits of the first struct; the first group compares field
            /// values and the second compares effect bits. For example, a bold run merged with a
            /// plain one loses CFM_BOLD.
            /// </summary>
            private void MergeCharFormats(ref NativeWindowMethods.CHARFORMAT2 firstCharFormat2, NativeWindowMethods.CHARFORMAT2 mergeCharFormat2)
            {
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_ANIMATION, firstCharFormat2.bAnimation, mergeCharFormat2.bAnimation);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_BACKCOLOR, firstCharFormat2.crBackColor, mergeCharFormat2.crBackColor);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_CHARSET, firstCharFormat2.bCharSet, mergeCharFormat2.bCharSet);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_COLOR, firstCharFormat2.crTextColor, mergeCharFormat2.crTextColor);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_FACE, firstCharFormat2.szFaceName, mergeCharFormat2.szFaceName);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_KERNING, firstCharFormat2.wKerning, mergeCharFormat2.wKerning);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_LCID, firstCharFormat2.lcid, mergeCharFormat2.lcid);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_OFFSET, firstCharFormat2.yOffset, mergeCharFormat2.yOffset);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_REVAUTHOR, firstCharFormat2.bRevAuthor, mergeCharFormat2.bRevAuthor);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_SIZE, firstCharFormat2.yHeight, mergeCharFormat2.yHeight);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_SPACING, firstCharFormat2.sSpacing, mergeCharFormat2.sSpacing);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_STYLE, firstCharFormat2.sStyle, mergeCharFormat2.sStyle);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_UNDERLINETYPE, firstCharFormat2.bUnderlineType, mergeCharFormat2.bUnderlineType);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_WEIGHT, firstCharFormat2.wWeight, mergeCharFormat2.wWeight);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_ALLCAPS);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_BOLD);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_DISABLED);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_EMBOSS);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_HIDDEN);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_IMPRINT);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_ITALIC);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_LINK);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_OUTLINE);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_PROTECTED);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_REVISED);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_SHADOW);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_SMALLCAPS);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_STRIKEOUT);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_UNDERLINE);
                this.MergeCharFormatProperty(ref firstCharFormat2, mergeCharFormat2, CFM_SUBSCRIPT_SUPERSCRIPT);
            }

            private static NativeWindowMethods.CHARFORMAT2 ReadCharFormat2(IntPtr source, int size)
            {
                // The array is full size but only size bytes are copied in, so the extended fields
                // of a short caller struct read as zero.
                byte[] bytes = new byte[charFormat2Size];
                Marshal.Copy(source, bytes, 0, size);
                // The bytes go through unmanaged memory so PtrToStructure can build the struct;
                // the finally frees the buffer even if marshalling throws.
                IntPtr buffer = Marshal.AllocHGlobal(charFormat2Size);
                try
                {
                    Marshal.Copy(bytes, 0, buffer, charFormat2Size);
                    return (NativeWindowMethods.CHARFORMAT2) Marshal.PtrToStructure(buffer, typeof(NativeWindowMethods.CHARFORMAT2));
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }

            /// <summary>
            /// Marshals the whole struct but copies only size bytes back, so a caller buffer
            /// shorter than the extended struct is not written past its end.
            /// </summary>
            private static void WriteCharFormat2(NativeWindowMethods.CHARFORMAT2 charFormat2, IntPtr target, int size)
            {
                IntPtr buffer = Marshal.AllocHGlobal(charFormat2Size);
                try
                {
                    // false is passed because the buffer is freshly allocated and holds no earlier
                    // structure to release.
                    Marshal.StructureToPtr(charFormat2, buffer, false);
                    byte[] bytes = new byte[size];
                    Marshal.Copy(buffer, bytes, 0, size);
                    Marshal.Copy(bytes, 0, target, size);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }

            private void control_HandleCreated(object sender, EventArgs e)
            {
                // Removal with a new delegate works because delegates compare by target and
                // method, so the handler found is the one added in the constructor.
                this.control.HandleCreated -= new EventHandler(this.control_HandleCreated);
                this.AssignHandle(this.control.Handle);
            }
        }
    }
}
