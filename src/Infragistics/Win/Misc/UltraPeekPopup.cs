using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc.PeekPopup.Internal;
using Infragistics.Win.Peek;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A control that on default is hidden until you demand it shows itself.
    /// </summary>
    /// <remarks>
    /// <p class="body">The UltraPeekPopup component provides a mechanism that allows small bits of information to be displayed momentarily.</p>
    /// <p class="body">You can select from different styles that will style all aspects of the UltraPeekPopup control.</p>
    /// <p class="body">The UltraPeekPopup is then responsible for when it shows and when it hides itself.  For more information on this behavior, see the AutoHideDelay property.</p>
    /// </remarks>
    /// <seealso cref="UltraPeekPopup.AutoHideDelay"/>      
    [ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraPeekPopup.png")]
    [InfragisticsFeature(FeatureName = "UltraPeekPopup")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [DefaultEvent("Opening")]
    [DefaultProperty("Content")]
    [Designer("Infragistics.Win.Misc.Design.UltraPeekPopupDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    [ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]
    [LocalizedDescription("LD_UltraPeekPopup")]
    public class UltraPeekPopup : Infragistics.Win.UltraComponentControlManagerBase, IPopupItemProvider, IPopupItem, IPeekOwner, ISupportInitialize, IUltraLicensedComponent
    {
        #region Private Members

        #region Events

        private static readonly Object EventOpening = new Object();
        private static readonly Object EventOpened = new Object();
        private static readonly Object EventClosed = new Object();

        [
    LocalizedDescription("LD_UltraPeekPopup_E_Opening"),
    LocalizedCategory("LC_Action")]
        public event CancelEventHandler Opening
        {
            add
            {
                this.Events.AddHandler(UltraPeekPopup.EventOpening, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraPeekPopup.EventOpening, value);
            }
        }

        [
    LocalizedDescription("LD_UltraPeekPopup_E_Opened"),
    LocalizedCategory("LC_Action")]
        public event EventHandler Opened
        {
            add
            {
                this.Events.AddHandler(UltraPeekPopup.EventOpened, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraPeekPopup.EventOpened, value);
            }
        }

        [
    LocalizedDescription("LD_UltraPeekPopup_E_Closed"),
    LocalizedCategory("LC_Action")]
        public event EventHandler Closed
        {
            add
            {
                this.Events.AddHandler(UltraPeekPopup.EventClosed, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraPeekPopup.EventClosed, value);
            }
        }

        protected virtual void OnOpening(CancelEventArgs e)
        {
            CancelEventHandler handler = (CancelEventHandler)this.Events[UltraPeekPopup.EventOpening];

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnOpened(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[UltraPeekPopup.EventOpened];

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnClosed(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[UltraPeekPopup.EventClosed];

            if (handler != null)
            {
                handler(this, e);
            }
        }

        private static readonly Object EventUpdatePeek = new object();

        #endregion // Events

        private AppearanceHolder appearanceHolder;
        private int autoHideDelay;
        private UIElementButtonStyle buttonStyle;
        private string caption;
        private AppearanceHolder captionAppearanceHolder;

        private IContainer container = null;
        
        private PeekCaptionButtonsCollection captionButtonsLeft;
        private PeekCaptionButtonsCollection captionButtonsRight;

        private Control content;
        private Rectangle exclusionRect = Rectangle.Empty;

        private bool isDisplayed;
        private bool isInitializing;
        private UltraLicense license;

        private Form nullOwnerForm;
        private PeekControl peekControl;
        private PeekLocation peekLocation;
        private Control popupOwner;

        private PeekLocation peekLocationShowProvided;
        private Control sourceControl;
        private PeekStyle style;

        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;        

        #endregion // Private Members

        #region Constructors

        /// <summary>
        /// Creates a new <see cref="UltraPeekPopup"/> control.
        /// </summary>
        public UltraPeekPopup()
        {
            this.license = Utilities.ValidateLicense(typeof(UltraPeekPopup), this);
        }

        /// <summary>
        /// Creates a new <see cref="UltraPeekPopup"/> control.
        /// </summary>
        /// <param name="container">The <see cref="IContainer"/> that the control will be added to.</param>
        public UltraPeekPopup(IContainer container) : this()
        {
            this.container = container;
            if (this.container != null)
            {
                this.container.Add(this);
            }
        }

        #endregion // Constructors

        #region IPopupItem Members

        bool IPopupItem.IsDisplayed
        {
            get { return this.IsDisplayed; }
        }

        Control IPopupItem.SourceControl
        {
            get { return this.sourceControl; }
        }

        #endregion // IPopupItem Members

        #region IPopupItemProvider Members

        IPopupItem IPopupItemProvider.GetPopupItem(string key)
        {
            // This popup is its own only item, so the key is ignored.
            return this;
        }

        string[] IPopupItemProvider.GetPopupList()
        {
            // A single entry is always returned; it is null when no Content is set. The site name
            // is preferred because it is the name shown in the designer.
            string name = null;
            if (this.content != null)
            {
                if (this.content.Site != null)
                {
                    name = this.content.Site.Name;
                }
                else
                {
                    name = this.content.Name;
                }
            }
            return new string[]
                      {
                          name
                      };
        }

        string IPopupItemProvider.VerifyPopupItemKey(string key)
        {
            string name = null;
            if (this.content != null)
            {
                if (this.content.Site != null)
                {
                    name = this.content.Site.Name;
                }
                else
                {
                    name = this.content.Name;
                }
            }
            return name;
        }
        #endregion // IPopupItemProvider Members

        #region IPeekOwner Members

        int IPeekOwner.AutoHideDelay
        {
            get { return this.AutoHideDelay; }
        }

        UIElementButtonStyle IPeekOwner.ButtonStyle
        {
            get { return this.ButtonStyle; }
        }

        string IPeekOwner.Caption
        {
            get { return this.Caption; }
        }

        PeekCaptionButtonsCollection IPeekOwner.CaptionButtonsLeft
        {
            get { return this.CaptionButtonsLeft; }
        }

        PeekCaptionButtonsCollection IPeekOwner.CaptionButtonsRight
        {
            get { return this.CaptionButtonsRight; }
        }

        Padding IPeekOwner.CaptionMargin
        {
            get { return this.CaptionMarginResolved; }
        }

        Control IPeekOwner.Content
        {
            get { return this.content; }
        }

        Padding IPeekOwner.ContentMargin
        {
            get { return this.ContentMarginResolved; }
        }

        Rectangle IPeekOwner.ExclusionRect
        {
            get
            {
                // An explicit exclusion rect wins. Otherwise the source control's display area in
                // screen coordinates is used, and with neither the result is empty.
                return this.exclusionRect.IsEmpty ?
                    this.sourceControl != null ? this.sourceControl.RectangleToScreen(this.sourceControl.DisplayRectangle) : Rectangle.Empty :
                    this.exclusionRect;
            }
        }

        void IPeekOwner.OnPeekClosed()
        {
            // The peek closing by itself, for example on auto-hide, goes through the same cleanup
            // as a drop-down close-up.
            this.OnDropDownManagerCloseUp(this, EventArgs.Empty);
        }

        event EventHandler IPeekOwner.UpdatePeek
        {
            add
            {
                this.Events.AddHandler(UltraPeekPopup.EventUpdatePeek, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraPeekPopup.EventUpdatePeek, value);
            }
        }

        void IPeekOwner.ResolvePeekAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole uiRole)
        {
            this.ResolveAppearance(ref appearance, ref requestedProps);
        }

        void IPeekOwner.ResolvePeekCaptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole uiRole)
        {
            this.ResolveCaptionAppearance(ref appearance, ref requestedProps);
        }

        Control IPeekOwner.Owner
        {
            get
            {
                return this.popupOwner;
            }
        }

        PeekLocation IPeekOwner.PreferredLocation
        {
            // A location passed to Show overrides the property for that showing only.
            get { return this.peekLocationShowProvided != PeekLocation.Default ? this.peekLocationShowProvided : this.PeekLocationResolved; }
        }

        #endregion // IPeekOwner Members

        #region IUltraLicensedComponent Members

        /// <summary>
        /// Returns the <see cref="UltraLicense"/> that was validated for this component.
        /// </summary>
        UltraLicense IUltraLicensedComponent.License
        {
            get { return license; }
        }
        #endregion

        #region Base class overrides

		#region ChangeControlsEnabledState

		/// <summary>
        /// Changes the enabled state of the non-UIElement child controls which are maintained by the component control manager.
        /// </summary>
        protected override void ChangeControlsEnabledState()
        {
            // Reading this property creates the peek control if it does not exist yet.
            this.PeekControl.Enabled = this.Enabled;
        }

		#endregion

		#region ChangeControlsVisibleState

		/// <summary>
        /// Changes the visible state of the non-UIElement child controls which are maintained by the component control manager.
        /// </summary>
        protected override void ChangeControlsVisibleState()
        {
        }

		#endregion

		#region CreateComponentRole

		/// <summary>
		/// Creates the <see cref="ComponentRole"/> used to resolve the application styling of the UltraPeekPopup.
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new UltraPeekPopupComponentRole(this);
		}

		#endregion
		
		#region DirtyChildElements

		/// <summary>
        /// Invalidates the PeekControl if its handle has been created.
        /// </summary>
        protected override void DirtyChildElements()
        {
            if (this.peekControl != null
                && this.peekControl.IsHandleCreated)
            {
                this.peekControl.Invalidate();
            }
        }

		#endregion

		#region Dispose

		/// <summary>
        /// Releases the unmanaged resources used by the <see cref="UltraPeekPopup"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Specify true to release unmanaged and managed resources; otherwise false to release unmanaged resources only.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The popup is closed before teardown so the static table does not keep a
                // reference to this disposed instance.
                if (this.isDisplayed)
                {
                    this.Close();
                }

				// Content is released but not disposed; the caller keeps ownership of it.
				this.content = null;

                if (this.peekControl != null)
                {
                    // Handlers are removed before disposal so the control does not keep this
                    // component reachable.
                    this.peekControl.MouseEnterElement -= new UIElementEventHandler(this.OnControlMouseEnterElement);
                    this.peekControl.MouseLeaveElement -= new UIElementEventHandler(this.OnControlMouseLeaveElement);
                    this.peekControl.Dispose();
                    this.peekControl = null;
                }

                if (this.appearanceHolder != null)
                {
                    this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearanceHolder = null;
                }

                if (this.captionAppearanceHolder != null)
                {
                    this.captionAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.captionAppearanceHolder = null;
                }

                if (this.appearances != null)
                {
                    this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearances.Dispose();
                    this.appearances = null;
                }

                if (this.captionButtonsLeft != null)
                {
                    this.captionButtonsLeft.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.captionButtonsLeft.Dispose();
                    this.captionButtonsLeft = null;
                }

                if (this.captionButtonsRight != null)
                {
                    this.captionButtonsRight.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.captionButtonsRight.Dispose();
                    this.captionButtonsRight = null;
                }
            }

            base.Dispose(disposing);
        }
		#endregion

		#region InvalidateControls

		/// <summary>
        /// Invalidates the PeekControl to schedule it for repaint.
        /// </summary>
        protected override void InvalidateControls()
        {
            if (this.peekControl != null
                && this.peekControl.IsHandleCreated)
            {
                this.peekControl.Invalidate();
            }
        }

		#endregion

		#region OnPropertyChanged

		/// <summary>
		/// Invoked when a property is changed on a subobject that is being managed by a component.
		/// </summary>
		/// <param name="e">Property change info</param>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
		    PropChangeInfo propChange = e.ChangeInfo;
    		
		    if (propChange.PropId is PeekPopupPropertyIds)
		    {
		        switch ((PeekPopupPropertyIds)propChange.PropId)
			    {
                    // Changing the auto-hide delay does not update an open peek; all other popup
                    // properties refresh it.
                    case PeekPopupPropertyIds.AutoHideDelay:
				        break;
                    default:
				        this.FireUpdatePeekEvent();
				        break;
			    }
		    }
		    else if (propChange.PropId is UltraControlPropIds)
		    {
		        switch ((UltraControlPropIds)propChange.PropId)
			    {
                    case UltraControlPropIds.CreationFilter:
				        this.PeekControl.CreationFilter = this.CreationFilter;
				        break;
                    case UltraControlPropIds.CursorFilter:
				        this.PeekControl.CursorFilter = this.CursorFilter;
				        break;
                    case UltraControlPropIds.DrawFilter:
				        this.PeekControl.DrawFilter = this.DrawFilter;
				        break;
                    case UltraControlPropIds.TextRenderingMode:
				        this.PeekControl.TextRenderingMode = this.TextRenderingMode;
				        break;
                    case UltraControlPropIds.StyleSetName:
				        this.PeekControl.StyleSetName = this.StyleSetName;
				        break;
                    case UltraControlPropIds.UseAppStyling:
				        this.PeekControl.UseAppStyling = this.UseAppStyling;
				        break;
					case UltraControlPropIds.StyleLibraryName:
						this.PeekControl.StyleLibraryName = this.StyleLibraryName;
						break;					
			    }
		    }
    		
    		
		    base.OnPropertyChanged(e);
		}

		#endregion

		#region Visible

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool Visible
        {
            get { return base.Visible; }
            // Visibility is managed only through Show and Close, so setting it directly is
            // rejected.
            set { throw new NotSupportedException(); }
        }

		#endregion

		#endregion // Base class overrides

        #region Public Properties

        #region Appearance

        /// <summary>
        /// An <see cref="AppearanceBase"/> object used to control how the PeekPopup itself is displayed.
        /// </summary>
        [LocalizedDescription("LD_UltraPeekPopup_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            get
            {
                if (null == this.appearanceHolder)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // Make sure to set the collection onto the holder.
                //
                if (null == this.appearanceHolder.Collection)
                    this.appearanceHolder.Collection = this.Appearances;

                return this.appearanceHolder.Appearance;
            }

            set
            {
                if (null == this.appearanceHolder)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // Make sure to set the collection onto the holder.
                //
                if (null == this.appearanceHolder.Collection)
                    this.appearanceHolder.Collection = this.Appearances;

                if (value != this.appearanceHolder.Appearance)
                {
                    this.appearanceHolder.Appearance = value;
                    this.NotifyPropChange(PeekPopupPropertyIds.Appearance);
                }


            }
        }

        /// <summary>
        /// Indicates whether any <see cref="Appearance"/> properties have non-default values that need to be serialized.
        /// </summary>
        /// <returns>True if any properties need to be serialized.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAppearance()
        {
            return null != this.appearanceHolder && this.appearanceHolder.HasAppearance && this.appearanceHolder.ShouldSerialize();
        }
    		
        /// <summary>
        /// Resets all <see cref="Appearance"/> properties 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            if (this.ShouldSerializeAppearance())
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange(PeekPopupPropertyIds.Appearance);
            }
        }

        internal bool HasAppearance
        {
            get { return this.ShouldSerializeAppearance(); }
        }

        #endregion // Appearance

        #region Appearances

        private AppearancesCollection appearances;

        /// <summary>
        /// Returns a collection of <see cref="AppearanceBase"/> objects that were added to he collection.
        /// </summary>
        [LocalizedDescription("LD_UltraPeekPopup_P_Appearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearancesCollection Appearances
        { 
            get
            {
                if ( this.appearances == null)
                {
                    this.appearances = new AppearancesCollection( null );
                    this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                    
                return this.appearances;
            }
        }

        /// <summary>
        /// Indicates whether the collection contains any appearances that need persistance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAppearances()
        {
            // Only a non-empty collection is serialized, so an untouched popup writes no
            // Appearances code.
            return this.appearances == null ? false : this.appearances.Count > 0;
        }

        /// <summary>
        /// Removes any appearance objects that were added to the collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetAppearances()
        {
            if ( this.appearances != null )
            {
                this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.appearances = null;
            }
        }
    		
        #endregion // Appearances

        #region AutoHideDelay

        /// <summary>
        /// Gets or sets the amount of time, in milliseconds, before the PeekPopup will automatically close itself.
        /// </summary>
        /// <value>
        ///   <para>An Integer value indicating the amount of time in milliseconds.</para>
        ///   <para>The default value of this property is 0 milliseconds (0 indicates no automatic closing).</para>
        /// </value> 
        /// <exception cref="ArgumentException">
        ///         <para class="body">You try to set this to a value less than 0.</para>
        ///     </exception>
        [DefaultValue(0)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraPeekPopup_P_AutoHideDelay")]
        public int AutoHideDelay
        {
            get { return this.autoHideDelay; }
            set 
            {
                // A negative value is rejected; 0 means the popup never closes by itself.
                if (value < 0)
                    throw new ArgumentException(SR.GetString("LE_AutoHideDelayMustBeZeroOrGreater"));
                
                if (value != this.autoHideDelay)
                {
                    this.autoHideDelay = value;

                    this.NotifyPropChange( PeekPopupPropertyIds.AutoHideDelay );
                }
            }
        }

        #endregion AutoHideDelay

        #region ButtonStyle

        /// <summary>
        /// Returns the current visual style to use for drawing operating system borders around each button.
        /// </summary>
        [DefaultValue(UIElementButtonStyle.Default)]
        [LocalizedDescription("LD_UltraPeekPopup_P_ButtonStyle")]
        [LocalizedCategory("LC_Appearance")]
        public UIElementButtonStyle ButtonStyle
        {
            get { return this.buttonStyle; }
            set 
            {
                if ( value != this.buttonStyle )
                {
                    // Validated only when the value changes, so reassigning the current value
                    // never throws.
                    Utilities.VerifyIsValidEnum( typeof(UIElementButtonStyle), (int)value );

                    this.buttonStyle = value;
                    this.NotifyPropChange(PeekPopupPropertyIds.ButtonStyle);
                }
            }
        }
		#endregion // ButtonStyle

        #region Caption

        /// <summary>
        /// The string to use as a caption at the top of the PeekPopup.
        /// </summary>
        /// <remarks>
        ///     <p class="body">If empty, no caption will be shown at the top of the PeekPopup.</p>
        /// </remarks>
        [DefaultValue("")]
        [LocalizedDescription("LD_UltraPeekPopup_P_Caption")]
        [LocalizedCategory("LC_Appearance")]
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string Caption
        {
            get { return this.caption; }
            set
            {
                if (value == this.caption)
                    return;

                this.caption = value;

                this.NotifyPropChange(PeekPopupPropertyIds.Caption);   
            }
        }
        #endregion // Caption

        #region CaptionAppearance

        /// <summary>
        /// An <see cref="AppearanceBase"/> object used to control how the PeekPopup Caption is displayed.
        /// </summary>
        [LocalizedDescription("LD_UltraPeekPopup_P_CaptionAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase CaptionAppearance
        {
            get
            {
                if (null == this.captionAppearanceHolder)
                {
                    this.captionAppearanceHolder = new AppearanceHolder();
                    this.captionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // Make sure to set the collection onto the holder.
                //
                if (null == this.captionAppearanceHolder.Collection)
                    this.captionAppearanceHolder.Collection = this.Appearances;

                return this.captionAppearanceHolder.Appearance;
            }

            set
            {
                if (null == this.captionAppearanceHolder)
                {
                    this.captionAppearanceHolder = new AppearanceHolder();
                    this.captionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // Make sure to set the collection onto the holder.
                //
                if (null == this.captionAppearanceHolder.Collection)
                    this.captionAppearanceHolder.Collection = this.Appearances;

                if (value != this.captionAppearanceHolder.Appearance)
                {
                    this.captionAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PeekPopupPropertyIds.CaptionAppearance);
                }


            }
        }

        /// <summary>
        /// Indicates whether any <see cref="CaptionAppearance"/> properties have non-default values that need to be serialized.
        /// </summary>
        /// <returns>True if any properties need to be serialized.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeCaptionAppearance()
        {
            return null != this.captionAppearanceHolder && this.captionAppearanceHolder.HasAppearance && this.captionAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets all <see cref="CaptionAppearance"/> properties 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionAppearance()
        {
            if (this.ShouldSerializeCaptionAppearance())
            {
                this.captionAppearanceHolder.Reset();
                this.NotifyPropChange(PeekPopupPropertyIds.CaptionAppearance);
            }
        }

        internal bool HasCaptionAppearance
        {
            get { return this.ShouldSerializeCaptionAppearance(); }
        }

        #endregion // CaptionAppearance

        #region CaptionButtonsLeft

        /// <summary>
        /// Returns a <see cref="PeekCaptionButtonsCollection"/> instance containing all available buttons in the collection.
        /// </summary>
        [LocalizedDescription("LD_UltraPeekPopup_P_CaptionButtonsLeft")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PeekCaptionButtonsCollection CaptionButtonsLeft
        {
            get
            {
                if (null == this.captionButtonsLeft)
                {
                    this.captionButtonsLeft = new PeekCaptionButtonsCollection();
                    this.captionButtonsLeft.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.captionButtonsLeft;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="CaptionButtonsLeft"/> property is set to a instance.
        /// </summary>
        protected bool ShouldSerializeCaptionButtonsLeft()
        {
            return null != this.captionButtonsLeft && this.captionButtonsLeft.Count > 0;
        }

        /// <summary>
        /// Resets the value of the <see cref="CaptionButtonsLeft"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionButtonsLeft()
        {
            if (null != this.captionButtonsLeft)
                this.captionButtonsLeft.Clear();
        }
        /// <summary>
        /// Returns true if the Caption has any left side butons assigned to it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasButtonsLeft
        {
            get
            {
                return this.captionButtonsLeft != null ? this.captionButtonsLeft.Count > 0 : false;
            }
        }

        #endregion // CaptionButtonsLeft

        #region CaptionButtonsRight

        /// <summary>
        /// Returns a <see cref="PeekCaptionButtonsCollection"/> instance containing all available buttons in the collection.
        /// </summary>
        [LocalizedDescription("LD_UltraPeekPopup_P_CaptionButtonsRight")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PeekCaptionButtonsCollection CaptionButtonsRight
        {
            get
            {
                if (null == this.captionButtonsRight)
                {
                    this.captionButtonsRight = new PeekCaptionButtonsCollection();
                    this.captionButtonsRight.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.captionButtonsRight;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="CaptionButtonsRight"/> property is set to a instance.
        /// </summary>
        protected bool ShouldSerializeCaptionButtonsRight()
        {
            return null != this.captionButtonsRight && this.captionButtonsRight.Count > 0;
        }

        /// <summary>
        /// Resets the value of the <see cref="CaptionButtonsRight"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionButtonsRight()
        {
            if (null != this.captionButtonsRight)
                this.captionButtonsRight.Clear();
        }
        /// <summary>
        /// Returns true if the Caption has any right side buttons assigned to it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasButtonsRight
        {
            get
            {
                return this.captionButtonsRight != null ? this.captionButtonsRight.Count > 0 : false;
            }
        }

        #endregion // CaptionButtonsRight

        #region CaptionMargin

        private Nullable<Padding> captionMargin;

        /// <summary>
        /// Returns or sets the padding margins to apply to the Caption. 
        /// </summary>
        [LocalizedDescription("LD_UltraPeekPopup_P_CaptionMargin")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(null)]
        public Nullable<Padding> CaptionMargin
        {
            get { return this.captionMargin; }
            set 
            {
                if (value != this.captionMargin )
                {
                    this.captionMargin = value;
                    this.NotifyPropChange( PeekPopupPropertyIds.CaptionMargin );
                }
            }
        }

        private Padding CaptionMarginResolved
        {
            get
            {
                // An explicit margin always wins, even when there is no caption.
                if (this.captionMargin != null)
                    return (Padding)this.captionMargin;
        
                // With no caption text and no caption buttons there is no caption area, so it gets
                // no margin.
                if (!this.HasCaption)
                    return Padding.Empty;

                return ( Constants.Default_PeekCaptionMargin );
            }
        }

        #endregion // CaptionMargin

        #region ColorTable

        internal MicrosoftColorTable ColorTable
        {
            get
            {
                PeekStyle style = this.StyleResolved;

                switch (style)
                {
                    case PeekStyle.Office2003:
                        return Office2003ColorTable.Colors;

                    case PeekStyle.Office2007:
                        return Office2007ColorTable.Colors;

                    case PeekStyle.Office2010:
                        return Office2010ColorTable.Colors;

                    case PeekStyle.Office2013:
                        return Office2013ColorTable.Colors;

                    case PeekStyle.Scenic:
                        return ScenicRibbonColorTable.Colors;

                    case PeekStyle.VisualStudio2005:
                        return VisualStudio2005ColorTable.Colors;

                    case PeekStyle.WindowsVista:
                        return WindowsVistaColorTable.Colors;

                    default:
                        return Office2013ColorTable.Colors;

                }

            }
        }
		#endregion // ColorTable

        #region Content

        /// <summary>
        /// The control to use as the UltraPeekPopup.
        /// </summary>
        /// <remarks>
        ///     <p class="body">Once this property has been set, you cannot chage it to a different value until Close() is called.  <br />If you want to reset it while it is already displayed you need to call the Close() method then set the Content property.</p>
        /// </remarks>
        /// <exception cref="InvalidOperationException">
        ///         <para class="body">You try to change the value of this property to a different value after the UltraPeekPopup is displayed.</para>
        ///     </exception>
        [DefaultValue(null)]
        [LocalizedDescription("LD_UltraPeekPopup_P_Content")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter("Infragistics.Win.Design.Misc.UltraPeekPopupContentConverter, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
        public Control Content
        {
            get { return this.content; }
            set 
            {
                if (value == this.content)
                    return;

                // Content is the key in the static drop-down table, so changing it while displayed
                // would leave an entry that can never be removed.
                if (this.isDisplayed)
                    throw new InvalidOperationException(SR.GetString("LE__Exception_7"));

                this.content = value;
                // New content is hidden at once so it does not appear inside its designer or
                // parent form until the popup shows it.
                this.HideControl(value);

                this.NotifyPropChange(PeekPopupPropertyIds.Content);

            }

        }
        #endregion // Content

        #region ContentMargin

        private Nullable<Padding> contentMargin;

        /// <summary>
        /// Returns or sets the padding margins to apply to the Content. 
        /// </summary>
        [LocalizedDescription("LD_UltraPeekPopup_P_ContentMargin")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(null)]
        public Nullable<Padding> ContentMargin
        {
            get { return this.contentMargin; }
            set 
            {
                if ( value != this.contentMargin )
                {
                    this.contentMargin = value;
                    this.NotifyPropChange( PeekPopupPropertyIds.ContentMargin );
                }
            }
        }

        private Padding ContentMarginResolved
        {
            get
            {
                // An explicit margin always wins. Otherwise there are separate defaults depending
                // on whether a caption area exists.
                if (this.contentMargin != null)
                    return (Padding)this.contentMargin;
        
                if (!this.HasCaption)
                    return ( Constants.Default_PeekContentNoCaptionMargin );

                return ( Constants.Default_PeekContentMargin );
            }
        }

        #endregion // ContentMargin

        #region HasCaption

        private bool HasCaption
        {
            get
            {
                // A caption area exists if there is caption text or at least one button on either
                // side. Reading these properties creates empty button collections.
                if ( !string.IsNullOrEmpty( this.Caption ) ||
                    ( this.CaptionButtonsRight != null && this.CaptionButtonsRight.Count > 0 ) ||
                    ( this.CaptionButtonsLeft != null && this.CaptionButtonsLeft.Count > 0 ) )
                    return true;

                return false;
            }
        }
        #endregion // HasCaption

        #region IsDisplayed

        /// <summary>
        /// Indicates whether the UltraPeekPopup is currently displayed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDisplayed
        {
            get { return this.isDisplayed; }
        }
        #endregion IsDisplayed

        #region IsInitializing

        internal bool IsInitializing
        {
            get { return this.isInitializing; }
        }
		#endregion // IsInitializing

        #region PeekControl

        internal PeekControl PeekControl
        {
            get
            {
                if (null == this.peekControl)
                {
					// Created lazily. The filters and styling are copied once here; later changes
					// reach it through OnPropertyChanged.
					this.peekControl = new PeekControl( this.ComponentRole, StyleUtils.GetRoleName( StyleUtils.Role.UltraPeekPopup ), StyleUtils.GetRoleName( StyleUtils.Role.UltraPeekPopupCaption ) );
                    this.peekControl.MouseEnterElement += new UIElementEventHandler(this.OnControlMouseEnterElement);
                    this.peekControl.MouseLeaveElement += new UIElementEventHandler(this.OnControlMouseLeaveElement);

                    // Copy all of the property values to the peek control that can be set on the UltraPeekPopup.
                    //
                    this.peekControl.CreationFilter = this.CreationFilter;
                    this.peekControl.CursorFilter = this.CursorFilter;
                    this.peekControl.DrawFilter = this.DrawFilter;
                    this.peekControl.StyleLibraryName = this.StyleLibraryName;
                    this.peekControl.StyleSetName = this.StyleSetName;
                    this.peekControl.TextRenderingMode = this.TextRenderingMode;
                    this.peekControl.UseAppStyling = this.UseAppStyling;
                    
                    
                }

                return this.peekControl;

            }
        }
        #endregion // PeekControl

        #region PeekLocation

        /// <summary>
        /// Indicates where the UltraPeek Popup will be shown.
        /// </summary>
        [DefaultValue(PeekLocation.Default)]
        [LocalizedDescription("LD_UltraPeekPopup_P_PeekLocation")]
        [LocalizedCategory("LC_Behavior")]
        public PeekLocation PeekLocation
        {
            get { return this.peekLocation; }
            set
            {
                if (value != this.peekLocation)
                {
                    Utilities.VerifyIsValidEnum( typeof(PeekLocation), (int)value );
                    this.peekLocation = value;
                    this.NotifyPropChange(PeekPopupPropertyIds.PeekLocation);
                }
            }
        }

        private PeekLocation PeekLocationResolved
        {
            get 
            {
                if ( this.peekLocation != PeekLocation.Default )
                    return this.peekLocation;

                // Default resolves to showing below the item.
                return PeekLocation.BelowItem;
            }
        }

        #endregion // PeekLocation

        #region SourceControl

        /// <summary>
        /// Returns the control the UltraPeekPopup was last shown for.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control SourceControl
        {
            get { return this.sourceControl; }
        }
        #endregion // SourceControl

        #region Style

        /// <summary>
        /// The style to apply to this UltraPeekPopup.  
        /// </summary>
        /// <remarks>
        ///     <p class="body">For descriptions and examples of the styles, see the <see cref="PeekStyle"/> Enum page.</p>
        /// </remarks>
        [DefaultValue(PeekStyle.Default)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraPeekPopup_P_Style")]
        public PeekStyle Style
        {
            get { return this.style; }
            set
            {
                // Unlike the other enum setters, this validates before the equality check, so an
                // invalid value always throws.
                Utilities.VerifyIsValidEnum(typeof(PeekStyle), (int)value);

                if (value != this.style)
                {
                    this.style = value;
                    this.NotifyPropChange(PeekPopupPropertyIds.Style);
                }
            }
        }

        internal PeekStyle StyleResolved
        {
            get 
            {
                if (this.style != PeekStyle.Default)
                    return this.style;

                // Default resolves to Office2013, the same table ColorTable uses as its fallback.
                return PeekStyle.Office2013;

            }

        }
        #endregion Style

        #region SubObjectPropChangeHandler

        private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (null == this.subObjectPropChangeHandler)
                {
                    // The delegate is cached so the same instance is used for subscribing and
                    // unsubscribing; -= only removes a delegate equal to the one added.
                    this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                }

                return this.subObjectPropChangeHandler;
            }
        }
        #endregion //SubObjectPropChangeHandler

        #endregion // Public Properties

        #region Methods

        #region Public Methods

		#region Close

        /// <summary>
        /// Used to close down this UltraPeekPopup.  If it isn't already closed, that is.
        /// </summary>
        public virtual void Close()
        {
            if (!this.IsDisplayed)
                return;

            // The flag is cleared before the drop-down is closed. The close handler clears it
            // again and raises Closed.
            this.isDisplayed = false;

            DropDownManager.CloseDropDown(this.popupOwner);
        }
		#endregion

		#region Show

		/// <summary>
		/// This method displays the PeekPopup.
		/// </summary>
		/// <param name="peekLocation">
		///     This parameter dictates which location the PeekPopup should show itself at.
		///         By default, it shows at the mouse location before the display location of the PeekPopup has been specified and at the location
		///         specified in the PeekLocation property afterwards.
		/// </param>
		public void Show(PeekLocation peekLocation = PeekLocation.Default)
		{
			// Uses the cursor position in screen coordinates, with no owner control.
			this.Show(Control.MousePosition, peekLocation);
		}


		/// <summary>
		/// This method shows the PeekPopup at the specified Point.
		/// </summary>
		/// <param name="location">The <see cref="System.Drawing.Point"/> to display the control at.</param>
		/// <param name="peekLocation">This parameter dictates which location the PeekPopup should show itself at.</param>
		public void Show(Point location, PeekLocation peekLocation = PeekLocation.Default)
		{
			this.Show( null, location, peekLocation );
		}


		/// <summary>
		/// This method will position the PeekPopup relative to the specified WinForms Control using the location of the mouse as the starting Point.
		/// </summary>
		/// <param name="owner">The WinForms <see cref="Control"/> to display the PeekPopup relative to.</param>
		/// <param name="peekLocation">This parameter dictates which location the PeekPopup should show itself at.</param>
		public void Show(Control owner, PeekLocation peekLocation = PeekLocation.Default)
		{
			// Point.Empty leads to an empty exclusion rect, so the source control's display area
			// is used instead.
			this.Show(owner, Point.Empty, peekLocation);
		}


		/// <summary>
		/// This method will position the PeekPopup relative to the specified UIElement using the bounds of the UIElement as the points to position relative to.
		/// </summary>
		/// <param name="owningElement">The <see cref="UIElement"/> to display the PeekPopup relative to.</param>
		/// <param name="peekLocation">This parameter dictates which location the PeekPopup should show itself at.</param>
		public void Show(UIElement owningElement, PeekLocation peekLocation = PeekLocation.Default)
		{
			// A null element falls back to showing at the mouse position.
			if (owningElement == null)
			{
				this.Show(PeekLocation.Default);
				return;
			}

			Control owner = owningElement.Control;
			// An element not hosted in a control gives no screen coordinates, so nothing is shown.
			if (owner == null)
				return;

			// The element's drawing rect is converted from client to screen coordinates, so the
			// popup is placed around the element and avoids covering it.
			this.Show(owner, owner.RectangleToScreen(owningElement.DrawingRect), peekLocation);
		}


		/// <summary>
		/// This method shows the PeekPopup at the specified Point.
		/// </summary>
		/// <param name="owner">The WinForms <see cref="Control"/> to display the PeekPopup relative to.</param>
		/// <param name="location">The <see cref="System.Drawing.Point"/> to display the control at.</param>
		/// <param name="peekLocation">This parameter dictates which location the PeekPopup should show itself at.</param>
		public void Show(Control owner, Point location, PeekLocation peekLocation = PeekLocation.Default)
		{
			// An empty point means no anchor was given; a non-empty point becomes a 1x1 rectangle
			// so it can be used as an exclusion rectangle. Example: (200, 50) becomes {X=200,
			// Y=50, W=1, H=1}. Point (0, 0) also counts as empty and is treated as "no anchor".
			this.Show(owner, location.IsEmpty ? Rectangle.Empty : new Rectangle(location, new Size(1, 1)), peekLocation);
		}


		/// <summary>
		/// This method shows the PeekPopup at the specified the location relative to the control.
		/// </summary>
		/// <param name="owner">
		///     The Control that the UltraPeekPopup will be shown in relation to.
		/// </param>
		/// <param name="exclusionRect">
		///     The rect to show the UltraPeekPopup in relation to.
		/// </param>
		/// <param name="peekLocation">This parameter dictates which location the PeekPopup should show itself at.</param>
		public void Show(Control owner, Rectangle exclusionRect, PeekLocation peekLocation = PeekLocation.Default)
		{
			PopupInfo info = new PopupInfo(owner);
			info.ExclusionRect = exclusionRect;
			info.SourceControl = owner;
			this.Show(info, peekLocation);
		}


		/// <summary>
		/// This method shows the PeekPopup using the specified location information.
		/// </summary>
		/// <param name="info">
		///     Contains all the location information about the PeekPopup.
		/// </param>
		public virtual void Show(PopupInfo info)
		{
			this.Show(info, PeekLocation.Default);
		}


		/// <summary>
		/// This method shows the PeekPopup at the specified the location relative to the control.
		/// </summary>
		/// <param name="info">
		///     Contains all the location information about the PeekPopup.
		/// </param>
		/// <param name="peekLocation">This parameter dictates which location the PeekPopup should show itself at.</param>
		public void Show(PopupInfo info, PeekLocation peekLocation)
		{
			// Showing again while displayed closes the current popup first, so Opening and Closed
			// pair up and the drop-down table never holds two entries for the same popup.
			if (this.IsDisplayed)
				this.Close();

			CancelEventArgs e = new CancelEventArgs();
			// Opening is raised before the info and Content checks, so a handler sees it even when
			// the call then returns without showing anything and without raising Opened.
			this.OnOpening(e);
			if (e.Cancel)
				return;

			// With no info or no Content there is nothing to show; the call returns quietly and
			// the popup stays closed.
			if (info == null || this.content == null)
				return;

			Control owner = info.Owner;
			// With no owner control, a hidden top-most tool window is created and shown far off
			// screen so the drop-down has a window to attach to.
			if (owner == null)
			{
				Form noOwner = this.CreateNullOwnerForm();
				owner = noOwner;
				this.nullOwnerForm = noOwner;

				// Set the dummy parent form's properties properly to insure that any
				// clicks on it or currently active windows aren't deviated
				noOwner.ShowInTaskbar = false;

				noOwner.StartPosition = FormStartPosition.Manual;
				// Placed at (-10000, -10000) so the helper form is never seen on any normal
				// monitor layout.
				noOwner.Location = new Point( -10000, -10000 );
				noOwner.TopMost = true;

				// The form is shown and activated before ShowPeek, so the drop-down has an active
				// window to hang from.
				noOwner.Show();
				noOwner.Activate();
			}
			
			this.popupOwner = owner;
			this.sourceControl = info.SourceControl;
			this.exclusionRect = info.ExclusionRect;
			// This value beats the PeekLocation property only for this showing; the close handler
			// resets it to Default.
			this.peekLocationShowProvided = peekLocation;

			// ShowPeek reads the owner, source control, exclusion rect and location through
			// IPeekOwner, so those fields must be set before this call.
			this.PeekControl.ShowPeek(this);

			// IsDisplayed comes from the drop-down manager and not from ShowPeek. If the drop-down
			// did not open, Opened is not raised and the popup is not added to the table.
			this.isDisplayed = DropDownManager.IsDroppedDown( this.popupOwner );

			if (this.isDisplayed)
			{
				// The table is keyed by Content, so only one displayed popup can hold a given
				// Content control; Hashtable.Add throws on a duplicate key.
				UltraPeekPopup.AddToDropDownList(this, this.content);
				this.OnOpened(EventArgs.Empty);
			}
		}

		#endregion // Show

        /// <summary>
        /// Used prior to setting one or more of the UltraPeekPopup properties to suspend determining the resolved
        /// display properties until EndInit is called. A common scenario is to configure the UltraPeekPopup at
        /// run-time between calls to BeginInit and EndInit in order to avoid redundant determination of the resolved
        /// display properties with each property setting.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            this.isInitializing = true;
            this.OnBeginInit();
        }

        /// <summary>
        /// This should be called after BeginInit and a bunch of setting and getting of the UltraPeekPopup properties
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            this.isInitializing = false;
            this.OnEndInit();
        }

        /// <summary>
        /// Invoked when initialization of the UltraPeekPopup begins.
        /// </summary>
        protected virtual void OnBeginInit()
        {
        }

        /// <summary>
        /// Invoked when initialization of the UltraPeekPopup ends.
        /// </summary>
        protected virtual void OnEndInit()
        {
        }

        /// <summary>
        /// Returns the displayed UltraPeekPopup whose content is, or contains, the specified control.
        /// </summary>
        public static UltraPeekPopup FromControl(Control control)
        {
            // Searches only popups that are displayed now. A control matches if it is the Content
            // itself or any nested child of it.
            if (null != dropDownTable && DropDownList.Count > 0)
            {
                foreach (Control droppedDownControl in dropDownTable.Keys)
                {
                    if (control == droppedDownControl || IsChildControl(droppedDownControl, control))
                    {
                        return DropDownList[droppedDownControl] as UltraPeekPopup;
                    }
                }
            }

            return null;
        }

		#endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Used to create the toolWindow to hide our UltraPeekPopup display if the control we are showing ourselves in is null.
        /// </summary>
        /// <returns></returns>
        private Form CreateNullOwnerForm()
        {
            // If the tool-window subclass is refused under restricted permissions, a plain Form is
            // used instead, which still shows a taskbar-less window.
            Form form;
            try
            {
                form = this.CreateNullOwnerFormUnsafe();
            }
            catch (SecurityException)
            {
                form = new Form();
            }

            return form;
        }

        private Form CreateNullOwnerFormUnsafe()
        {
            return new ToolWindow();
        }

        internal void FireUpdatePeekEvent()
        {
            EventHandler handler = this.Events[UltraPeekPopup.EventUpdatePeek] as EventHandler;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
		private void HideControl(Control control)
		{
			// When you set the Content property, the content control's Visible property is set 
			// to false. The expectation is that the UltraPeekPopup will hide the content control 
			// until it is ready to show it.
			// 
			if (control != null)
			{
				// The Visible descriptor is tried first, so at design time the change goes through
				// the designer's property path; Control.Visible is the fallback.
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(control);
				PropertyDescriptor visibleDescriptor = properties != null ? properties["Visible"] : null;
				if (visibleDescriptor != null)
					visibleDescriptor.SetValue(control, false);
				else
					control.Visible = false;
			}
		}

        private void OnControlMouseEnterElement(object sender, UIElementEventArgs e)
        {
            ((IUltraControl)this).FireMouseEnterElement(e);
        }

        private void OnControlMouseLeaveElement(object sender, UIElementEventArgs e)
        {
            ((IUltraControl)this).FireMouseLeaveElement(e);
        }

        /// <summary>
        /// Runs when the peek reports it closed, whether from Close() or from auto-hide. It resets
        /// all per-showing state, removes the table entry, disposes the helper form and raises
        /// Closed last.
        /// </summary>
        private void OnDropDownManagerCloseUp(object sender, EventArgs e)
        {
            this.isDisplayed = false;

            this.peekLocationShowProvided = PeekLocation.Default;

            // Clear the popupOwner member when we close the popup.
            // 
            this.popupOwner = null;

            // The entry is removed by Content, so Content must not change while the popup is
            // displayed; the Content setter enforces this.
            UltraPeekPopup.RemoveFromDropDownList(this, this.content);

            if ( this.nullOwnerForm != null )
            {
                // The helper form may already be closed or disposed elsewhere; calling Close on a
                // disposed form would throw.
                if ( ! this.nullOwnerForm.Disposing && ! this.nullOwnerForm.IsDisposed )
                    this.nullOwnerForm.Close( );

                this.nullOwnerForm = null;
            }

            this.OnClosed(EventArgs.Empty);
        }

        /// <summary>
        /// Used to notify the control when a sub-object of the component has been changed.
        /// </summary>
        /// <param name="propChange"></param>
        protected void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            Object source = propChange == null ? null : propChange.Source;
            PeekPopupPropertyIds propId = PeekPopupPropertyIds.None;

            // Changes from sources that are not recognised pass through with propId None, along
            // with the original change info.
            if (source == this.appearances)
                propId = PeekPopupPropertyIds.Appearances;
            else if (null != this.appearanceHolder && this.appearanceHolder.HasAppearance && source == this.appearanceHolder.RootAppearance)
                propId = PeekPopupPropertyIds.Appearance;
            else if (null != this.captionAppearanceHolder && this.captionAppearanceHolder.HasAppearance && source == this.captionAppearanceHolder.RootAppearance)
                propId = PeekPopupPropertyIds.CaptionAppearance;

            this.NotifyPropChange(propId, propChange);
        }

        internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            RoleState state = RoleState.Normal;
			ComponentRole ownerComponentRole = this.ComponentRole;
			// Order is: style before, control appearance, style after, then built-in defaults.
			// Each step fills only properties not yet set, so earlier sources take precedence.
			ResolutionOrderInfo resolutionOrder = ComponentRole.GetResolutionOrderInfo( ownerComponentRole );

			UIRole uiRole = StyleUtils.GetRole( ownerComponentRole, StyleUtils.Role.UltraPeekPopup );
			if ( null != uiRole && resolutionOrder.UseStyleBefore )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, state );

            if ( resolutionOrder.UseControlInfo && this.HasAppearance )
                this.Appearance.MergeData( ref appearance, ref requestedProps );

			if ( null != uiRole && resolutionOrder.UseStyleAfter )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, state );

            this.ResolveDefaultAppearance( ref appearance, ref requestedProps );

        }

        internal void ResolveCaptionAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            RoleState state = RoleState.Normal;
			ComponentRole ownerComponentRole = this.ComponentRole;
			ResolutionOrderInfo resolutionOrder = ComponentRole.GetResolutionOrderInfo( ownerComponentRole );

			UIRole uiRole = StyleUtils.GetRole( ownerComponentRole, StyleUtils.Role.UltraPeekPopupCaption );
			if ( null != uiRole && resolutionOrder.UseStyleBefore )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, state );

            if ( resolutionOrder.UseControlInfo && this.HasCaptionAppearance )
                this.CaptionAppearance.MergeData( ref appearance, ref requestedProps );

			if ( null != uiRole && resolutionOrder.UseStyleAfter )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, state );

            this.ResolveDefaultCaptionAppearance( ref appearance, ref requestedProps );
            // Caption properties still unset after the caption defaults fall back to the popup's
            // own appearance.
            this.ResolveAppearance( ref appearance, ref requestedProps );

        }

        private void ResolveDefaultAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            MicrosoftColorTable color = this.ColorTable;

            // Resolve this.BackColor
            //
            AppearancePropFlags flag = AppearancePropFlags.BackColor;
            if ( !appearance.HasPropertyBeenSet( flag ) && ( requestedProps & flag ) != 0 )
            {
                appearance.BackColor = color.OfficeNavBarPeekBackColor;
                // The flag is cleared only if the assignment took effect, since a color table
                // entry might give an empty color.
                if (appearance.HasPropertyBeenSet(flag))
                    requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)flag);
            }

            flag = AppearancePropFlags.BorderColor;
            if (!appearance.HasPropertyBeenSet(flag) && (requestedProps & flag) != 0)
            {
                appearance.BorderColor = color.OfficeNavBarPeekBorderColor;
                if (appearance.HasPropertyBeenSet(flag))
                    requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)flag);
            }

            // Resolve TextHAlign
            //
            flag = AppearancePropFlags.TextHAlign;
            if ( !appearance.HasPropertyBeenSet( flag ) && ( requestedProps & flag ) != 0 )
            {
                appearance.TextHAlign = HAlign.Center;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)flag);
            }

            // Resolve TextVAlign
            //
            flag = AppearancePropFlags.TextVAlign;
            if ( !appearance.HasPropertyBeenSet( flag ) && ( requestedProps & flag ) != 0 )
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)flag);
            }
        }

        private void ResolveDefaultCaptionAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // Resolve this.BackColor
            //
            AppearancePropFlags flag = AppearancePropFlags.BackColor;
            if (!appearance.HasPropertyBeenSet(flag) && (requestedProps & flag) != 0)
            {
                // A transparent caption background and border let the popup's own background show
                // through.
                appearance.BackColor = Color.Transparent;
                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)flag);
            }

            flag = AppearancePropFlags.BorderColor;
            if (!appearance.HasPropertyBeenSet(flag) && (requestedProps & flag) != 0)
            {
                appearance.BorderColor = Color.Transparent;
                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)flag);
            }

            // Resolve TextHAlign
            //
            flag = AppearancePropFlags.TextHAlign;
            if (!appearance.HasPropertyBeenSet(flag) && (requestedProps & flag) != 0)
            {
                appearance.TextHAlign = HAlign.Center;
                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)flag);
            }

            // Resolve TextVAlign
            //
            flag = AppearancePropFlags.TextVAlign;
            if (!appearance.HasPropertyBeenSet(flag) && (requestedProps & flag) != 0)
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)flag);
            }
        }
        #endregion // Private Methods

        #region UltraPeekPopup Class Static Methods and Properties

        #region DropDownList

        private static Hashtable DropDownList
        {
            get
            {
                // Created on first use and shared by all popups; this is not thread-safe, so it is
                // meant for use from the UI thread.
                if (null == UltraPeekPopup.dropDownTable)
                    UltraPeekPopup.dropDownTable = new Hashtable(4);

                return UltraPeekPopup.dropDownTable;
            }
        }

        private static void AddToDropDownList(UltraPeekPopup popup, Control droppedDownControl)
        {
            // The key is the Content control and the value is the popup displaying it.
            UltraPeekPopup.DropDownList.Add(droppedDownControl, popup);
        }

        private static void RemoveFromDropDownList(UltraPeekPopup popup, Control droppedDownControl)
        {
            UltraPeekPopup.DropDownList.Remove(droppedDownControl);
        }


        private static Hashtable dropDownTable = null;

        #endregion // DropDownList

        /// <summary>
        /// Depth-first search over the whole child tree. Its cost grows with the number of
        /// descendants.
        /// </summary>
        private static bool IsChildControl(Control control, Control childControl)
        {
            for (int i = 0; i < control.Controls.Count; i++)
            {
                Control ctrl = control.Controls[i];

                if (childControl == ctrl)
                    return true;
                else
                if (IsChildControl(ctrl, childControl))
                    return true;
            }
            return false;
        }

        #endregion // UltraPeekPopup Class Static Methods and Properties

        #endregion // Methods

		#region About

		/// <summary>
		/// This property is used at design-time to display an about dialog. The value returned is always null.
		/// </summary>
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraPeekPopup_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MergableProperty(false)]
		public object About
		{
			get { return null; }
		}

		#endregion // About

        #region ToolWindow

        /// <summary>
        /// Tool window used as the owner of the popup when it is shown without an owner control.
        /// </summary>
        private class ToolWindow : Form
        {
            private const int WS_EX_TOOLWINDOW = 0x00000080;

            #region CreateParams

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;

                    // The tool-window extended style keeps the helper form out of the taskbar and
                    // the Alt+Tab list.
                    cp.ExStyle |= WS_EX_TOOLWINDOW;

                    return cp;
                }
            }
            #endregion //CreateParams

        }
        #endregion //ToolWindow

        #region UltraPeekPopupComponentRole

        /// <summary>
        /// Provides access to the appropriate UIRole objects and their corresponding UIRoleLinks for an
        /// UltraPeekPopup of a given style.
        /// </summary>
        private class UltraPeekPopupComponentRole : ComponentRole
        {
            private string[] cachedRoleNames;

            internal UltraPeekPopupComponentRole( UltraPeekPopup ultraPeekPopup )
                : base(ultraPeekPopup, StyleUtils.GetComponentName(StyleUtils.ComponentType.UltraPeekPopup))
		    {
		    }

		    /// <summary>
		    /// Fires when the style changes.
		    /// </summary>
            protected override void OnStyleChanged()
            {
                this.PeekPopup.InvalidateControls( );
            }

		    /// <summary>
		    /// Caches and returns the enumerable set of roles defined for this ComponentRole.
		    /// </summary>
		    /// <returns></returns>
		    protected override string[] GetRoleNames()
            {
			    // Role names are fetched once per role instance and reused.
			    if ( this.cachedRoleNames == null )
				    this.cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();

                return this.cachedRoleNames;
            }

            internal UltraPeekPopup PeekPopup
            {
                get { return (UltraPeekPopup)this.Component; }
            }

            protected override System.ComponentModel.ISynchronizeInvoke SynchronizingObject
            {
                // Style events are marshalled through the Content control, and this returns null
                // when no Content is set.
                get { return this.PeekPopup.Content; }
            }
        }
        #endregion // UltraPeekPopupComponentRole    
	}
}
