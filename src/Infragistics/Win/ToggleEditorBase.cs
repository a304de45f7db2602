using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;

using Infragistics.Shared.Serialization;
using System.Text;

using Infragistics.Win.UIAutomation;
using System.Windows.Automation;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Automation.Provider;

using Infragistics.Win.Touch;


namespace Infragistics.Win
{
	#region Base Class

	/// <summary>
	/// Base class for editors that toggle between check states.
	/// </summary>
	/// <seealso cref="Infragistics.Win.CheckEditorButton"/>
    /// <seealso cref="Infragistics.Win.CheckEditor"/>
    /// <seealso cref="Infragistics.Win.ToggleSwitchEditor"/>
    /// <seealso cref="Infragistics.Win.ToggleSwitchEditorButton"/>
    public abstract class ToggleEditorBase : EmbeddableEditorBase
	{
		#region Private Members
        private AppearanceHolder checkedAppearanceHolder;
        private AppearanceHolder indeterminateAppearanceHolder;
        private AppearanceHolder hotTrackingAppearanceHolder;
		
        private EditCheckStyle style = EditCheckStyle.Standard;
		private CheckState checkState;
		internal bool threeState;
		internal bool buttonStateDirty;
        private GlyphType glyphType;
            private bool checkStateShouldFireValueChanged = true;

		private string text = "";

		private ContentAlignment checkAlign = ContentAlignment.MiddleLeft;
		#endregion //Private Members

        #region Events
        /// <summary>
        /// Event that is fired before the checkstate property is changed.
        /// </summary>
        [LocalizedDescription("LD_CheckEditor_E_BeforeCheckStateChanged")]
        [LocalizedCategory("LC_Action")]
        public event BeforeCheckStateChangedHandler BeforeCheckStateChanged;

        /// <summary>
        /// Event that is fired after checkstate property is changed.
        /// </summary>
        [LocalizedDescription("LD_CheckEditor_E_AfterCheckStateChanged")]
        [LocalizedCategory("LC_Action")]
        public event AfterCheckStateChangedHandler AfterCheckStateChanged;

        /// <summary>
        /// Event that allows the user to override a checkstate value.
        /// </summary>
        [LocalizedDescription("LD_CheckEditor_E_ValidateCheckState")]
        [LocalizedCategory("LC_Action")]
        public event ValidateCheckStateHandler ValidateCheckState;

        #endregion Events

        #region Constructor


        /// <summary>
        /// Initializes a new <see cref="ToggleEditorBase"/> instance
        /// </summary>
        /// <param name="glyphType">Determines which glyph to use in case the is a radio button or checkbox.</param>
        public ToggleEditorBase(GlyphType glyphType) : this(glyphType, null)
        {
        }


        /// <summary>
        /// Initializes a new <see cref="ToggleEditorBase"/> instance
        /// </summary>
        /// <param name="glyphType">Determines which glyph to use in case the is a radio button or checkbox.</param>
        /// <param name="defaultOwner">The parent for the editor.</param>
        public ToggleEditorBase(GlyphType glyphType, EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner)
		{
            this.EditorSharedObjectName = this.SharedObjectName;
            this.glyphType = glyphType;
        }
        #endregion

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a there is a property change related to a subobject.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // A sub-object change is tagged with the ID of the appearance that raised it before
            // the base handler runs. The Has* checks skip holders that were never created or are
            // empty.
            if (this.HasCheckedAppearance
                && propChange.Source == this.checkedAppearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(CheckEditorPropertyIds.CheckedAppearance, propChange);
            }
            else if (this.HasHotTrackingAppearance
                && propChange.Source == this.hotTrackingAppearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(CheckEditorPropertyIds.HotTrackingAppearance, propChange);
            }
            else if (this.HasIndeterminateAppearance
                && propChange.Source == this.indeterminateAppearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(CheckEditorPropertyIds.IndeterminateAppearance, propChange);
            }

            base.OnSubObjectPropChanged(propChange);
        }
        #endregion //OnSubObjectPropChanged

		#region OnAfterEnterEditMode
		/// <summary>
		/// Called after the editor has entered into edit mode.
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
			// We need to make sure our check state is in sync with the data value.
			//
			this.checkState = ((Infragistics.Win.EmbeddableToggleUIElementBase)this.ElementBeingEdited).GetOwnerCheckState( true );
			
