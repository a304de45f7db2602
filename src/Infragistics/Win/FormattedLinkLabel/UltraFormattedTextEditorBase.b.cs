using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Infragistics.Win.FormattedLinkLabel
{
    #region UltraFormattedTextEditorBase

    [System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [Infragistics.Shared.RefreshProxyFields("UltraFormattedTextEditorBase")]
    [DefaultEvent("LinkClicked")]
    [DefaultProperty("Value")]
    [DefaultBindingProperty("Value")]
    public abstract class UltraFormattedTextEditorBase :
        EditorButtonControlBase
        , IProvidesEmbeddableEditor
        , IFormattedTextEditorDesignInfoBase
        , Shared.IUltraLicensedComponent
    {
        #region AppearancesManager
        internal class AppearancesManager : SubObjectBase
        {
            #region Private Members

            AppearanceHolder[] appearanceHolders;
            PropertyIds[] appearancePropIds;

            System.Collections.ArrayList deserializedAppearances;

	        AppearancesCollection appearanceColl;
            int maxAppearanceCount = -1;

            #endregion Private Members
            internal AppearancesManager(AppearancesCollection appearanceColl, int maxAppearanceCount, PropertyIds[] appearancePropIds)
            {
                this.Initialize(appearanceColl, maxAppearanceCount, appearancePropIds);
            }

            private void Initialize(AppearancesCollection appearanceColl, int maxAppearanceCount, PropertyIds[] appearancePropIds)
            {
                this.appearanceColl = appearanceColl;
                this.maxAppearanceCount = maxAppearanceCount;
                this.appearancePropIds = appearancePropIds;

                // Only runs on a second Initialize with a different count. Existing holders are
                // kept up to the smaller of the two lengths: growing from 3 to 5 keeps slots 0 to
                // 2, and shrinking from 5 to 3 drops slots 3 and 4.
                if (this.appearanceHolders != null &&
                    this.maxAppearanceCount != this.appearanceHolders.Length)
                {
                    AppearanceHolder[] oldHolders = this.appearanceHolders;
                    this.appearanceHolders = new AppearanceHolder[this.maxAppearanceCount];

                    int count = Math.Min(oldHolders.Length, this.appearanceHolders.Length);
                    for (int i = 0; i < count; i++)
                        this.appearanceHolders[i] = oldHolders[i];
                }
            }

	        #region Private Properties

            private AppearanceHolder[] AppearanceHolders
            {
                get
                {
                    // Allocated lazily, so HasAppearance and GetAppearanceIfAllocated can answer
                    // false or null without creating holders.
                    if (this.appearanceHolders == null)
                        this.appearanceHolders = new AppearanceHolder[this.maxAppearanceCount];

                    return this.appearanceHolders;
                }
            }

            private AppearancesCollection Appearances
            {
                get 
                { 
                    return this.appearanceColl; 
                }
            }

	        #endregion Private Properties

	        #region Internal Methods

            /// <summary>
            /// Creates the holder and its appearance on first access. A getter call is therefore
            /// enough for ShouldSerializeAppearance to find an allocated, but still default,
            /// appearance.
            /// </summary>
            internal AppearanceBase GetAppearance(int index)
            {
                if (null == this.AppearanceHolders[index])
                {
                    this.AppearanceHolders[index] = new AppearanceHolder();
                    this.appearanceHolders[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The collection is assigned on every call so the holder always resolves against
                // the current Appearances collection.
                this.AppearanceHolders[index].Collection = this.Appearances;

                return this.AppearanceHolders[index].Appearance;
            }

	        internal void SetAppearance(int index, AppearanceBase appearance)
	        {
                if (null == this.AppearanceHolders[index])
                {
                    this.AppearanceHolders[index] = new AppearanceHolder();
                    this.appearanceHolders[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                    
                // Assigns when a non-null appearance arrives for a slot that has none yet, or when
                // the reference differs. Setting the same instance again does not raise a
                // property-change notification.
                if (appearance != null && this.AppearanceHolders[index].HasAppearance == false ||
			        appearance != this.AppearanceHolders[index].Appearance)
                {
                    this.AppearanceHolders[index].Collection = this.Appearances;

			        this.AppearanceHolders[index].Appearance = appearance;

                    // Slot index and property id line up, because appearancePropIds follows the
                    // order of AppearanceIndex.
                    this.NotifyPropChange(this.appearancePropIds[index], null);

                }
	        }

            internal bool ShouldSerializeAppearance(int index)
            {
                if (this.HasAppearance(index))
                    return this.GetAppearance(index).ShouldSerialize();
                else
                    return false;
            }
    	    
            internal void ResetAppearance(int index)
            {
                // HasAppearance already covers the null check. An unallocated slot is skipped, so
                // no notification fires for it.
                if (this.HasAppearance(index) &&
                    this.appearanceHolders[index] != null)
                {
	                this.appearanceHolders[index].Reset();
	                this.NotifyPropChange(this.appearancePropIds[index]);
                }
            }

            internal bool HasAppearance(int index)
            {
                if (this.appearanceHolders != null && 
                    this.appearanceHolders[index] != null &&
                    this.appearanceHolders[index].HasAppearance)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Unlike GetAppearance, this never allocates, so resolution does not create empty
            /// appearances.
            /// </summary>
            internal AppearanceBase GetAppearanceIfAllocated(int index)
            {
                if (null != this.appearanceHolders)
                {
                    AppearanceHolder holder = this.appearanceHolders[index];
                    if (null != holder && holder.HasAppearance)
                        return holder.Appearance;
                }

                return null;
            }
    	    
            #endregion Internal Methods
            #region Appearances

            #region ShouldSerializeAppearances

            internal bool ShouldSerializeAppearances()
            {
                for (int i = 0; i < this.maxAppearanceCount; i++)
                {
                    if (this.ShouldSerializeAppearance(i))
                        return true;
                }
                return false;
            }

            #endregion //ShouldSerializeAppearances
            #region ResetAppearances

            internal void ResetAppearances()
            {
                for (int i = 0; i < this.maxAppearanceCount; i++)
                {
                    this.ResetAppearance(i);
                }
            }

            #endregion //ResetAppearances

            #endregion Appearances

            #region Collection Members

            /// <summary>
            /// Resets the AppearancesManager to its default values.
            /// </summary>
            public void Reset()
            {
                this.ResetAppearances();
            }

            #endregion Collection Members
            #region ShouldSerialize - Original (for a collection of 1)

            protected internal bool ShouldSerialize()
            {
                return ShouldSerializeAppearances();
            } 

            #endregion ShouldSerialize - Original (for a collection of 1)
            #region ResolveAppearance

            internal void ResolveAppearance(int index, ref AppearanceData appData,
                                            ref AppearancePropFlags flags)
            {
                // Merge in if we have it.
                AppearanceBase appearance = this.GetAppearanceIfAllocated( index );
                if (null != appearance)
			        appearance.MergeData(ref appData, ref flags);
	        } 
            #endregion ResolveAppearance

            #region OnDispose
            protected override void OnDispose()
            {
                if (null != this.appearanceHolders)
                {
                    for (int i = 0; i < this.appearanceHolders.Length; i++)
                    {
                        if (null != appearanceHolders[i])
                        {
                            // Detaches before Reset, so resetting a holder during disposal does
                            // not raise notifications back into this manager.
                            appearanceHolders[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                            appearanceHolders[i].Reset();
                            appearanceHolders[i] = null;
                        }
                    }
                }

                base.OnDispose();
            }
            #endregion //OnDispose

            #region OnSubObjectPropChanged

            protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
            {
                // Broadcast the subobject property notifications as property notifications
                // for the appearance.
                //
                int appRef = -1;

                // Finds the slot whose appearance raised the change, so it can be reported under
                // that slot's property id. A change from any other source is passed on unchanged.
                for (int i = 0; i < AppearanceHolders.Length; i++)
                {
                    if (HasAppearance(i) && GetAppearance(i).Equals(propChange.Source))
                    {
                        appRef = i;
                        break;
                    }
                }

                if (appRef >= 0 && null != this.appearancePropIds)
                    NotifyPropChange(this.appearancePropIds[appRef], propChange);
                else
                    NotifyPropChange(propChange);
            }
            #endregion //OnSubObjectPropChanged
        }
        #endregion // AppearancesManager

        #region FormmattedEditorAppearanceIndex
        private enum AppearanceIndex
        {
            Appearance,
            ActiveLinkAppearance,
            HotTrackLinkAppearance,
            LinkAppearance,
            VisitedLinkAppearance,

            /// <summary>
            /// The manager is sized as LastItem + 1, which gives 5 slots. A new appearance needs a
            /// new enum entry placed before LastItem is moved, plus a matching PropertyIds entry.
            /// </summary>
            LastItem = VisitedLinkAppearance,
        }
        #endregion FormmattedEditorAppearanceIndex

        #region UFLL Specific

        protected abstract EmbeddableEditorOwnerBase CreateEditorOwner();

        /// <summary>
        /// Order must match AppearanceIndex, because each slot index is used directly as an index
        /// into this array.
        /// </summary>
        private static readonly PropertyIds[] AppearancePropIds = new PropertyIds[5]{
                                                                                        PropertyIds.Appearance, 
                                                                                        PropertyIds.ActiveLinkAppearance,
                                                                                        PropertyIds.HotTrackLinkAppearance, 
                                                                                        PropertyIds.LinkAppearance,
                                                                                        PropertyIds.VisitedLinkAppearance
                                                                                    };

        private static readonly object EVENT_LINKCLICKED = new object();
        private static readonly object EVENT_PARSEERROR = new object();
        private static readonly object EVENT_VALUECHANGED = new object();

        private FormattedLinkEditor internalEditor;
        private FormattedLinkEditor externalEditor;
        private FormattedTextEditorControlUIElementBase element;
        private bool autoSize;
        private EventManager eventManager;
        private EmbeddableEditorOwnerBase editorOwnerInfo;
        private AppearancesManager appearanceManager;
        private UIElementBorderStyle borderStyle;
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollbarLook;
        private object dataValue;
        private object cachedDataValue;
        private ParsedFormattedTextValue cachedParsedDataValue;

        Size padding = Size.Empty;
        bool wrapText = true;
        Size lastNonAutoSize_Size = Size.Empty;

        public UltraFormattedTextEditorBase()
            : base()
        {
            try
            {
                // Validate may throw FileNotFoundException. In that case license stays null and is
                // checked again later.
                license = System.ComponentModel.LicenseManager.Validate(typeof(UltraFormattedTextEditorBase), this)
                    as Shared.UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
                // Do nothing. License will get verified when GetRequiredLicense gets called.
            }

            this.Initialize();
        }


        [DesignOnly(true), LocalizedDescription("LD_UltraFormattedTextEditorBase_P_About"), LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ParenthesizePropertyName(true)]
        [Editor(typeof(Shared.AboutDialogEditor), typeof(UITypeEditor))]
        public object About
        {
            get
            {
                return null;
            }
        }

        #region License
        //Attribute and License
        private Shared.UltraLicense license;

        Shared.UltraLicense Shared.IUltraLicensedComponent.License
        {
            get { return this.license; }
        }

        #endregion //LicenseandAttributes

        #region Public Events
        // -------------------------------------------------------------------------
        //  Event: LinkClicked
        // -------------------------------------------------------------------------
        /// <summary>
        /// Event triggered when the link has been clicked.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_E_LinkClicked")]
        public event LinkClickedEventHandler LinkClicked
        {
            add { this.Events.AddHandler(EVENT_LINKCLICKED, value); }
            remove { this.Events.RemoveHandler(EVENT_LINKCLICKED, value); }
        }


        // -------------------------------------------------------------------------
        //  Event: ParseError
        // -------------------------------------------------------------------------
        /// <summary>
        /// Event triggered when a formatted text value cannot be properly parsed.
        /// </summary>
        [LocalizedDescription("LD_FormattedLinkEditor_E_ParseError")]
        public event ParseErrorEventHandler ParseError
        {
            add { this.Events.AddHandler(EVENT_PARSEERROR, value); }
            remove { this.Events.RemoveHandler(EVENT_PARSEERROR, value); }
        }

        // -------------------------------------------------------------------------
        //  Event: ValueChanged
        // -------------------------------------------------------------------------
        /// <summary>
        /// Event triggered when a property value has changed.
        /// </summary>
        [LocalizedDescription("LD_FormattedLinkEditor_E_ValueChanged")]
        public event EventHandler ValueChanged
        {
            add { this.Events.AddHandler(EVENT_VALUECHANGED, value); }
            remove { this.Events.RemoveHandler(EVENT_VALUECHANGED, value); }
        }
        
        #endregion  //Public Events

        #region ...
        // -------------------------------------------------------------------------
        //  Class: ControlBase
        // -------------------------------------------------------------------------

        // -------------------------------------------------------------------------
        //  Property: BackColor
        // -------------------------------------------------------------------------
        /// <summary>
        /// Hide the BackColor property so it isn't serialized.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        // -------------------------------------------------------------------------
        //  Property: ForeColor
        // -------------------------------------------------------------------------
        /// <summary>
        /// Hide the ForeColor property so it isn't serialized.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        // -------------------------------------------------------------------------
        //  Property: BackgroundImage
        // -------------------------------------------------------------------------
        /// <summary>
        /// Hide the BackgroundImage property so it isn't serialized.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        // -------------------------------------------------------------------------
        //  Property: Cursor
        // -------------------------------------------------------------------------
        /// <summary>
        /// Hide the Cursor property so it isn't serialized.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Windows.Forms.Cursor Cursor
        {
            get { return base.Cursor; }
            set { base.Cursor = value; }
        }

        // -------------------------------------------------------------------------
        //  Property: Font
        // -------------------------------------------------------------------------
        /// <summary>
        /// Hide the Font property so it isn't serialized.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }
        #endregion

        #region Base Class Overrides

        #region EditorOwner (Override existing EditorOwner)
        protected override EmbeddableEditorOwnerBase EditorOwner
        {
            get { return this.EditorOwnerInfo; }
        }

        internal object EditorOwnerContext
        {
            get { return this; }
        }

        #endregion EditorOwner (Override existing EditorOwner)
        #region Editor (Replaces existing 'Editor')

        internal FormattedLinkEditor Editor
        {
            get
            {
                if (this.internalEditor == null)
                {
                    // The flag tells the editor whether it serves the editable subclass or the
                    // read-only link label.
                    this.internalEditor = new FormattedLinkEditor(this is UltraFormattedTextEditor);
                    this.internalEditor.LinkClicked += new LinkClickedEventHandler(this.Editor_LinkClicked);
                    this.internalEditor.ParseError += new ParseErrorEventHandler(this.Editor_ParseError);
                    this.internalEditor.ValueChanged += new EventHandler(this.Editor_ValueChanged);
                    this.internalEditor.EditStateChanged += new EditStateChangedEventHandler(this.Editor_EditStateChanged);
                    this.internalEditor.BeforeExitEditMode += new BeforeExitEditModeEventHandler(this.Editor_BeforeExitEditMode);
                    this.OnEditorCreated(this.internalEditor, true);
                }

                return this.internalEditor;
            }
        }
        internal FormattedLinkEditor ExternalLinkEditor
        {
            get
            {
                if (this.externalEditor == null)
                {
                    // The external editor is a clone made for embedding elsewhere. It only
                    // forwards LinkClicked and ParseError, not the value or edit-state events.
                    this.externalEditor = this.InternalEditor.Clone(this.EditorOwnerInfo) as FormattedLinkEditor;
                    this.externalEditor.LinkClicked += new LinkClickedEventHandler(this.Editor_LinkClicked);
                    this.externalEditor.ParseError += new ParseErrorEventHandler(this.Editor_ParseError);
                    this.OnEditorCreated(this.externalEditor, false);
                }

                return this.externalEditor;
            }
        }

        protected override EmbeddableEditorButtonBase InternalEditor
        {
            get { return this.Editor; }
        }

        protected override bool HasInternalEditor
        {
            get { return this.internalEditor != null; }
        }

        protected override EmbeddableEditorButtonBase ExternalEditor
        {
            get { return this.ExternalLinkEditor; }
        }

        protected override bool HasExternalEditor
        {
            get { return this.externalEditor != null; }
        }

        #endregion Editor
        #region Dispose

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "license",
            Justification = "Disposal of the license is handled in the base class.")]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose inner and external editors.
                if (null != this.internalEditor)
                {
                    // Ends edit mode before the handlers are detached; with true, true the edit
                    // ends with the pending changes applied.
                    if (this.internalEditor.IsInEditMode)
                        this.internalEditor.ExitEditMode(true, true);

                    this.internalEditor.LinkClicked -= new LinkClickedEventHandler(this.Editor_LinkClicked);
                    this.internalEditor.ParseError -= new ParseErrorEventHandler(this.Editor_ParseError);
                    this.internalEditor.ValueChanged -= new EventHandler(this.Editor_ValueChanged);
                    this.internalEditor.EditStateChanged -= new EditStateChangedEventHandler(this.Editor_EditStateChanged);
                    this.internalEditor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler(this.Editor_BeforeExitEditMode);
                    this.internalEditor = null;
                }

                if (appearanceManager != null)
                    appearanceManager.Dispose();

                this.appearanceManager = null;

                if (this.element != null)
                    element.Dispose();

                this.element = null;

                if (null != this.externalEditor)
                {
                    this.externalEditor.LinkClicked -= new LinkClickedEventHandler(this.Editor_LinkClicked);
                    this.externalEditor.ParseError -= new ParseErrorEventHandler(this.Editor_ParseError);

                    this.externalEditor.Dispose();
                    this.externalEditor = null;
                }
                if (scrollbarLook != null)
                {
                    // Disposes the look before unhooking its handler, so any notification raised
                    // during Dispose still reaches this control.
                    scrollbarLook.Dispose();
                    scrollbarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    scrollbarLook = null;
                }

                if (license != null)
                {
                    license.Dispose();
                    license = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion //Dispose

        #region OnKeyDown (For IsInputKey)
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Handlers that mark the key as handled stop it from reaching the embedded editor.
            if (e.Handled) return;

            if (this.Editor.IsInEditMode)
            {
                // Without this check, we were firing the events
                // when the user tabs into the control.
                //
                if (this.Editor.IsInputKey(e.KeyData))
                    this.EditorOwnerInfo.RaiseKeyDown(e);
            }
        }
        #endregion

        #region OnKeyUp (For IsInputKey)

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.Handled) return;

            if (this.Editor.IsInEditMode)
            {
                // Without this check, we were firing the events
                // when the user tabs into the control.
                //
                if (this.Editor.IsInputKey(e.KeyData))
                    this.EditorOwnerInfo.RaiseKeyUp(e);
            }
        }
        #endregion //OnKeyUp

        #region OnKeyPress (For IsInputChar)
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (e.Handled) return;

            if (this.Editor.IsInEditMode)
                this.EditorOwnerInfo.RaiseKeyPress(e);
        }
        #endregion // OnKeyPress

        #region IsInputChar
        protected override bool IsInputChar(char charCode)
        {
            // If the "Alt" key is being pressed, then the return of the edit
            // should be false.  WM_SYSKEYDOWN passes through this branch,
            // with a charCode of 0
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                return false;

            return this.Editor.IsInEditMode;
        }
        #endregion // IsInputChar

        #region IsInputKey
        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            if (this.Editor.IsInEditMode)
                return this.Editor.IsInputKey(keyData);

            return false;
        }
        #endregion // IsInputKey

        #region OnPropertyChanged
      
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (e.ChangeInfo.PropId is PropertyID)
            {
                PropertyID propIDofButtonBaseEditor = (PropertyID)e.ChangeInfo.PropId;

                switch (propIDofButtonBaseEditor)
                {
                    case PropertyID.ImageTransparentColor:
                    {
                        // We are caching a property based on the PropertyID.Transparent color 
                        // which might have changed.
                        // clear out the cache . 
                        Infragistics.Win.Misc.StyleUtils.DirtyCachedPropertyVals(this);
                        break;
                    }
                }
            }
            else if (e.ChangeInfo.PropId is UltraControlPropIds)
            {
                switch ((UltraControlPropIds)e.ChangeInfo.PropId)
                {
                    case UltraControlPropIds.TextRenderingMode:
                    {
                        this.SetIdealSizeHelper();
                        break;
                    }
                }
            }
            else if (e.ChangeInfo.PropId is PropertyIds)
            {
                switch ((PropertyIds)e.ChangeInfo.PropId)
                {
                    case PropertyIds.Appearance:
                    case PropertyIds.ActiveLinkAppearance:
                    case PropertyIds.HotTrackLinkAppearance:
                    case PropertyIds.LinkAppearance:
                    case PropertyIds.VisitedLinkAppearance:
                    case PropertyIds.ShowTitleToolTips:
                    case PropertyIds.UnderlineLinks:
                    case PropertyIds.BorderStyle:
                    case PropertyIds.Padding:
                    case PropertyIds.TreatValueAs:
                    case PropertyIds.TextSmoothingMode:
                    case PropertyIds.WrapText:
                    case PropertyIds.ScrollBarDisplayStyle:
                        {
                            this.DirtyElement();
                            break;
                        }
                }
            }

            base.OnPropertyChanged(e);
        } 
        #endregion // OnPropertyChanged

        #region GetPreferredSize

        /// <summary>
        /// Overridden.
        /// Returns the size of the control when the specified proposed size is passed to it.
        /// </summary>
        /// <param name="proposedSize">Hint for the control as to how to size itself.</param>
        /// <returns>The size of the control when the specified proposed size is used to drive it.</returns>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
        {
            // An empty size, or an unlimited width and height, means no constraint. The ideal size
            // then uses MaximumSize.Width as its wrap width.
            if (Size.Empty == proposedSize ||
                int.MaxValue == proposedSize.Width && int.MaxValue == proposedSize.Height)
            {
                return this.CalcIdealSize();
            }
            else
            {
                // A width or height of 0 or 1 is treated as unbounded. 2000000000 stays below
                // int.MaxValue, so later arithmetic on it does not overflow.
                if (proposedSize.Width == 0 || 1 == proposedSize.Width)
                    proposedSize.Width = 2000000000;

                if (proposedSize.Height == 0 || 1 == proposedSize.Height)
                    proposedSize.Height = 2000000000;

                return this.CalcIdealSize(proposedSize);
            }
        }	
        #endregion //GetPreferredSize


        #region OnMouseEnter
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.Invalidate();
        }
        #endregion // OnMouseEnter

        #region OnMouseLeave
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Invalidate();
        }
        #endregion // OnMouseLeave

        #region OnLeave
        protected override void OnLeave(EventArgs e)
        {
            this.Invalidate();

            base.OnLeave(e);
        }
        #endregion // OnLeave

        #endregion // Base Class Overrides

        #region Private Helpers
        #region HasUIElement
        internal bool HasUIElement
        {
            get { return this.element != null; }
        }
        #endregion // HasUIElement

        #region EditorOwnerInfo

        internal EmbeddableEditorOwnerBase EditorOwnerInfo
        {
            get 
            {
                if (this.editorOwnerInfo == null)
                    this.editorOwnerInfo = this.CreateEditorOwner();

                return this.editorOwnerInfo;
            }
        }
        #endregion EditorOwnerInfo

        #region AppearanceManager
        internal AppearancesManager AppearanceManager
        {
            get 
            {
                if (null == this.appearanceManager)
                {
                    this.appearanceManager = new AppearancesManager(this.Appearances, (int)AppearanceIndex.LastItem + 1, AppearancePropIds);
                    this.appearanceManager.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return appearanceManager;
            }
        }
        #endregion // AppearanceManager

        #region SubObjectPropChangeHandler

        protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (null == this.subObjectPropChangeHandler)
                    this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

                return this.subObjectPropChangeHandler;
            }
        }
        #endregion //SubObjectPropChangeHandler

        #region ImageTransparentColorResolved
        /// <summary>
        /// The ImageTransparentColorResolved property returns the color to use for the Transparent color value for this control. If
        /// the ImageTransparentColor has not been set, then we will just return the transparent value; otherwise it will return
        /// the value set by the user.
        /// </summary>
        internal Color ImageTransparentColorResolved
        {
            get
            {
                object valAsObj;

                if (!Infragistics.Win.Misc.StyleUtils.GetCachedPropertyVal(this, Infragistics.Win.Misc.StyleUtils.CachedProperty.ImageTransparentColor, out valAsObj))
                    valAsObj = Infragistics.Win.Misc.StyleUtils.CachePropertyValue(this, Infragistics.Win.Misc.StyleUtils.CachedProperty.ImageTransparentColor,
                        this.ImageTransparentColor, Color.Transparent, Color.Transparent);

                return (Color)valAsObj;
            }
        } 
        #endregion //ImageTransparentColorResolved

        #region BorderStyleResolved

        #region BorderStyleResolved
        internal virtual UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                Object val;

                if ( !Infragistics.Win.Misc.StyleUtils.GetCachedPropertyVal( this,
                                                       Infragistics.Win.Misc.StyleUtils.CachedProperty.BorderStyle,
                                                       out val ) )
                {
                    // The link label has no border by default, while the editor defaults to Inset.
                    // The resolved value is cached until DirtyCachedPropertyVals is called.
                    UIElementBorderStyle defaultBorderStyle = this is UltraFormattedLinkLabel 
                        ? UIElementBorderStyle.None 
                        : UIElementBorderStyle.Inset;

                    val = Infragistics.Win.Misc.StyleUtils.CacheBorderStylePropertyValue( this,
                                                                    Infragistics.Win.Misc.StyleUtils.CachedProperty.BorderStyle,
                                                                    Infragistics.Win.Misc.StyleUtils.GetMainRole(this),
                                                                    this.BorderStyle,
                                                                    defaultBorderStyle );
                }

                return (UIElementBorderStyle)val;


            }
        } 
        #endregion // BorderStyleResolved
        #endregion

        #region DefaultScrollBarDisplayStyle
        /// <summary>
        /// Returns 'Never'.
        /// </summary>
        internal virtual ScrollBarDisplayStyle DefaultScrollBarDisplayStyle
        {
            get
            {
                return ScrollBarDisplayStyle.Never;
            }
        } 
        #endregion //DefaultScrollBarDisplayStyle

        #region HasScrollbarLook
        internal bool HasScrollbarLook
        {
            get
            {
                return this.scrollbarLook != null;
            }
        }
        #endregion //HasScrollbarLook

        #region IsReadOnly
        internal virtual bool IsReadOnly
        {
            get { return false; }
        }
        #endregion //IsReadOnly

        #region Initialize
        internal virtual void Initialize()
        {
            // Double buffering is turned off here and transparent back colours are allowed. Only
            // the editor can take focus; the link label is not selectable.
            this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false );
            if (this is UltraFormattedLinkLabel)
                this.SetStyle( ControlStyles.Selectable, false );
            else
                this.SetStyle( ControlStyles.Selectable, true );

            this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );

            // Sets the scroll bar display style to the default for the subclass, which is Never in
            // this base class.
            this.ResetScrollBarDisplayStyle();
        }
        #endregion // Initialize

        #region SyncBackColor

        private void SyncBackColor()
        {
            Color backColor = Color.Empty;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.BackColor;
            // Resolves without defaults, so BackColor receives only explicitly set or styled
            // colours and stays Empty otherwise.
            this.ResolveAppearance( ref appData, ref flags, false );
            backColor = appData.BackColor;
            this.BackColor = backColor;
        }
        #endregion //SyncBackColor

        #region OnSubObjectPropChanged
        internal void OnSubObjectPropChanged(Shared.PropChangeInfo info)
        {
            // Calling this should eventually recalc the size.
            if (info.FindSource(typeof(AppearanceBase)) != null || info.FindSource(typeof(AppearanceHolder)) != null
                || info.Source == this.appearanceManager)
            {
                this.SetIdealSizeHelper();
                this.SyncBackColor();
            }

            this.DirtyElement();

            // Manager changes are reported under their own property id with the original trigger.
            // ScrollBarLook changes are wrapped under ScrollBarLook.
            if (info.Source == this.appearanceManager)
                this.NotifyPropChange(info.PropId, info.Trigger);
            else if (info.Source == this.scrollbarLook)
                this.NotifyPropChange(PropertyIds.ScrollBarLook, info);
            else
                this.NotifyPropChange(info.PropId, info);
        }
        #endregion // OnSubObjectPropChanged

        #region DirtyElement

        internal void DirtyElement()
        {
            this.DirtyElement(false);
        }

        internal void DirtyElement(bool dirtyCachedParsedVal)
        {
            if (dirtyCachedParsedVal)
                this.cachedParsedDataValue = null;

            // When no UI element exists yet there is nothing to invalidate, and it is built fresh
            // on first use.
            if (this.HasUIElement)
                this.ControlUIElement.DirtyChildElements();
        }	
        #endregion // DirtyElement

        #region Editor_ValueChanged
        private void Editor_ValueChanged(object sender, EventArgs e)
        {
            // Outside edit mode the Value setter raises these events itself, so raising them here
            // as well would fire them twice.
            if ( this.Editor.IsInEditMode )
            {
                this.FireEvent(EventIds.ValueChanged, e);	
                this.RaseTextChangedEvent(e);
            }
        }	
        #endregion //Editor_ValueChanged

        #region Editor_ParseError
        private void Editor_ParseError(object sender, ParseErrorEventArgs e)
        {
            this.FireEvent(EventIds.ParseError, e);
        } 
        #endregion //Editor_ParseError

        #region Editor_LinkClicked
        private void Editor_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            this.FireEvent(EventIds.LinkClicked, e);
        } 
        #endregion //Editor_LinkClicked

        #region Editor_EditStateChanged
        private void Editor_EditStateChanged(object sender, EditStateChangedEventArgs e)
        {
            this.FireEvent( EventIds.EditStateChanged, e );
        }
        #endregion //Editor_EditStateChanged

        #region Editor_BeforeExitEditMode

        private void Editor_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            // Copies the edited value into dataValue just before edit mode ends, so the value
            // persists once the getter stops reading from the editor. Nothing is copied when the
            // changes are being discarded.
            if ( e.ApplyChanges && this.Editor.IsInEditMode )
                this.dataValue = this.Editor.Value;
        }

        #endregion //Editor_BeforeExitEditMode

        #region RaseTextChangedEvent
        internal void RaseTextChangedEvent(EventArgs e)
        {
            this.OnTextChanged(e);
        } 
        #endregion // RaseTextChangedEvent 

        #region FireEvent
        internal void FireEvent(EventIds eventId, EventArgs e )
        {
            // Events that the EventManager has disabled are skipped entirely. The in-progress
            // count is balanced by the finally block even if a handler throws.
            if ( this.EventManager.CanFireEvent(eventId))
            {
                this.EventManager.IncrementInProgress( eventId );
                try
                {
                    this.FireControlSpecificEvent(eventId, e);
                }
                finally
                {
                    this.EventManager.DecrementInProgress( eventId );
                }
            }
        } 

        #endregion // FireEvent

        #region FireControlSpecificEvent


        internal virtual void FireControlSpecificEvent(EventIds eventId, EventArgs e)
        {
            switch (eventId)
            {
                case EventIds.LinkClicked:
                    this.OnLinkClicked((LinkClickedEventArgs)e);
                    break;
                case EventIds.ParseError:
                    this.OnParseError((ParseErrorEventArgs)e);
                    break;
                case EventIds.ValueChanged:
                    this.OnValueChanged(e);
                    break;
            }
        }

        #endregion //FireControlSpecificEvent

        #region GetCachedParsedValue
        internal ParsedFormattedTextValue GetCachedParsedValue()
        {
            // Reuses the parse only while the same value object is held; the comparison is by
            // reference, so an equal but different object is parsed again. DirtyElement(true)
            // clears the cache whenever the format rules change.
            if (this.cachedParsedDataValue != null && this.cachedDataValue == this.dataValue)
                return this.cachedParsedDataValue;

            this.cachedParsedDataValue = this.Editor.ParseValue(this.dataValue, this.EditorOwnerInfo, this.EditorOwnerContext);
            this.cachedDataValue = this.dataValue;

            return this.cachedParsedDataValue;
        }
        #endregion GetCachedParsedValue 

        #region SetIdealSizeHelper
        internal void SetIdealSizeHelper()
        {
            if (this.AutoSize)
                this.AutoSize_SetSizeHelper(this.CalcIdealSize());
        }

        private void AutoSize_SetSizeHelper(Size size)
        {
            // don't alter the width for ULL
            if (!(this is UltraFormattedLinkLabel))
            {
                Size currentSize = this.Size;
                size.Width = currentSize.Width;
            }

            this.Size = size;			
        }
        #endregion //SetIdealSizeHelper

        #region ResolveDefaultColors



        internal virtual void ResolveDefaultColors(ref AppearanceData appData,
            ref AppearancePropFlags requestedProps)
        {
            // do nothing in the base class
        }

        #endregion ResolveDefaultColors
     
        #endregion Private Helpers

        #region Public Properties, Methods, Etc
        #region Public Properties

        #region Appearance
        /// <summary>
        /// Control level appearance settings that propagate through StyleLibrary, ControlArea, and CellItemRow/CellItem levels.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            get
            {
                return this.AppearanceManager.GetAppearance((int)AppearanceIndex.Appearance);
            }

            set
            {
                this.AppearanceManager.SetAppearance((int)AppearanceIndex.Appearance, value);
            }
        }
       
        internal bool HasAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIndex.Appearance); }
        }
        #endregion //Appearance

        #region ActiveLinkAppearance
        /// <summary>
        /// Appearance property for the Active(clicked) Link on the Control.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_ActiveLinkAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ActiveLinkAppearance
        {
            get
            {
                return this.AppearanceManager.GetAppearance((int)AppearanceIndex.ActiveLinkAppearance);
            }

            set
            {
                this.AppearanceManager.SetAppearance((int)AppearanceIndex.ActiveLinkAppearance, value);
            }
        }
        #endregion //ActiveLinkAppearance

        #region HotTrackLinkAppearance
        /// <summary>
        /// Appearance property for the Hot-Tracked Link on the Control.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_HotTrackLinkAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase HotTrackLinkAppearance
        {
            get
            {
                return this.AppearanceManager.GetAppearance((int)AppearanceIndex.HotTrackLinkAppearance);
            }

            set
            {
                this.AppearanceManager.SetAppearance((int)AppearanceIndex.HotTrackLinkAppearance, value);
            }
        }           
        #endregion //HotTrackLinkAppearance

        #region VisitedLinkAppearance
        /// <summary>
        /// Appearance property for links that have been visited.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_VisitedLinkAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase VisitedLinkAppearance
        {
            get
            {
                return this.AppearanceManager.GetAppearance((int)AppearanceIndex.VisitedLinkAppearance);
            }

            set
            {
                this.AppearanceManager.SetAppearance((int)AppearanceIndex.VisitedLinkAppearance, value);
            }
        }
        #endregion //VisitedLinkAppearance

        #region LinkAppearance
        /// <summary>
        /// Appearance property for links that have not been visited and are not active or hot tracked.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_LinkAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase LinkAppearance
        {
            get
            {
                return this.AppearanceManager.GetAppearance((int)AppearanceIndex.LinkAppearance);
            }

            set
            {
                this.AppearanceManager.SetAppearance((int)AppearanceIndex.LinkAppearance, value);
            }
        }
        #endregion //LinkAppearance

        #region AutoSize
        /// <summary>
        /// Gets/sets whether the control is automatically sized depending on the text that's displayed in it.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_AutoSize")]
        [LocalizedCategory("LC_Behavior")]
        [Browsable(true),
#pragma warning disable 56506
        RefreshProperties( RefreshProperties.Repaint ),
#pragma warning restore 56506
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public override bool AutoSize
        {
            get
            {
                return this.autoSize;
            }

            set
            {
                if (value != this.autoSize)
                {
                    // The manual size is saved before AutoSize turns on, so turning it off can
                    // restore it. It is then cleared so it is restored only once.
                    if (value)
                        this.lastNonAutoSize_Size = this.Size;

                    // base.AutoSize is updated along with the local field, which is the value this
                    // class actually reads.
                    base.AutoSize = value;

                    this.autoSize = value;

                    if (autoSize)
                    {
                        this.SetIdealSizeHelper();
                    }
                    else
                    {
                        if (!lastNonAutoSize_Size.IsEmpty)
                        {
                            this.AutoSize_SetSizeHelper(lastNonAutoSize_Size);
                            this.lastNonAutoSize_Size = Size.Empty;
                        }
                    }

                    this.NotifyPropChange(PropertyIds.AutoSize);
                    this.OnAutoSizeChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="AutoSize"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="AutoSize"/> should be persisted.</returns>
        protected bool ShouldSerializeAutoSize()
        {
            return autoSize;
        }
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        public bool ResetAutoSize()
        {
            AutoSize = false;

            return false;
        } 
        #endregion // AutoSize

        #region WrapText
        /// <summary>
        /// Indicates whether the <see cref="WrapText"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="WrapText"/> should be persisted.</returns>
        protected bool ShouldSerializeWrapText()
        {
            return !wrapText;
        }
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        public bool ResetWrapText()
        {
            WrapText = true;

            return true;
        }
        #endregion WrapText

        #region BorderStyle
        /// <summary>
        /// Control border style.
        /// </summary>
        /// <remarks>
        /// <para class="body">This property determines the appearance and style of the border around the control. For example, 'Inset' style's border is rendered as a simple 3D border around the control, while the 'RaisedSoft' style's border gives it a soft-3D appearance with the center of border appearing higher than its edges. </para>
        /// <para class="body">This property is supported by a number of Ultra WinForms controls, but has no effect on any other Infragistics controls.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_BorderStyle")]
        [LocalizedCategory("LC_Appearance")]
        public UIElementBorderStyle BorderStyle
        {
            get 
            { 
                return this.borderStyle; 
            }
            set
            {
                if (value != this.borderStyle)
                {
                    // Undefined enum values are rejected before any state changes.
                    if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
                        throw new InvalidEnumArgumentException("BorderStyle", (int)value, typeof(UIElementBorderStyle));

                    this.borderStyle = value;
                    Infragistics.Win.Misc.StyleUtils.DirtyCachedPropertyVals(this);

                    this.SetIdealSizeHelper();
                    
                    this.DirtyElement();
                    this.NotifyPropChange(PropertyIds.BorderStyle);
                }
            }
        }
        #endregion // BorderStyle
        
        #region Padding
        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_Padding")]
        [LocalizedCategory("LC_Appearance")]
        public Size Padding
        {
            get
            {
                return this.padding;
            }
            set
            {
                if (value != this.padding)
                {
                    // Negative padding is rejected; zero is allowed. Padding also reports its
                    // change as PropertyIds.BorderStyle.
                    if (value.Width < 0 || value.Height < 0)
                        throw new ArgumentOutOfRangeException("Padding", value, "Padding can not be less than zero.");

                    this.padding = value;
                    
                    Infragistics.Win.Misc.StyleUtils.DirtyCachedPropertyVals(this);
                    
                    this.DirtyElement();
                    this.SetIdealSizeHelper();                    
                    this.NotifyPropChange(PropertyIds.BorderStyle);
                }
            }
        }
        #endregion //Padding
        #region TextSmoothingMode
        /// <summary>
        /// Gets or sets a value specifying the text smoothening mode.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedTextEditorBase_P_TextSmoothingMode")]
        [LocalizedCategory("LC_Appearance")]
        public TextSmoothingMode TextSmoothingMode
        {
            get { return this.Editor.TextSmoothingMode; }
            set
            {
                if (this.TextSmoothingMode != value)
                {
                    this.Editor.TextSmoothingMode = value;
                    // Shared settings are copied to the external editor only once it exists; a
                    // later clone picks them up from the internal editor.
                    if (this.externalEditor != null)
                        this.externalEditor.TextSmoothingMode = value;

                    this.DirtyElement();
                    this.SetIdealSizeHelper();
                    this.NotifyPropChange(PropertyIds.TextSmoothingMode);
                }
            }
        }
        #endregion // TextSmoothingMode

        #region EventManager
        /// <summary>
        /// Manages the enabled state of events. Certain events in the grid are relatively expensive to fire.  As a result, you can use this property to disable those events unless they are actually needed.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EventManager EventManager
        {
            get
            {
                if (this.eventManager == null)
                {
                    this.eventManager = new EventManager(this);
                }

                return this.eventManager;
            }
        }	
        #endregion //EventManager

        #region VisitedLinks
        /// <summary>
        /// Collection of URLs that have been added to VisitedLinks collection.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static VisitedLinksCollection VisitedLinks
        {
            get
            {
                return FormattedLinkEditor.VisitedLinks;
            }
        } 
        #endregion // VisitedLinks

        #region VisitedLinksManager
        /// <summary>
        /// An options object to be used to manage the visited link collection.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IVisitedLinksManager VisitedLinksManager
        {
            get { return this.Editor.VisitedLinksManager; }
            set
            {
                this.Editor.VisitedLinksManager = value;
                if (this.HasExternalEditor)
                    this.externalEditor.VisitedLinksManager = value;
            }
        }	
        #endregion // VisitedLinksManager

        #region Text
        /// <summary>
        /// Returns the fully formatted string with all the unexpanded tags
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(false)]
        public override string Text
        {
            get
            {
                // if we are in edit mode, then we want to return to the
                // user the text that they have entered up to this point
                if (this.Editor.IsInEditMode)
                    return this.Editor.GetText(true);
                else
                {
                    ParsedFormattedTextValue cachedParsedValue = this.GetCachedParsedValue();
                    return cachedParsedValue.GetText(true);
                }
            }
            set
            {
                // this should just throw if we couldn't parse the text
                Exception exception;
                // The value is assigned before the parse error is thrown, so a failed parse still
                // replaces Value.
                this.Value = ParsedFormattedTextValue.Parse(value, ParsedFormattedTextValue.ValueType.Raw, out exception);

                if (null != exception)
                    throw exception;
            }
        }	
        #endregion //Text

        #region Value
        /// <summary>
        /// The value of the control.
        /// <para>The value can be either a simple string or an object if custom tags are used. FormattedTextValue provides helper functions to construct such an object. In addition to the formatted text value, <see cref="ParsedFormattedTextValue"/> provides additional functionality such as help in parsing the value explicitly. It does that by parsing and caching the value, whenever needed, by keeping track of a hash value of the input value. If the input value is unchanged, it uses the cached value.</para>
        /// <para>One can obtain the ParsedFormattedTextValue of a UFLL by doing the following:
        /// <code>
        /// ParsedFormattedTextValue parsedValue = this.GetCachedParsedValue() ;
        /// </code>
        /// and call the desired methods on this parsedValue.
        /// </para>
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_Value"),LocalizedCategory("LC_Data"),Localizable(true)]
        [Bindable(true),
        TypeConverter(typeof(StringConverter)),
        Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor ))]

        public object Value
        {
            get
            {
                if (this.Editor.IsInEditMode)
                    return this.Editor.Value;

                return this.dataValue;
            }
            set
            {
                // The editor is updated first so that the Value getter, which reads from the
                // editor in edit mode, returns the new value at once.
                if (this.Editor.IsInEditMode)
                    this.Editor.Value = value;

                // Compared by reference, so assigning an equal but different string still counts
                // as a change and raises ValueChanged.
                if (this.dataValue != value)
                {
                    this.dataValue = value;

                    // In edit mode the editor raises its own ValueChanged, which
                    // Editor_ValueChanged forwards, so it is not raised here as well. The parse
                    // cache is left alone because the displayed text comes from the editor until
                    // edit mode ends.
                    if (!this.Editor.IsInEditMode)
                    {
                        EventArgs e = EventArgs.Empty;
                        this.FireEvent(EventIds.ValueChanged, e);
                        this.RaseTextChangedEvent(e);
                        this.DirtyElement(true);
                    }

                    this.SetIdealSizeHelper();
                }
            }
        }
        #endregion //Value

        #region TreatValueAs
        /// <summary>
        /// Determines how to interpret the value of this control.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_TreatValueAs")]
        [LocalizedCategory("LC_Behavior")]
        public TreatValueAs TreatValueAs
        {
            get { return this.Editor.TreatValueAs; }
            set
            {
                if (value != this.TreatValueAs)
                {
                    this.Editor.TreatValueAs = value;
                    if (this.externalEditor != null)
                        this.externalEditor.TreatValueAs = value;

                    this.DirtyElement(true);
                    this.SetIdealSizeHelper();
                    this.NotifyPropChange(PropertyIds.TreatValueAs);
                }
            }
        } 
        #endregion // TreatValueAs

        #region ShowTitleToolTips
        /// <summary>
        /// Indicates if the url in the LINKTITLE specified title tag should be displayed as ToolTip for the respective link or not.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_ShowTitleToolTips")]
        [LocalizedCategory("LC_Behavior")]
        public bool ShowTitleToolTips
        {
            // Anything other than an explicit False, including Default, reads as true.
            get { return DefaultableBoolean.False != this.Editor.ShowTitleToolTips; }
            set
            {
                if (value != this.ShowTitleToolTips)
                {
                    DefaultableBoolean showTitleToolTips = value ? DefaultableBoolean.True : DefaultableBoolean.False;
                    this.Editor.ShowTitleToolTips  = showTitleToolTips;
                    if (this.HasExternalEditor)
                        this.ExternalLinkEditor.ShowTitleToolTips = showTitleToolTips;

                    this.NotifyPropChange(PropertyIds.ShowTitleToolTips);
                }
            }
        } 
        #endregion // ShowTitleToolTips

        #region UnderlineLinks
        /// <summary>
        /// Determines whether the links are underlined or not.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_UnderlineLinks")]
        [LocalizedCategory("LC_Behavior")]
        public UnderlineLink UnderlineLinks
        {
            get { return this.Editor.UnderlineLinks; }
            set
            {
                if (value != this.UnderlineLinks)
                {
                    this.Editor.UnderlineLinks = value;
                    if (this.HasExternalEditor)
                        this.ExternalLinkEditor.UnderlineLinks = value;

                    this.DirtyElement();
                    this.NotifyPropChange(PropertyIds.UnderlineLinks);
                }
            }
        } 
        #endregion // UnderlineLinks

        #region WrapText

        /// <summary>
        /// Determines if the Text is wrapped or not.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_P_WrapText")]
        [LocalizedCategory("LC_Behavior")]
        public bool WrapText
        {
            get { return this.wrapText; }
            set
            {
                if (wrapText != value)
                {
                    this.wrapText = value;
                    this.DirtyElement();
                    this.NotifyPropChange(PropertyIds.WrapText);
                }
            }
        } 
        #endregion //WrapText

        #region Size

        #region DefaultSize
        /// <summary>
        /// Obtains the size that UFLL uses as its default value.
        /// </summary>
        protected override Size DefaultSize
        {
            // 130 by 23 pixels is used when no size has been set.
            get { return new Size(130, 23); }
        }
        #endregion //DefaultSize

        #endregion Size

        #region BaseURL
        /// <summary>
        /// Gets or sets the BaseURL. If BaseURL property is set then it has to be of the format Http://www.xyz.com/ or ftp://xyz.com/
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedTextEditorBase_P_BaseURL")]
        [LocalizedCategory("LC_Behavior")]
        public string BaseURL
        {
            get { return this.Editor.BaseURL; }
            set
            {
                if (this.BaseURL != value)
                {
                    this.Editor.BaseURL = value;
                    if (this.externalEditor != null)
                        this.externalEditor.BaseURL = value;

                    this.NotifyPropChange(PropertyIds.BaseURL);
                }
            }
        } 
        #endregion //BaseURL

        #region ScrollBarDisplayStyle
        /// <summary>
        /// Indicates when the scrollbar should be shown for the control.
        /// </summary>
        [LocalizedDescription("LD_UltraFormattedTextEditorBase_P_ScrollBarDisplayStyle")]
        [LocalizedCategory("LC_Behavior")]
        public ScrollBarDisplayStyle ScrollBarDisplayStyle
        {
            get	
            {
                return this.Editor.ScrollBarDisplayStyle;
            }
            set
            {
                if (this.ScrollBarDisplayStyle != value)
                {
                    Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(ScrollBarDisplayStyle), (int)value);
                    
                    this.Editor.ScrollBarDisplayStyle = value;
                    if (this.externalEditor != null)
                        this.externalEditor.ScrollBarDisplayStyle = value;

                    this.NotifyPropChange(PropertyIds.ScrollBarDisplayStyle);
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="ScrollBarDisplayStyle"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="ScrollBarDisplayStyle"/> should be persisted.</returns>
        protected bool ShouldSerializeScrollBarDisplayStyle()
        {
            return this.DefaultScrollBarDisplayStyle != this.ScrollBarDisplayStyle;
        }

        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollBarDisplayStyle()
        {
            this.ScrollBarDisplayStyle = DefaultScrollBarDisplayStyle;
        } 
        #endregion //ScrollBarDisplayStyle

        #region ScrollBarLook
        /// <summary>
        /// Returns or sets an object that specifies the appearance of the scrollbar displayed in the control.
        /// <p class="body">When the value of <b>ScrollBarDisplayStyle</b> is a value other than None, the scroll bar may be displayed when
        /// the button appears. If the scrollbar is being displayed, this property specifies the way in which the scrollbar is visually presented.
        /// </p>
        /// <p class="body">The appearance of the scrollbar is separately configurable, including its background color, the button color, and various arrow and highlighted colors. For more information on how scrollbar colors and other attributes are configured, see the topic for the <b>UltraWinScrollBar.ScrollBarLook</b> property of the <b>UltraWinScrollBar</b> control.</p>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_ScrollBarLook_P_ScrollBarLook")]
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook
        {
            get
            {
                if (this.scrollbarLook == null)
                {
                    this.scrollbarLook = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook( this.Appearances );

                    this.scrollbarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.scrollbarLook;
            }
            set
            {
                if (this.scrollbarLook == value)
                    return;

                if (this.scrollbarLook != null)
                    this.scrollbarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.scrollbarLook = value;

                if (this.scrollbarLook != null)
                {
                    this.scrollbarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                    this.scrollbarLook.InitializeAppearances( this.Appearances );
                }

                this.NotifyPropChange(PropertyIds.ScrollBarLook, null);
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="ScrollBarLook"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="ScrollBarLook"/> should be persisted.</returns>
        protected bool ShouldSerializeScrollBarLook()
        {
            if ( null != this.scrollbarLook )
                return this.scrollbarLook.ShouldSerialize();
            else
                return false;
        }
        #endregion //ScrollBarLook
        #endregion // Public Properties

        #region Public Methods

        #region CalcIdealSize
        /// <summary>
        /// Calculates and returns the required size to display the content of the editor.
        /// </summary>
        /// <returns></returns>
        public Size CalcIdealSize()
        {
            Size proposedSize = Size.Empty;

            // Take into consideration any maxima. In particular, maxima can be 
            // useful in wrapping the text (because width is part of the required size 
            // calculation).
            // 
            proposedSize.Width = this.MaximumSize.Width;

            return this.CalcIdealSize(proposedSize);
        } 
        #endregion //CalcIdealSize

        #region CalcIdealSize(Size)

        /// <summary>
        /// Calculates the required size to display the contents of the editor.
        /// </summary>
        /// <param name="proposedSize">The proposed size.</param>
        /// <returns>An instance of the size structure.</returns>
        public Size CalcIdealSize(Size proposedSize)
        {
            return this.Editor.GetSize(this.EditorOwnerInfo, this.EditorOwnerContext, false, true, true, proposedSize.Width);
        }
        #endregion CalcIdealSize (Size)
      
        #region ResolveCustomAreaAppearance

        /// <summary>
        /// Method to access the custom area appearances.
        /// </summary>
        /// <param name="appData">Contains the resolved appearance properties.</param>
        /// <param name="flags">Identifies the properties to resolve.</param>
        /// <param name="customArea">Identifies the custom area to resolve.</param>
        /// <returns>True if the appearance was resolved and false otherwise.</returns>
        public bool ResolveCustomAreaAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, string customArea)
        {
            AppearancesManager aSet = this.AppearanceManager;
            switch (customArea)
            {
                case "Link":
                    aSet.ResolveAppearance((int)AppearanceIndex.LinkAppearance, ref appData, ref flags);
                    break;
                case "ActiveLink":
                    aSet.ResolveAppearance((int)AppearanceIndex.ActiveLinkAppearance, ref appData, ref flags);
                    break;
                case "HotTrackedLink":
                    aSet.ResolveAppearance((int)AppearanceIndex.HotTrackLinkAppearance, ref appData, ref flags);
                    break;
                case "VisitedLink":
                    aSet.ResolveAppearance((int)AppearanceIndex.VisitedLinkAppearance, ref appData, ref flags);
                    break;
                default:
                    return false;
            }
			return true;
        }
        #endregion //ResolveCustomAreaAppearance

        #region ResolveAppearance

        /// <summary>
        /// Returns the resolved appearance for a control, but not for subobjects.
        /// </summary>
        /// <param name="appData">Appearance object that gets updated with the resolved values.</param>
        /// <param name="requestedProps">Flags that specify which properties to resolve.</param>
        public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.ResolveAppearance(ref appData, ref requestedProps, true);
        }

        internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveDefaults)
        {
            ResolutionOrderInfo orderInfo = Infragistics.Win.Misc.StyleUtils.GetResolutionOrder(this);
            UIRole role = Infragistics.Win.Misc.StyleUtils.GetMainRole(this);

            // Role states are resolved before the normal state and control appearance, so
            // hot-track, read-only and focus settings win where they overlap.
            if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
            {
                if (Infragistics.Win.Misc.StyleUtils.IsHottracking(this))
                    role.ResolveAppearance(ref appData, ref requestedProps, RoleState.HotTracked);

                if (this.IsReadOnly)
                    role.ResolveAppearance(ref appData, ref requestedProps, RoleState.ReadOnly);

                if (this.ContainsFocus)
                    role.ResolveAppearance(ref appData, ref requestedProps, RoleState.EditMode);
            }

            if (orderInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appData, ref requestedProps, RoleState.Normal);

            // The control's own Appearance is merged between the style passes, so the resolution
            // order decides whether the style or the control wins.
            if (orderInfo.UseControlInfo)
                this.AppearanceManager.ResolveAppearance((int)AppearanceIndex.Appearance, ref appData, ref requestedProps);

            if (orderInfo.UseStyleAfter && null != role)
                role.ResolveAppearance(ref appData, ref requestedProps, RoleState.Normal);

            // Merging clears the flags it resolves. Zero means every requested property is set, so
            // defaults are not needed.
            if (requestedProps == 0)
                return;

            if (resolveDefaults == false)
                return;

            this.ResolveDefaultColors(ref appData, ref requestedProps);
        }

        #endregion // ResolveAppearance

        #region Reset Methods

        #region ResetBorderStyle
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBorderStyle()
        {
            // Goes through the BorderStyle setter, so the cache and element are dirtied and a
            // notification is raised.
            this.BorderStyle = UIElementBorderStyle.Default;
        } 
        #endregion //ResetBorderStyle

        #region ResetPadding
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPadding()
        {
            this.Padding = Size.Empty;
        } 

        #endregion //ResetPadding

        #region ResetTextSmoothingMode
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTextSmoothingMode()
        {
            this.TextSmoothingMode = TextSmoothingMode.Default;
        } 
        #endregion // ResetTextSmoothingMode

        #region ResetAppearance
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            if (this.appearanceManager != null)
                this.appearanceManager.ResetAppearance((int)AppearanceIndex.Appearance);
        } 
        #endregion //ResetAppearance

        #region ResetShowTitleToolTips
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowTitleToolTips()
        {
            this.ShowTitleToolTips = true;
        } 
        #endregion //ResetShowTitleToolTips

        #region ResetUnderlineLinks
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUnderlineLinks()
        {
            this.UnderlineLinks = UnderlineLink.Default;
        } 	
        #endregion //ResetUnderlineLinks

        #region ResetTreatValueAs
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTreatValueAs()
        {
            this.TreatValueAs = TreatValueAs.FormattedText;
        } 
        #endregion //ResetTreatValueAs

        #region ResetActiveLinkAppearance
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActiveLinkAppearance()
        {
            if (this.appearanceManager != null)
                this.appearanceManager.ResetAppearance((int)AppearanceIndex.ActiveLinkAppearance);
        } 
        #endregion //ResetActiveLinkAppearance

        #region ResetHotTrackLinkAppearance
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHotTrackLinkAppearance()
        {
            if (this.appearanceManager != null)
                this.appearanceManager.ResetAppearance((int)AppearanceIndex.HotTrackLinkAppearance);
        } 
        #endregion //ResetHotTrackLinkAppearance

        #region ResetLinkAppearance
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetLinkAppearance()
        {
            if (this.appearanceManager != null)
                this.appearanceManager.ResetAppearance((int)AppearanceIndex.LinkAppearance);
        } 
        #endregion //ResetLinkAppearance

        #region ResetVisitedLinkAppearance
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisitedLinkAppearance()
        {
            if (this.appearanceManager != null)
                this.appearanceManager.ResetAppearance((int)AppearanceIndex.VisitedLinkAppearance);
        } 
        #endregion //ResetVisitedLinkAppearance

        #region ResetBaseURL
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBaseURL()
        {
            this.BaseURL = null;
        } 
        #endregion //ResetBaseURL

        #region PerformAction
        /// <summary>
        /// Performs action in edit mode.
        /// </summary>
        /// <param name="actionCode">
        /// <p class="body">Action code indicating action to undertake during edit operation.</p>
        /// <p class="body">If not in edit mode, this method will return false regardless of the action code.
        /// </p>
        /// </param>
        /// <param name="shift">True if the shift key is pressed down.</param>
        /// <param name="control">True if the control key is pressed down.</param>
        /// <returns>True if the operation succeeds; otherwise, false.</returns>
        public virtual bool PerformAction(FormattedLinkEditorAction actionCode, bool shift, bool control)
        {
            return this.Editor.PerformAction(actionCode, shift, control);
        }	
        #endregion //PerformAction

        #region ResetScrollBarLook
        /// <summary>
        /// Resets the property to its intial value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollBarLook()
        {
            if (this.scrollbarLook != null)
                this.scrollbarLook.Reset();
        } 
        #endregion // ResetScrollBarLook

        #endregion Reset Methods

        #region Event Firing

        #region OnParseError
        protected virtual void OnParseError(ParseErrorEventArgs e)
        {
            ParseErrorEventHandler eventDelegate = (ParseErrorEventHandler)this.Events[EVENT_PARSEERROR];
            if ( null != eventDelegate )
            {
                // only fire the event if it's enabled
                if ( this.EventManager.CanFireEvent(EventIds.ParseError) )
                {
                    this.EventManager.IncrementInProgress( EventIds.ParseError );
                    try
                    {
                        eventDelegate(this, e);
                    }
                    finally
                    {
                        this.EventManager.DecrementInProgress( EventIds.ParseError );
                    }
                }
            }
        } 
        #endregion //OnParseError

        #region OnValueChanged
        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler eventDelegate = (EventHandler)this.Events[EVENT_VALUECHANGED];
            if ( null != eventDelegate )
            {
                // only fire the event if it's enabled
                if ( this.EventManager.CanFireEvent(EventIds.ValueChanged) )
                {
                    this.EventManager.IncrementInProgress( EventIds.ValueChanged );
                    try
                    {
                        eventDelegate(this, e);
                    }
                    finally
                    {
                        this.EventManager.DecrementInProgress( EventIds.ValueChanged );
                    }
                }
            }
        } 
        #endregion //OnValueChanged

        #region OnLinkClicked
        protected virtual void OnLinkClicked(LinkClickedEventArgs e)
        {
            LinkClickedEventHandler eventDelegate = (LinkClickedEventHandler)this.Events[EVENT_LINKCLICKED];
            if ( null != eventDelegate )
            {
                // only fire the event if it's enabled
                if ( this.EventManager.CanFireEvent(EventIds.LinkClicked) )
                {
                    this.EventManager.IncrementInProgress( EventIds.LinkClicked );
                    try
                    {
                        eventDelegate(this, e);
                    }
                    finally
                    {
                        this.EventManager.DecrementInProgress( EventIds.LinkClicked );
                    }
                }
            }
        } 
        #endregion //OnLinkClicked
        #endregion EventFiring
        #endregion Public Methods

        #region ControlUIElement
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (this.element == null)
                {
                    this.element = this.CreateControlUIElement();
                    // A new element starts at the control's client rectangle.
                    this.element.Rect = this.ClientRectangle;
                }

                return this.element;
            }
        }
        #endregion // ControlUIElement

        #region ShouldSerialize Method

        #region ShouldSerializeBorderStyle
        /// <summary>
        /// Indicates whether the <see cref="BorderStyle"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="BorderStyle"/> should be persisted.</returns>
        protected bool ShouldSerializeBorderStyle()
        {
            return this.borderStyle != UIElementBorderStyle.Default;
        } 
        #endregion //ShouldSerializeBorderStyle

        #region ShouldSerializePadding
        /// <summary>
        /// Indicates whether the <see cref="Padding"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="Padding"/> should be persisted.</returns>
        protected bool ShouldSerializePadding()
        {
            return Size.Empty != this.padding;
        }
        #endregion //ShouldSerializePadding

        #region ShouldSerializeAppearance
        /// <summary>
        /// Indicates whether the <see cref="Appearance"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="Appearance"/> should be persisted.</returns>
        protected bool ShouldSerializeAppearance()
        {
            if (this.appearanceManager != null)
                return this.appearanceManager.ShouldSerializeAppearance((int)AppearanceIndex.Appearance);

            return false;
        } 
        #endregion //ShouldSerializeAppearance

        #region ShouldSerializeShowTitleToolTips
        /// <summary>
        /// Indicates whether the <see cref="ShowTitleToolTips"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="ShowTitleToolTips"/> should be persisted.</returns>
        protected bool ShouldSerializeShowTitleToolTips()
        {
            return !ShowTitleToolTips;
        }
        #endregion //ShouldSerializeShowTitleToolTips

        #region ShouldSerializeUnderlineLinks
        /// <summary>
        /// Indicates whether the <see cref="UnderlineLinks"/> should be persisted.
        /// </summary>
        /// <returns>True if the  <see cref="UnderlineLinks"/> should be persisted.</returns>
        protected bool ShouldSerializeUnderlineLinks()
        {
            return this.UnderlineLinks != UnderlineLink.Default;
        } 
        #endregion //ShouldSerializeUnderlineLinks

        #region ShouldSerializeTreatValueAs
        /// <summary>
        /// Indicates whether the <see cref="TreatValueAs"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="TreatValueAs"/> should be persisted.</returns>
        protected bool ShouldSerializeTreatValueAs()
        {
            return this.TreatValueAs != TreatValueAs.FormattedText;
        }	
        #endregion //ShouldSerializeTreatValueAs

        #region ShouldSerializeTextSmoothingMode
        /// <summary>
        /// Indicates whether the <see cref="TextSmoothingMode"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="TextSmoothingMode"/> should be persisted.</returns>
        protected bool ShouldSerializeTextSmoothingMode()
        {
            return this.TextSmoothingMode != TextSmoothingMode.Default;
        } 
        #endregion //ShouldSerializeTextSmoothingMode

        #region ShouldSerializeActiveLnkAppearance
        /// <summary>
        /// Indicates whether the <see cref="ActiveLinkAppearance"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="ActiveLinkAppearance"/> should be persisted.</returns>
        protected bool ShouldSerializeActiveLinkAppearance()
        {
            if (this.appearanceManager != null)
                return this.appearanceManager.ShouldSerializeAppearance((int)AppearanceIndex.ActiveLinkAppearance);

            return false;
        }	
        #endregion //ShouldSerializeActiveLnkAppearance

        #region ShouldSerializeHotTrackLinkAppearance
        /// <summary>
        /// Indicates whether the <see cref="HotTrackLinkAppearance"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="HotTrackLinkAppearance"/> should be persisted.</returns>
        protected bool ShouldSerializeHotTrackLinkAppearance()
        {
            if (this.appearanceManager != null)
                return this.appearanceManager.ShouldSerializeAppearance((int)AppearanceIndex.HotTrackLinkAppearance);

            return false;
        } 
        #endregion //ShouldSerializeHotTrackLinkAppearance

        #region ShouldSerializeLinkAppearance
        /// <summary>
        /// Indicates whether the <see cref="LinkAppearance"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="LinkAppearance"/> should be persisted.</returns>
        protected bool ShouldSerializeLinkAppearance()
        {
            if (this.appearanceManager != null)
                return this.appearanceManager.ShouldSerializeAppearance((int)AppearanceIndex.LinkAppearance);

            return false;
        } 
        #endregion //ShouldSerializeLinkAppearance

        #region ShouldSerializeVisitedLinkAppearance
        /// <summary>
        /// Indicates whether the <see cref="VisitedLinkAppearance"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="VisitedLinkAppearance"/> should be persisted.</returns>
        protected bool ShouldSerializeVisitedLinkAppearance()
        {
            if (this.appearanceManager != null)
                return this.appearanceManager.ShouldSerializeAppearance((int)AppearanceIndex.VisitedLinkAppearance);

            return false;
        }
        #endregion //ShouldSerializeVisitedLinkAppearance

        #region ShouldSerializeBaseURL
        /// <summary>
        /// Indicates whether the <see cref="BaseURL"/> should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="BaseURL"/> should be persisted.</returns>
        protected bool ShouldSerializeBaseURL()
        {
            if (this.BaseURL != null)
                return this.BaseURL.Length > 0;
            return false;
        }
        #endregion //ShouldSerializeBaseURL
        #endregion // ShouldSerialize Method

        #region CreateComponentRole
        protected override ComponentRole CreateComponentRole()
        {
            return new Infragistics.Win.Misc.MiscControlRole( this, Infragistics.Win.Misc.StyleUtils.ComponentType.UltraFormattedLinkLabel );
        } 
        #endregion //CreateComponentRole

        #region OnAppStyleChanged

        internal void OnAppStyleChanged()
        {
            // App-style changes can arrive while the control is being torn down, so they are
            // ignored then.
            if (!this.Disposing && !this.IsDisposed)
            {
                this.SyncBackColor();
                this.DirtyElement();
                this.SetIdealSizeHelper();
            }
        }

        #endregion // OnAppStyleChanged

        #region CreateControlUIElement



        internal abstract FormattedTextEditorControlUIElementBase CreateControlUIElement();


        #endregion // CreateControlUIElement 
       
        #region OnCreateControl
        /// <summary>
        /// Overriden. Called when the control is created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.SyncBackColor();
        }	
        #endregion // OnCreateControl

        #region IProvidesEmbeddableEditor.Editor
        EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
        {
            get { return this.ExternalLinkEditor; }
        } 
        #endregion // IProvidesEmbeddableEditor.Editor

        #region IFormattedTextEditorDesignInfoBase.GetTextBaseLine
        DefaultableInteger IFormattedTextEditorDesignInfoBase.GetTextBaseLine()
        {
            FormattedLinkEmbeddableUIElement mainUIElement = (FormattedLinkEmbeddableUIElement)this.ControlUIElement.GetDescendant( typeof( FormattedLinkEmbeddableUIElement ) );
            int val = null == mainUIElement ? -1 : this.Editor.GetTextBaseLine( mainUIElement );
            // Falls back to the control height when there is no text element or the baseline is
            // not positive.
            return new DefaultableInteger( val > 0 ? val : Height );
        }
        #endregion

        #endregion // UltraFormattedLinkLabel
        #endregion
    }
    #endregion // UltraFormattedTextEditorBase

}