			base.OnAfterEnterEditMode();
		}
		#endregion //OnAfterEnterEditMode	
    
		#region CanEditType
		/// <summary>
		/// Returns true if the editor can edit the specified type
		/// System.Type instance containing the type to be edited.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanEditType( Type type )
		{
			// If there is a data filter, then we can use it to convert any value. In that
			// case return true. Data filter will get involved during value setting/getting.
			//
			if ( null != this.DataFilter )
				return true;

			if ( typeof( bool ) == type )
				return true;
			if ( typeof( string ) == type )
				return true;
			if ( typeof( CheckState ) == type )
				return true;
			if ( null != type )
			{
				// Types other than bool, string and CheckState are editable only if their
				// TypeConverter can convert to bool. A null type is rejected.
				TypeConverter tc = TypeDescriptor.GetConverter( type );
				if ( null != tc && tc.CanConvertTo( typeof( bool ) ) )
					return true;
			}
			return false;
		}
		#endregion //CanEditType
    
		#region OnOwnerKeyUp
		/// <summary>
		/// Method for nontext editors to handle key up events on keyboard
		/// </summary>
		protected override void OnOwnerKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnOwnerKeyUp( e );
			// Only the Space key toggles the state. WantsOwnerKeyEvents returning true still
			// routes the other keys here, so they are ignored.
			if ( e.KeyCode == Keys.Space )
				this.SetNextState();
		}
		#endregion //OnOwnerKeyUp
    
		#region CanFocus

		/// <summary>
		/// Returns true if the editor can receive focus.
		/// </summary>
		public override bool CanFocus
		{
			get
			{
				return false;
			}
		}

		#endregion CanFocus

		#region CanRenderType
		/// <summary>
		/// Returns true if the editor can render a given data type without having to set a value on the editor
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanRenderType	( Type type	)
		{
			return this.CanEditType( type );
        }
		#endregion //CanRenderType
    
		#region Focus
		/// <summary>
		/// Focuses the editor.
		/// </summary>
		/// <returns></returns>
		public override bool Focus()
		{
			return false;
		}
		#endregion //Focus
    
		#region Focused
		/// <summary>
		/// Indicates if the editor is focused.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool Focused
		{
			get
			{
				EmbeddableUIElementBase elem = this.ElementBeingEdited;

				if (elem == null)
					return false;

				// The editor never takes focus itself, so "focused" means the owner wants focus
				// drawn for the element being edited.
				return elem.Owner.ShouldDrawFocus(elem.OwnerContext);
			}
		}
		#endregion //Focused
    
		#region GetSize
		/// <summary>
		/// Returns an initial size needed to render a given value.
		/// </summary>
		/// <param name="sizeInfo"></param>
		/// <returns></returns>
        protected override Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
        {
            EmbeddableEditorOwnerBase owner = sizeInfo.Owner;
            object ownerCtx = sizeInfo.OwnerContext;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags propFlags = AppearancePropFlags.FontName |
				AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.Image |
				AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout |
				AppearancePropFlags.FontSize;
		
			owner.ResolveAppearance( ownerCtx, ref appData, ref propFlags, EmbeddableEditorArea.Text );

			// measure the string with the appropriate font.
			// 
			Font scaledFont = null;
			// The owner control's font is the base. A font created from appearance data is used
			// instead when one exists, and it is disposed after measuring.
			Font font = owner.GetControl( ownerCtx ).Font;
			if ( appData.HasFontData )
			{
				scaledFont = appData.CreateFont( font );
				if ( null != scaledFont )
					font = scaledFont;
			}

			Graphics graphics = owner.GetCachedGraphics(ownerCtx);

			// Measure the text
			Size rTextSize 
				= Size.Ceiling( DrawUtility.MeasureString( graphics, this.Text, font, owner, ownerCtx ) );

            // The max size will be passed in now
            if (sizeInfo.MaxTextWidth > 0)
                rTextSize.Width = Math.Min(sizeInfo.MaxTextWidth, rTextSize.Width);

			if ( null != scaledFont )
			{
				scaledFont.Dispose( );
				scaledFont = null;
			}

			owner.ReleaseCachedGraphics(graphics);

			EditCheckStyle style = this.Style;


			// If the style is standard then add the glyph size width
			//
			if (style == EditCheckStyle.Standard)
			{
				Control c = owner.GetControl(ownerCtx);
				IUltraControlElement ue = c as IUltraControlElement;
				ControlUIElementBase uie = ue != null ? ue.MainUIElement : null;
				Size glyphsize = UIElementDrawParams.GetGlyphSize(this.glyphType, owner, ownerCtx, uie);
				// The width gets the glyph plus 1 pixel of spacing, and the height becomes at
				// least the glyph height plus 1. For example, 40x13 text with a 13x13 glyph gives
				// 54x14.
				rTextSize.Width += (glyphsize.Width + 1);	
				rTextSize.Height = Math.Max(rTextSize.Height, glyphsize.Height + 1);
			}

			// Factor in the appearance properties that affect sizing (font, image, etc...)
			if ( appData.Image != null )
			{
				#region Image Support
				Image image = appData.GetImage( owner.GetImageList( ownerCtx ) );
				if (image != null)
				{
					// A centred image overlaps the text, so it only affects the height. Any other
					// horizontal alignment places it beside the text and adds its width.
					if ( appData.ImageHAlign != HAlign.Center )
						rTextSize.Width += image.Width;
                
					rTextSize.Height = Math.Max( rTextSize.Height, image.Height );
				}
				#endregion
			}

			// Adds a fixed 4-pixel padding to each dimension. Continuing the example, 54x14
			// becomes 58x18.
			rTextSize.Width += 4;
			rTextSize.Height += 4;

            bool areTouchMetricsEnabled = AreTouchMetricsEnabled( owner, ownerCtx );
            if ( areTouchMetricsEnabled )
            {
                System.Drawing.Size touchOptimalSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize( owner.GetControl( ownerCtx ),
                        Infragistics.Win.Touch.TouchElementSizes.Optimal );

                // With touch metrics enabled, each dimension is raised to at least the optimal
                // touch size and never shrunk.
                rTextSize.Width = Math.Max( rTextSize.Width, touchOptimalSize.Width );
                rTextSize.Height = Math.Max( rTextSize.Height, touchOptimalSize.Height );
            }

            return rTextSize;
        }
		#endregion //GetSize
    
		#region IsInputKey
		/// <summary>
		/// Returns true if the specified key is an input key for the editor.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		public override bool IsInputKey( Keys keyData )
		{
			if ( this.IsInEditMode )
			{
				if ( keyData == Keys.Space )
					return true;
			}

			return false;
		}
		#endregion //IsInputKey
    
		#region IsValid
        /// <summary>
        /// Indicates if the value is valid
        /// </summary>
		public override bool IsValid
		{
			get
			{
				
				if ( !this.IsInEditMode )
				{
					// Validity is only defined while editing. Outside edit mode this getter throws
					// instead of returning false.
					throw new NotSupportedException(SR.GetString("LE_System.NotSupportedException_5") );
				}
				return true;
			}
		}
		#endregion //IsValid
    
		#region Value
		/// <summary>
		/// Specifies the value of the editor
		/// </summary>
		public override object Value
		{
			get
			{
				EmbeddableEditorOwnerBase owner  = this.ElementBeingEdited != null ? this.ElementBeingEdited.Owner : null;
				object ownerContext = this.ElementBeingEdited != null ? this.ElementBeingEdited.OwnerContext : null;
				return this.GetDataFilteredDestinationValue( ConversionDirection.EditorToOwner, owner, ownerContext );
			}
			set
			{
				EmbeddableEditorOwnerBase owner  = this.ElementBeingEdited != null ? this.ElementBeingEdited.Owner : null;
				object ownerContext = this.ElementBeingEdited != null ? this.ElementBeingEdited.OwnerContext : null;
				// The incoming owner value goes through the data filter before it becomes a
				// CheckState. SetEditorValueInternal skips the filter.
				value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, owner, ownerContext );
				this.SetEditorValueInternal( value );
			}
		}
		#endregion //Value
    
		#region SetEditorValueInternal
        /// <summary>
        /// Sets the value of the editor without filtering it through the dataFilter.
        /// </summary>
        /// <param name="newVal">The literal object value.</param>
        /// <remarks>
        /// <p class="body">The Value property returns/sets the value filtered through the <see cref="Infragistics.Win.EmbeddableEditorBase.DataFilter"/>. This method allows you to override the filter.</p>
        /// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public override void SetEditorValueInternal(object newVal)
        {
			// Converts any input value (null, DBNull, bool, CheckState or a type the editor can
			// convert) to a CheckState and only assigns it when it differs. This means an equal
			// value never raises BeforeCheckStateChanged, ValidateCheckState or ValueChanged.
			CheckState newCheckState = this.CheckState;        
			EmbeddableUIElementBase elem = this.ElementBeingEdited;
			// This line reads ElementBeingEdited without a null check, so it needs an element that
			// is being edited. The value read on the line above is overwritten here.
			newCheckState = CalculateCheckState(newVal, this, elem.Owner, elem.OwnerContext);
        
			if ( this.CheckState != newCheckState )
			{
				// Suppress the CheckState setter's own ValueChanged so that it is raised once,
				// just below, after the flag is restored.
				this.checkStateShouldFireValueChanged = false;

				this.CheckState = newCheckState;

				this.checkStateShouldFireValueChanged = true;

				// Notify the editor that the value has changed ( if it has ).
				this.RaiseValueChangedEvent();
			}
        }
		#endregion //SetEditorValueInternal
    
		#region CurrentEditText
        /// <summary>
        /// Gets the current value rendered as text.
        /// </summary>
		public override string CurrentEditText
		{
			get
			{
                EmbeddableUIElementBase elem = this.ElementBeingEdited;
				// Needs an element being edited, because elem is dereferenced without a check.
				return DataValueToText( this.Value, elem.Owner, elem.OwnerContext );
			}
		}
		#endregion //CurrentEditText

        #region AppearanceProperties
        /// <summary>
        /// Used to define the appearance for the checked state.
        /// </summary>
        public AppearanceBase CheckedAppearance
        {
            get
            {
                if (this.checkedAppearanceHolder == null)
                {
                    this.checkedAppearanceHolder = new AppearanceHolder();
                    // Subscribing here lets changes inside the appearance reach
                    // OnSubObjectPropChanged, which reports them under CheckedAppearance.
                    this.checkedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.checkedAppearanceHolder.Appearance;
            }
            set
            {
                // The value is always assigned when the holder is missing or empty, even if the
                // value seems equal, so that a holder exists and listeners are told.
                if (this.checkedAppearanceHolder == null ||
                    !this.checkedAppearanceHolder.HasAppearance ||
                    value != this.checkedAppearanceHolder.Appearance)
                {
                    if (this.checkedAppearanceHolder == null)
                    {
                        this.checkedAppearanceHolder = new AppearanceHolder();
                        this.checkedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    this.checkedAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(CheckEditorPropertyIds.CheckedAppearance);
                }
            }
        }

        /// <summary>
        /// Used to define the appearance while the editor is hot tracked.
        /// </summary>
        public AppearanceBase HotTrackingAppearance
        {
            get
            {
                if (this.hotTrackingAppearanceHolder == null)
                {
                    this.hotTrackingAppearanceHolder = new AppearanceHolder();
                    this.hotTrackingAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.hotTrackingAppearanceHolder.Appearance;
            }
            set
            {
                if (this.hotTrackingAppearanceHolder == null ||
                    !this.hotTrackingAppearanceHolder.HasAppearance ||
                    value != this.hotTrackingAppearanceHolder.Appearance)
                {
                    if (this.hotTrackingAppearanceHolder == null)
                    {
                        this.hotTrackingAppearanceHolder = new AppearanceHolder();
                        this.hotTrackingAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    this.hotTrackingAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(CheckEditorPropertyIds.HotTrackingAppearance);
                }
            }
        }

        /// <summary>
        /// Used to define the appearance for the indeterminate state.
        /// </summary>
        public AppearanceBase IndeterminateAppearance
        {
            get
            {
                if (this.indeterminateAppearanceHolder == null)
                {
                    this.indeterminateAppearanceHolder = new AppearanceHolder();
                    this.indeterminateAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.indeterminateAppearanceHolder.Appearance;
            }
            set
            {
                if (this.indeterminateAppearanceHolder == null ||
                    !this.indeterminateAppearanceHolder.HasAppearance ||
                    value != this.indeterminateAppearanceHolder.Appearance)
                {
                    if (this.indeterminateAppearanceHolder == null)
                    {
                        this.indeterminateAppearanceHolder = new AppearanceHolder();
                        this.indeterminateAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    this.indeterminateAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(CheckEditorPropertyIds.IndeterminateAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the HotTrackingAppearance has been initialized
        /// </summary>
        public bool HasHotTrackingAppearance
        {
            get
            {
                if (this.hotTrackingAppearanceHolder != null)
                    return this.hotTrackingAppearanceHolder.HasAppearance;
                else
                    return false;
            }
        }
        /// <summary>
        /// Returns true if the CheckedAppearance has been initialized
        /// </summary>
        public bool HasCheckedAppearance
        {
            get
            {
                if (this.checkedAppearanceHolder != null)
                    return this.checkedAppearanceHolder.HasAppearance;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns true if the IndeterminateAppearance has been initialized.
        /// </summary>
        public bool HasIndeterminateAppearance
        {
            get
            {
                if (this.indeterminateAppearanceHolder != null)
                    return this.indeterminateAppearanceHolder.HasAppearance;
                else
                    return false;
            }
        }

        #endregion // AppearanceProperties

		#region Text

		/// <summary>
		/// Used to display text next to the editor button.
		/// </summary>
		[LocalizedDescription("LD_ToggleEditorBase_P_Text")]
		[LocalizedCategory("LC_Text")]
		[Localizable( true )]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text						= value;
            }
		}
		#endregion //Text
    
		#region Style

		/// <summary>
		/// Returns or sets the edit check style for the button.
		/// </summary>
		[LocalizedDescription("LD_ToggleEditorBase_P_Style")]
		[LocalizedCategory("LC_Behavior")]
		public EditCheckStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.style						= value;
			}
		}
		#endregion //Style
    
		#region CheckAlign
        /// <summary>
        /// Gets/Sets the alignment of the checkbox in the button.
        /// </summary>
		[LocalizedDescription("LD_ToggleEditorBase_P_CheckAlign")]
		[LocalizedCategory("LC_Appearance")]
        [Category( "Appearance" ),
        Description( "The alignment of the checkbox in the button.")]
        [Editor(EditorWithOptionsEditorBase.uiTypeEditorName, typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverterAttribute(typeof(Infragistics.Win.ContentAlignmentConverter))]
		public ContentAlignment CheckAlign
		{
			get
			{
				return this.checkAlign;
			}
			set
			{
				this.checkAlign					= value;
            }
        }
		#endregion //CheckAlign
    
		#region WantsOwnerKeyEvents
		/// <summary>
		/// Returns a value indicating if the object should get key up/down events even if it implements and returns false for IsInputKey
		/// </summary>
		protected override bool WantsOwnerKeyEvents
		{
			get
			{
				return true;
			}
		}
		#endregion //WantsOwnerKeyEvents

		#region CheckState
        /// <summary>
        /// Gets/Sets CheckState of the editor. Three values available are CheckState.Checked, CheckState.Unchecked, and CheckState.Intederminate
        /// </summary>
        [Browsable(false)]
        public CheckState CheckState
        {
            get
            {
                return this.checkState;
            }
            set
            {
                // Assigning the current state again does nothing at all. No events fire and
                // buttonStateDirty is not touched.
                if (value != this.checkState)
                {
                    // Set the buttonStateDirty only when the value has changed so the UI
					// can reflect the correct button state.
					//
                    this.buttonStateDirty		    = true;
                    
					// The finally block clears buttonStateDirty on every path, including a cancel
					// and an exception thrown by a handler. The flag therefore only reads true
					// while handlers and element dirtying run.
					try
					{
						// Give the callee a hook to be able to cancel the change.
						System.ComponentModel.CancelEventArgs beforeChangedArgs = new CancelEventArgs(false);
						
						this.OnBeforeCheckStateChanged( beforeChangedArgs );

						// If canceling changes then exit out.
						//
						if (beforeChangedArgs.Cancel)
						{
							// Returning here leaves checkState unchanged.
							// OnBeforeCheckStateChanged has already dirtied the child elements so
							// the UI redraws with the old state.
							return;
						}

                        CheckState oldState = this.checkState;

                        // A ValidateCheckState handler may replace the requested state. Whatever
                        // NewCheckState holds afterwards is stored, even when it equals the old
                        // state.
                        ValidateCheckStateEventArgs validateCheckStateArgs = new ValidateCheckStateEventArgs( value );
                        this.OnValidateCheckState( validateCheckStateArgs );
                        this.checkState = validateCheckStateArgs.NewCheckState;

						// The comparison is made against the validated state, not the requested
						// one. If validation reverts the change, ValueChanged is skipped, but
						// AfterCheckStateChanged still fires.
						if (this.checkStateShouldFireValueChanged && this.checkState != oldState )
                        {
							this.RaiseValueChangedEvent();
                        }

						// Dirty the cached child elements so they get recreated when they are
						// required the next time.
						//
						EmbeddableUIElementBase mainElem = this.ElementBeingEdited;
						if ( null != mainElem )
							mainElem.DirtyChildElements( ! mainElem.IsDrawing );

                        this.OnAfterCheckStateChanged( );
                    }
					finally
					{
						this.buttonStateDirty	= false;
                    }
                }
            }
        }
        #endregion // CheckState
	
		#region ResolveAppearance

        /// <summary>
        /// Applies ToggleEditorBase object's appearance to a passed in AppearanceData and sets the specified property flags for the properties 
        /// that got resolved from the check editors's appearance.
        /// </summary>
        /// <param name="appearance">Appearance data to be merged into</param>
        /// <param name="requestedProps">Appearance flags indicating properties that have not yet not been resolved.</param>
        /// <param name="hotTracking">Specifies whether the editor is in hot tracking</param>
        /// <remarks>
        /// <p class="body">The element is responsible for determining whether <paramref name="hotTracking"/> is appropriate.</p>
        /// </remarks>
        /// <seealso cref="ResolveAppearance(ref AppearanceData,ref AppearancePropFlags,bool,CheckState)"/>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking)
        {
            this.ResolveAppearance(ref appearance, ref requestedProps, hotTracking, this.CheckState);
        }

		/// <summary>
		/// Applies toggle's appearance to a passed in AppearanceData and sets the specified property flags for the properties 
		/// that got resolved from the check editors's appearance.
		/// </summary>
		/// <param name="appearance">Appearance data to be merged into</param>
		/// <param name="requestedProps">Appearance flags indicating properties that have not yet not been resolved.</param>
		/// <param name="hotTracking">Specifies whether the editor is in hot tracking</param>
        /// <param name="checkState">The CheckState value that was used to override the value of CheckState property when resolving appearances.</param>
		/// <remarks>
		/// <p class="body">The element is responsible for determining whether <paramref name="hotTracking"/> is appropriate.</p>
		/// </remarks>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking, CheckState checkState)
		{
			// Merge order sets priority. Hot tracking is merged first, and because properties
			// already resolved are not overwritten, it wins over the checked or indeterminate
			// look. Unchecked adds no state-specific appearance.
			if ( hotTracking && this.HasHotTrackingAppearance )
				this.HotTrackingAppearance.MergeData( ref appearance, ref requestedProps );

            if (checkState == CheckState.Checked)
            {
                if (this.HasCheckedAppearance)
                    this.CheckedAppearance.MergeData(ref appearance,
                        ref requestedProps);
            }
            else if (checkState == CheckState.Indeterminate)
            {
                if (this.HasIndeterminateAppearance)
                    this.IndeterminateAppearance.MergeData(ref appearance,
                        ref requestedProps);
            }
            
			
		}
		#endregion ResolveAppearance
		
		
		#region SetNextState



		/// <summary>
		/// Advances to the next state on a key-up or accessibility action. A read-only owner blocks
		/// the change. So does an owner whose "AllowAllUp" extended info is false while the owner
		/// value is already Checked. A blocked change re-applies the current CheckState, so nothing
		/// changes.
		/// </summary>
		internal void SetNextState( )
		{
            // Check whether the owner allows the value to be toggled.
            bool allowSetNextState = true;

			EmbeddableUIElementBase elem = this.ElementBeingEdited;

            if (elem != null)
            {
                EmbeddableEditorOwnerBase owner = elem.Owner;

                if (owner != null)
                {
                    object ownerCtx = elem.OwnerContext;

                    if (elem.Owner.IsReadOnly(ownerCtx))
                    {
                        allowSetNextState = false;
                    }
                    else
                    {
                        CheckState curState;

                        bool allowAllUp = true;

                        // The key string is passed in by ref. If GetExtendedInfo returns true, the
                        // key is replaced by the owner's answer, which is cast to bool.
                        object extendedInfoVal = "AllowAllUp";

                        if (owner.GetExtendedInfo(ownerCtx, ref extendedInfoVal))
                            allowAllUp = (bool)extendedInfoVal;

                        // if only checked and partially down are allowed and
                        // the data value is already checked then don't toggle the
                        // state
                        //
                        if (allowAllUp == false)
                        {

                            curState = this.GetOwnerCheckState(owner, ownerCtx);

                            if (curState == CheckState.Checked)
                                allowSetNextState = false;
                        }

                    }
                }
            }
            
			CheckState state;
			// When this editor owns the element, the starting state is read from the owner's data
			// rather than the cached checkState, so that it follows the bound value.
			if ( null != elem && elem.Editor == this )
			{
				state = ((EmbeddableToggleUIElementBase)elem).GetOwnerCheckState( );
			}
			else
			{
				state = this.CheckState;
            }


            // Only set the value if we are allowed to.
            //
            if (allowSetNextState)
                state = CalculateNextState( state, this.IsThreeState );
            else
                state = this.CheckState;
				
            if ( null != elem )
            {
				// Nothing is set when no element is being edited, because SetEditorValueInternal
				// dereferences the element.
				this.SetNextState( state );

				// Clear the text or else it will overwrite the new data value when the cell is
				// entered back into edit mode.
				// 
				elem = this.ElementBeingEdited;
				if ( null != elem )
					elem.DirtyChildElements( ! elem.IsDrawing );
			}
		}

		internal void SetNextState(CheckState newState)
		{
			this.SetEditorValueInternal( newState );
		}
		#endregion SetNextState

		// Computes the next state given current state and whether
		// it's a three state checkbox.
		//
		internal static CheckState CalculateNextState( CheckState currentState, bool isThreeState )
		{
            return Utilities.GetNextCheckState(currentState, isThreeState);
		}

		#region CalculateCheckState

		// Static so it can be called without having to allocate an instance of the editor.
		//
		internal static CheckState CalculateCheckState( object value, ToggleEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// Used both with and without an instance. The order of the checks matters: null or
			// DBNull becomes Indeterminate before any conversion is tried. If conversion to
			// CheckState and then to bool both fail, the result falls back to Unchecked.
			if (value == null || value is System.DBNull)
			{
				return CheckState.Indeterminate;
			}
			else if (value is CheckState)
			{
				return (CheckState)value;
			}
			else if (value is bool)
			{
				return ((bool)value == true ? CheckState.Checked : CheckState.Unchecked);
			}
			else
			{
				object valueConverted = editor.ValueToDataValue(value, typeof(CheckState), owner, ownerContext);
				if (valueConverted != null)
				{
					return (CheckState)valueConverted;
				}
				else
				{
					valueConverted = editor.ValueToDataValue(value, typeof(bool), owner, ownerContext);
					if (valueConverted is bool)
					{
						return ((bool)valueConverted == true) ? CheckState.Checked : CheckState.Unchecked;
					}
					
				}
			}

			// default value
			return CheckState.Unchecked;
		}
		#endregion CalculateCheckState
    
		#region OnDispose
        /// <summary>
        /// Called when the subobject is disposed
        /// </summary>
        protected override void OnDispose()
        {
            // Only the references are dropped. The handlers added when the holders were created
            // are not removed here.
            if (this.checkedAppearanceHolder != null)
            {
                this.checkedAppearanceHolder = null;
            }

            if (this.indeterminateAppearanceHolder != null)
            {
                this.indeterminateAppearanceHolder = null;
            }

            if (this.hotTrackingAppearanceHolder != null)
            {
                this.hotTrackingAppearanceHolder = null;
            }

            base.OnDispose();
        }
		#endregion //OnDispose

        #region ShouldSerializeXXX
        /// <summary>
        /// Returns whether the HotTrackingAppearance should be serialized. Used at design-time.
        /// </summary>
        public bool ShouldSerializeHotTrackingAppearance()
        {
            if (this.HasHotTrackingAppearance)
                return this.hotTrackingAppearanceHolder.ShouldSerialize();
            else
                return false;
        }
        /// <summary>
        /// Returns whether the CheckedAppearance should be serialized. Used at design-time.
        /// </summary>
        public bool ShouldSerializeCheckedAppearance()
        {
            if (this.HasCheckedAppearance)
                return this.checkedAppearanceHolder.ShouldSerialize();
            else
                return false;
        }
        /// <summary>
        /// Returns whether the IndeterminateAppearance should be serialized. Used at design-time.
        /// </summary>
        public bool ShouldSerializeIndeterminateAppearance()
        {
            if (this.HasIndeterminateAppearance)
                return this.indeterminateAppearanceHolder.ShouldSerialize();
            else
                return false;
        }
        #endregion // ShouldSerializeXXX

        #region ResetXXX

        /// <summary>
        /// Resets the checked appearance back to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCheckedAppearance()
        {
            if (this.HasCheckedAppearance)
            {
                this.checkedAppearanceHolder.Reset();

                // All three resets report the general Appearance ID rather than the one for the
                // specific state, and invalidate the element being edited so it repaints.
                this.NotifyPropChange(CheckEditorPropertyIds.Appearance);

                if (this.ElementBeingEdited != null)
                    this.ElementBeingEdited.Invalidate();
            }
        }

        /// <summary>
        /// Resets the hot tracking appearance back to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHotTrackingAppearance()
        {
            if (this.HasHotTrackingAppearance)
            {
                this.hotTrackingAppearanceHolder.Reset();

                this.NotifyPropChange(CheckEditorPropertyIds.Appearance);

                if (this.ElementBeingEdited != null)
                    this.ElementBeingEdited.Invalidate();
            }
        }

        /// <summary>
        /// Resets the indeterminate appearance back to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIndeterminateAppearance()
        {
            if (this.HasIndeterminateAppearance)
            {
                this.indeterminateAppearanceHolder.Reset();

                this.NotifyPropChange(CheckEditorPropertyIds.Appearance);

                if (this.ElementBeingEdited != null)
                    this.ElementBeingEdited.Invalidate();
            }
        }

        #endregion // ResetXXX
    
		#region OnBeforeExitEditMode
		
        /// <summary>
        /// Called before the editor exits edit mode.
        /// </summary>
        /// <param name="cancel">Specifies whether to cancel committing the value being edited</param>
        /// <param name="forceExit">Specifies whether to forcibly exit edit mode</param>
        /// <param name="applyChanges">Determines what to commit if not commiting</param>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			
			base.OnBeforeExitEditMode (ref cancel, forceExit, applyChanges);
		}
		#endregion //OnBeforeExitEditMode
	
		#region InitializeFrom

		/// <summary>
		/// Initializes the object based on the specified instance of the object.
		/// </summary>
		/// <param name="source"></param>
		protected override void InitializeFrom(EmbeddableEditorBase source)
		{
			base.InitializeFrom( source );

			// State is only copied from a ToggleEditorBase source. Other sources get just the base
			// initialisation.
			ToggleEditorBase editorSrc = source as ToggleEditorBase;

			if ( null == editorSrc )
				return;

			this.text						= editorSrc.text;
			this.style						= editorSrc.style;
			this.checkAlign					= editorSrc.checkAlign;
			this.threeState					= editorSrc.threeState;
        
            // Create the appearance first so the holder exists before copying from the source.
            //
            if (editorSrc.HasCheckedAppearance)
            {
                // Reading the property creates the holder and its change subscription.
                // InitializeFrom on the next line needs a holder that is not null.
                AppearanceBase checkedAppearance = this.CheckedAppearance;
                this.checkedAppearanceHolder.InitializeFrom(editorSrc.checkedAppearanceHolder);
            }
            else
                this.ResetCheckedAppearance();

            if (editorSrc.HasHotTrackingAppearance)
            {
                AppearanceBase hotTrackingAppearance = this.HotTrackingAppearance;
                this.hotTrackingAppearanceHolder.InitializeFrom(editorSrc.hotTrackingAppearanceHolder);
            }
            else
                this.ResetHotTrackingAppearance();

            if (editorSrc.HasIndeterminateAppearance)
            {
                AppearanceBase indeterminateAppearance = this.IndeterminateAppearance;
                this.indeterminateAppearanceHolder.InitializeFrom(editorSrc.indeterminateAppearanceHolder);
            }
            else
                this.ResetIndeterminateAppearance();
        }
		#endregion //InitializeFrom
    
		#region GetEditorValue
		/// <summary>
		/// Returns the editor's current value.
		/// </summary>
		/// <returns></returns>
		protected override object GetEditorValue()
		{
			// The raw CheckState is returned. Mapping it to the owner's data type happens in
			// GetAutoConvertedDestinationValue.
			return this.checkState;
		}
		#endregion //GetEditorValue
    
		#region GetAutoConvertedDestiationValue

		/// <summary>
		/// Returns the auto converted destination value. The destination value gets stored in the underlying data field by UltraGrid.
		/// </summary>
		/// <param name="direction">Specifies whether the conversion needs to happen from editor to owner or visa versa.</param>
		/// <param name="sourceVal">Source value the object will attempt to convert</param>
		/// <param name="destinationType">Specifies the destination type the value needs to be converted to.</param>
		/// <param name="isValidConversion">Ref parameter that specifies whether the conversion was successful</param>
		/// <param name="owner">Owner of the editor.</param>
		/// <param name="ownerContext">Context associated with the editor.</param>
		/// <returns>Destination value</returns>
		protected override object GetAutoConvertedDestinationValue( ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( ConversionDirection.EditorToOwner == direction )
			{
				isValidConversion = true;

				// A CheckState going to the owner is mapped onto the owner's data type.
				// Indeterminate becomes the converted DBNull, Checked becomes true and Unchecked
				// becomes false. The exception is an owner whose field is itself a CheckState,
				// which receives the CheckState unchanged.
				if ( sourceVal is CheckState )
				{
					CheckState state = (CheckState)sourceVal;

					// Return the CheckState as is if the value stored in the underlying field is a CheckState.
					if ( null != owner && typeof( CheckState ) == owner.GetDataType( ownerContext ) )
						return state;

					// Map the check state onto the owner's data type.
					if ( state == CheckState.Indeterminate )
						return this.ValueToDataValue( System.DBNull.Value, destinationType, owner, ownerContext );

					if ( state == CheckState.Checked )
						return this.ValueToDataValue( true, owner, ownerContext );

					return this.ValueToDataValue( false, owner, ownerContext );
				}

				// If the destination type is CheckState and the value is null, make it Indeterminate
				// rather than converting it to false.
				//
				if ( ( null == sourceVal || System.DBNull.Value == sourceVal || sourceVal is bool )
					&& typeof( CheckState ) == destinationType )
				{
					// The CheckState is built from the int values so that a bool maps straight to
					// Checked or Unchecked. Null and DBNull map to Indeterminate, not to false.
					return System.DBNull.Value == sourceVal || null == sourceVal
						? CheckState.Indeterminate
						: ( CheckState )( ( ( bool )sourceVal ) ? ( int ) CheckState.Checked : ( int ) CheckState.Unchecked );
				}

				// ValueToDataValue and DataValueToValue should be symmetric, so use
				// ValueToDataValue before falling back on the base conversion.
				//
				object ret = this.ValueToDataValue( sourceVal, owner.GetDataType( ownerContext ), owner, ownerContext );
				if ( null != ret )
					return ret;
			}

			// Conversions from owner to editor, and editor-to-owner values that ValueToDataValue
			// left null, fall through to the base conversion.
			return base.GetAutoConvertedDestinationValue(direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext );		
		}
		#endregion //GetAutoConvertedDestiationValue

		#region GetOwnerCheckState

		/// <summary>
		/// Returns the CheckState of the editor based on the value in the owner. This is equivalent to calling 
		/// <see cref="CheckState"/> property getter on this editor if that editor was the editor of the passed
		/// in owner.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public CheckState GetOwnerCheckState( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			object ownerVal = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, owner, ownerContext );
			return this.GetOwnerCheckState( ownerVal, owner, ownerContext );
		}

		/// <summary>
		/// Returns the CheckState based on the owner's context and value (which should be the value obtained via calling 
		/// <see cref="GetDataFilteredDestinationValue"/> method).
		/// </summary>
		/// <param name="val">Should be the same as value returned by calling GetDataFilteredDestinationValue() passing in the owner and the ownerContext.</param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public CheckState GetOwnerCheckState( object val, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			bool isValidConversion;
			CheckState ret = this.GetOwnerCheckStateHelper( val, owner, ownerContext, out isValidConversion );
			if ( isValidConversion )
				return ret;

			// When the direct mapping fails, a value in an enum field is tried as that enum. For
			// example, an int 1 in a CheckState-typed field gives Checked. The try/catch covers
			// data that does not fit the enum.
			if ( null != owner )
			{
				Type dataType = owner.GetDataType( ownerContext );
				if ( null != dataType && dataType.IsEnum )
				{
					// This is in a try-catch since data type can be an enum and underlying data 									
					// contents may not nessarily be of that enum type.
					//
					try
					{                            
						ret = this.GetOwnerCheckStateHelper( Enum.ToObject( dataType, val ), owner, ownerContext, out isValidConversion );
						if ( isValidConversion )
							return ret;
					}
					catch ( Exception ) { }
				}
			}
			
			// Try type conversion.
			//
			TypeConverter tc = TypeDescriptor.GetConverter( val.GetType( ) );
			if ( null != tc && tc.CanConvertTo( typeof( bool ) ) )
			{
				try
				{
					return (bool)tc.ConvertTo( val, typeof( bool ) ) ? CheckState.Checked : CheckState.Unchecked;
				}
				catch
				{
					// Not able to convert; fall back on returning Indeterminate.
					//
					return CheckState.Indeterminate;
				}
			}

			return CheckState.Indeterminate;
		}

		private CheckState GetOwnerCheckStateHelper( object val, EmbeddableEditorOwnerBase owner, object ownerContext,
			out bool isValid )
		{
			isValid = true;

			if ( val is CheckState )
				return (CheckState)val;

			// Null and DBNull are valid conversions that give Indeterminate, so the caller stops
			// here instead of trying the enum and converter fallbacks.
			if ( val == null || val == DBNull.Value )
				return CheckState.Indeterminate;

			if ( val is bool )
				return (bool)val == false ? CheckState.Unchecked : CheckState.Checked;

			if ( val is string )
			{
				try
				{
					IFormatProvider provider = null;
					string format = null;
					// The owner's format provider is used to parse the string. Text that
					// Convert.ToBoolean rejects marks the conversion invalid, so the caller can
					// try the other fallbacks.
					owner.GetFormatInfo( ownerContext, out format, out provider );
					string valStr = val as string;
					bool b = Convert.ToBoolean( valStr, provider );
					return b ? CheckState.Checked : CheckState.Unchecked;
				}
				catch
				{
					isValid = false;
					return CheckState.Indeterminate;
				}
			}

			// Any other type is reported as not converted so the caller can try the enum and
			// TypeConverter paths.
			isValid = false;
			return CheckState.Indeterminate;
		}
		#endregion // GetOwnerCheckState

		#region Event Firing Methods

		/// <summary>
		/// Fires the BeforeCheckStateChanged event.
		/// </summary>
		/// <param name="args">The event arguments.</param>
		protected void OnBeforeCheckStateChanged( CancelEventArgs args )
		{
			// Child elements are only dirtied on cancel, because the CheckState setter dirties
			// them itself after a change that goes through.
			if ( this.BeforeCheckStateChanged != null )
			{
				// trigger the event
				this.BeforeCheckStateChanged( this, args );
                
				// Dirty the child elements if the change is canceled.
				//
				if ( args.Cancel )
				{
					EmbeddableUIElementBase mainElem = this.ElementBeingEdited;
					if ( null != mainElem )
						mainElem.DirtyChildElements( ! mainElem.IsDrawing );
				 }
			}
		}

		/// <summary>
		/// Fires the ValidateCheckState event.
		/// </summary>
		/// <param name="args">The event arguments.</param>
        protected void OnValidateCheckState(ValidateCheckStateEventArgs args)
        {
            if (this.ValidateCheckState != null && null != this.ValidateCheckState)
            {
                // trigger the event
                this.ValidateCheckState(this, args);
            }
        }

		/// <summary>
		/// Fires the AfterCheckStateChanged event.
		/// </summary>
		protected void OnAfterCheckStateChanged( )
		{
			if ( this.AfterCheckStateChanged != null )
			{
				// trigger the event
				this.AfterCheckStateChanged( this, EventArgs.Empty );
			}
		}
		#endregion //Event Firing Methods

		#region IsThreeState
		internal abstract bool IsThreeState 
		{ 
			get; 
		}
		#endregion // IsThreeState

        #region GlyphType
        /// <summary>
        /// Returns the glyph type for this editor.
        /// </summary>
        public GlyphType GlyphType
        {
            get
            {
                return this.glyphType;
            }
        }
        #endregion //GlyphType

        #region SharedObjectName
        internal abstract string SharedObjectName
        {
            get;
        }
        #endregion //SharedObjectName



        #region UIAutomation






        #region ToggleEditorBaseUIAutomationProviderStub





        protected abstract class ToggleEditorBaseUIAutomationProviderStub :
            EmbeddableEditorBase.EmbeddableEditorUIAProviderStub,
            IToggleProvider, IInvokeProvider
        {
            internal ToggleEditorBaseUIAutomationProviderStub( FragmentUIAProviderStub parent,
                FragmentRootUIAProviderStub fragmentRoot,
                ToggleEditorBase editor,
				EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext)
                : base( parent, fragmentRoot, editor, editorOwner, editorOwnerContext )
            {
            }
            public ToggleEditorBase ToggleEditorBase { get { return (ToggleEditorBase)this.Editor; } }

            private CheckState CurrentCheckState
            {
                get
                {
                    ToggleEditorBase et = this.Editor as ToggleEditorBase;

                    // In edit mode the editor's live state is reported. Otherwise the state is
                    // worked out from the owner's data, so an element that is not being edited
                    // still reports correctly.
                    if ( this.IsInEditMode )
                        return et.CheckState;
                    else
                    {
                        object dataValue = et.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.EditorOwner, this.EditorOwnerContext );
                        return ToggleEditorBase.CalculateCheckState( dataValue, et, this.EditorOwner, this.EditorOwnerContext );
                    }
                }
            }
            
            protected internal override string GetDefaultName()
            {
                return this.ToggleEditorBase.Text;
            }

            #region IToggleProvider Members

            void IToggleProvider.Toggle()
            {
                // Toggling tries to enter edit mode first and throws NotSupportedException if that
                // fails. Without edit mode the CheckState setter would not update the owner's
                // element.
                if ( !this.IsInEditMode )
                    this.ToggleEditorBase.EnterEditMode( this.UIElement );
                if ( !this.IsInEditMode )
                    throw new NotSupportedException( "Cannot toggle while not in edit mode." );
                
                if ( this.ToggleEditorBase.IsThreeState )
                {
                    // In three-state mode the cycle is Unchecked to Indeterminate to Checked to
                    // Unchecked. In two-state mode, Indeterminate matches no case and is left as
                    // it is.
                    switch ( this.CurrentCheckState )
                    {
                        case CheckState.Unchecked:
                            this.ToggleEditorBase.CheckState = CheckState.Indeterminate;
                            break;
                        case CheckState.Checked:
                            this.ToggleEditorBase.CheckState = CheckState.Unchecked;
                            break;
                        case CheckState.Indeterminate:
                            this.ToggleEditorBase.CheckState = CheckState.Checked;
                            break;
                    }
                }
                else
                {
                    switch ( this.CurrentCheckState )
                    {
                        case CheckState.Unchecked:
                            this.ToggleEditorBase.CheckState = CheckState.Checked;
                            break;
                        case CheckState.Checked:
                            this.ToggleEditorBase.CheckState = CheckState.Unchecked;
                            break;
                    }
                }
            }

            ToggleState IToggleProvider.ToggleState
            {
                get
                {
                    switch ( this.CurrentCheckState )
                    {
                        case CheckState.Unchecked:
                            return ToggleState.Off;
                        case CheckState.Checked:
                            return ToggleState.On;
                        // Every state other than Unchecked and Checked reports as Indeterminate.
                        default:
                            return ToggleState.Indeterminate;
                    }
                }
            }

            #endregion

            #region IInvokeProvider Members

            void IInvokeProvider.Invoke()
            {
                // A disabled element throws ElementNotEnabledException before any toggle is tried.
                if ( !this.GetIsEnabled() )
                    throw new ElementNotEnabledException();
                ( this as IToggleProvider ).Toggle();
            }

            #endregion            
        }
        #endregion //ToggleEditorBaseUIAutomationProviderStub

        #region ToggleEditorAccessibleObjectBase
        protected abstract class ToggleEditorAccessibleObjectBase : 
            EmbeddableEditorAccessibleObject
        {
            public ToggleEditorAccessibleObjectBase(AccessibleObject parent,
                ToggleEditorBase editor,
                EmbeddableEditorOwnerBase owner, 
                object ownerContext )
                : base( parent, editor, owner, ownerContext )
            {
            }

            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = base.State;
                    CheckState chkState = this.CurrentCheckState;
                    
                    if ( chkState == CheckState.Checked )
                        state |= AccessibleStates.Checked;
                    else if ( chkState == CheckState.Indeterminate )
                        state |= AccessibleStates.Mixed;

                    return state;
                }
            }

            public override string Name
            {
                get
                {
                    string name = base.Name;

                    // With no explicit name, the editor text is used with its mnemonics removed,
                    // so an accessibility client does not read the ampersand.
                    if ( name == null )
                    {
                        ToggleEditorBase editor = this.Editor as ToggleEditorBase;

                        if ( editor != null )
                            name = Utilities.StripMnemonics( editor.Text );
                    }

                    return name;
                }
                set
                {
                    base.Name = value;
                }
            }

            public override string DefaultAction
            {
                get
                {
                    ToggleEditorBase editor = this.Editor as ToggleEditorBase;
                    CheckState state = this.CurrentCheckState;
                    
                    // state after the DefaultAction is performed
                    state = ToggleEditorBase.CalculateNextState( state, editor.IsThreeState );
                    
                    switch ( state )
                    {
                        case CheckState.Unchecked:
                            return SR.GetString( "AccessibleActionUncheck" );
                        case CheckState.Checked:
                            return SR.GetString( "AccessibleActionCheck" );
                        case CheckState.Indeterminate:
                            return SR.GetString("AccessibleActionSetIndeterminate");
                    }

                    return SR.GetString( "AccessibleActionCheck" );
                }
            }

            public override void DoDefaultAction()
            {
                // Nothing happens if edit mode cannot be entered. SetNextState then applies the
                // owner's read-only and AllowAllUp rules.
                if (!this.EnterEditMode() )
                    return;
            
                ToggleEditorBase ed = this.Editor as ToggleEditorBase;
                
                ed.SetNextState( );
            }

            private CheckState CurrentCheckState
            {
                get
                {
                    ToggleEditorBase et = this.Editor as ToggleEditorBase;

                    if ( this.IsInEditMode )
                        return et.CheckState;
                    else
                    {
                        object ownerVal = et.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext );
                        return ToggleEditorBase.CalculateCheckState( ownerVal, et, this.Owner, this.OwnerContext );
                    }
                }
            }
        }
        #endregion // ToggleEditorAccessibleObjectBase
        #endregion // UIAutomation

        #region Delegates

        /// <summary>
        /// Delegate for the AfterCheckStateChanged event.
        /// </summary>
        public delegate void AfterCheckStateChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Delegate for the BeforeCheckStateChanged event.
        /// </summary>
        public delegate void BeforeCheckStateChangedHandler(object sender, CancelEventArgs e);

        /// <summary>
        /// Delegate for the ValidateCheckState event.
        /// </summary>
        public delegate void ValidateCheckStateHandler(object sender, ValidateCheckStateEventArgs e);

        #endregion // Delegates
    }
	#endregion Base Class
}
