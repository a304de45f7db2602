using System;
using Infragistics.Shared;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;
using Infragistics.Win.AppStyling;



namespace Infragistics.Win
{
	#region UltraComponentControlManagerBase class

	/// <summary>
	/// A component that allows the display and printing of one or more control elements.
	/// </summary>
	[Designer("Infragistics.Win.Design.UltraComponentManagerDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]	
	public abstract class UltraComponentControlManagerBase : UltraStylableComponent, IUltraControl
	{

		#region Private/Internal Variables

		/// <summary>
		/// Cached resolved values: 0 or 1 hold a computed result, and ResolvedValueUnset marks the
		/// cache as stale so the next read computes it again.
		/// </summary>
		private byte useOsThemesResolved = ResolvedValueUnset;
		private byte useFlatModeResolved = ResolvedValueUnset;

		private System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursors.Default;
		
		private DefaultableBoolean useOsThemes = DefaultableBoolean.Default;
		private DefaultableBoolean useFlatMode = DefaultableBoolean.Default;
		private IUIElementDrawFilter drawFilter;
		private IUIElementCursorFilter cursorFilter;
		private IUIElementCreationFilter creationFilter;

		private bool updating = false;

		/// <summary>
		/// Constant value for resolved boolean substitution members.
		/// </summary>
		const byte ResolvedValueUnset = 255;


		/// <summary>
		/// Kept alongside alphaBlendMode only for the obsolete AlphaBlendEnabled property; setting
		/// AlphaBlendMode directly does not update it.
		/// </summary>
		private bool alphaBlendEnabled = true;
		private AlphaBlendMode alphaBlendMode = AlphaBlendMode.Optimized;

		private bool visible = true;
		
		private bool enabled = true;

		private TextRenderingMode textRenderingMode;

		/// <summary>
		/// These are keys into the component's Events list, so handlers are stored only for events
		/// that actually have subscribers.
		/// </summary>
		private static readonly object EVENT_MOUSEENTERELEMENT = new object();
		private static readonly object EVENT_MOUSELEAVEELEMENT = new object();

		#endregion Private/Internal Variables

		#region Unbound Events
		#region MouseEnterElement

		/// <summary>
		/// Occurs when the mouse enters a new element
		/// </summary>
		[LocalizedDescription("LD_UltraComponentControlManagerBase_E_MouseEnterElement")]
		[LocalizedCategory("LC_Mouse")]
		public event UIElementEventHandler MouseEnterElement
		{
			add
			{
				this.Events.AddHandler(UltraComponentControlManagerBase.EVENT_MOUSEENTERELEMENT, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraComponentControlManagerBase.EVENT_MOUSEENTERELEMENT, value);
			}
		}

		#endregion // MouseEnterElement
		#region MouseLeaveElement

		/// <summary>
		/// Occurs when the mouse leaves a new element
		/// </summary>
		[LocalizedDescription("LD_UltraComponentControlManagerBase_E_MouseLeaveElement")]
		[LocalizedCategory("LC_Mouse")]
		public event UIElementEventHandler MouseLeaveElement
		{
			add
			{
				this.Events.AddHandler(UltraComponentControlManagerBase.EVENT_MOUSELEAVEELEMENT, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraComponentControlManagerBase.EVENT_MOUSELEAVEELEMENT, value);
			}
		}

		#endregion // MouseLeaveElement
		#endregion Unbound Events

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraComponentControlManagerBase"/> class.
		/// </summary>
		protected UltraComponentControlManagerBase() 
		{
		}
		#endregion Constructor

		#region Methods

			#region Abstract Methods

		/// <summary>
		/// Called to invalidate all the derived classes.
		/// </summary>
		protected abstract void InvalidateControls();

		/// <summary>
		/// When overridden in a derived class resets the cached elements.
		/// </summary>
		protected abstract void DirtyChildElements();

		/// <summary>
		/// Called after the value of the visible property changes.
		/// </summary>
		protected abstract void ChangeControlsVisibleState();

		/// <summary>
		/// Called after the value of the enabled property has changed.
		/// </summary>
		protected abstract void ChangeControlsEnabledState();

			#endregion Abstract Methods

			#region Unbound Methods

		#region GetSelectionManager

		/// <summary>
		/// Returns the associated ISelectionManager instance if supported.
		/// </summary>
		/// <returns></returns>
		protected virtual ISelectionManager GetSelectionManager()
		{
			// A derived manager takes part in selection by implementing ISelectionManager itself;
			// any other manager reports none.
			if (this as ISelectionManager != null)
				return (ISelectionManager)this;
			return null;
		}

		#endregion GetSelectionManager
		#region OnMouseEnterElement

		/// <summary>
		/// Called when MouseEnterElement event occur.
		/// </summary>
		/// <param name="e">UIElementEventArgs</param>
		protected virtual void OnMouseEnterElement(UIElementEventArgs e)
		{
			UIElementEventHandler handler = (UIElementEventHandler)this.Events[UltraComponentControlManagerBase.EVENT_MOUSEENTERELEMENT];
			if (handler != null)
				handler(this, e);
		}

		#endregion // OnMouseEnterElement
		#region OnMouseLeaveElement

		/// <summary>
		/// Called when MouseLeaveElement event occur.
		/// </summary>
		/// <param name="e">UIElementEventArgs</param>
		protected virtual void OnMouseLeaveElement(UIElementEventArgs e)
		{
			UIElementEventHandler handler = (UIElementEventHandler)this.Events[UltraComponentControlManagerBase.EVENT_MOUSELEAVEELEMENT];
			if (handler != null)
				handler(this, e);
		}

		#endregion // OnMouseLeaveElement
		#region BeginUpdate

		/// <summary>
		/// BeginUpdate method is used to suspend painting until EndUpdate method is called.
		/// </summary>
		/// <remarks>
		/// <p class="body">Changes made to the control after calling BeginUpdate will not be shown in the UI. 
		/// To apply the changes call the EndUpdate method after performing all necessary modifications.
		/// This is useful when making multiple changes to the control that might require recalculating of display metrics,
		/// for changes to appear simultaneously.</p>
		/// <p class="body">It is important to call <see cref="EndUpdate()"/> after BeginUpdate method, 
		/// otherwise the property/appearance changes will not be applied.</p>
		/// <seealso cref="EndUpdate()"/>
		/// </remarks>
		public virtual void BeginUpdate()
		{
			// This is a single flag rather than a counter, so nested BeginUpdate calls do not
			// nest: the first EndUpdate resumes painting.
			this.updating = true;
		}

		#endregion BeginUpdate
		#region EndUpdate

		/// <summary>
		/// Ends updating and reisplays the element hierarchy.
		/// </summary>
		/// <seealso cref="BeginUpdate"/>
		/// 
		public void EndUpdate()
		{
			this.EndUpdate( true );
		}

		/// <summary>
		/// Ends the update and optionally invalidates the controls.
		/// </summary>
		/// <param name="invalidate">Determines if the controls are invalidated.</param>
		public virtual void EndUpdate( bool invalidate )
		{		
			// Painting resumes only after invalidation, because OnPaint in the managed controls
			// skips drawing while the owner is updating.
			this.updating = false;

			if ( invalidate )
				this.InvalidateControls();
		}
		#endregion EndUpdate
		#region ManagedControlInitialized
		/// <summary>
		/// Called by the ManagedControl associated with the manager when the control has been assigned to the manager
		/// </summary>
		/// <param name="control">The associated control</param>
		protected internal virtual void ManagedControlInitialized( System.Windows.Forms.Control control )
		{
		}
		#endregion //ManagedControlInitialized
		#endregion Unbound Methods

		#region Bound Methods

		#region OnAppStyleChanged

		internal void OnAppStyleChanged()
		{
			// A style change can alter what the role contributes, so both cached resolutions are
			// cleared and recomputed on their next read.
			this.useFlatModeResolved = ResolvedValueUnset;
			this.useOsThemesResolved = ResolvedValueUnset;

			this.InvalidateControls( );
		}

		#endregion //OnAppStyleChanged

		#endregion Bound Methods
		#endregion Methods

		#region Properties


		#region Public Properties

		#region UseFlatMode & UseOsThemes

		#region FlatMode - Obsolete

		/// <summary>
		/// Determines if the bullets and list items are displayed in a flat 2 state style.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_UltraComponentControlManagerBase_P_FlatMode")]
		[LocalizedCategory("LC_Appearance")]
		[Obsolete("The 'FlatMode' property has been deprecated to support application styling. Use the 'UseFlatMode' property instead.")]
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool FlatMode
		{
			get
			{
				// Default and False both read as false here, so the obsolete property cannot tell
				// the two apart.
				return DefaultableBoolean.True == this.useFlatMode;
			}

			set
			{
				this.UseFlatMode = value ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
		}

		#endregion FlatMode - Obsolete

		#region UseFlatMode

		/// <summary>
		/// Determines if the bullets and list items are displayed in a flat 2 state style.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_UltraControlBase_P_UseFlatMode")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean UseFlatMode
		{
			get
			{
                return this.useFlatMode;
			}

			set
			{
				if ( value != this.useFlatMode )
				{
					// Validation runs only when the value differs, so assigning the current value
					// never throws.
					Utilities.VerifyEnumIsValid( value, "UseFlatMode" );

					this.useFlatMode = value;

					// The cached resolution must be cleared before the elements are dirtied, so
					// that when they are rebuilt they read the new value.
					this.useFlatModeResolved = ResolvedValueUnset;

					this.DirtyChildElements();

					this.NotifyPropChange( UltraControlPropIds.UseFlatMode );
					// The obsolete FlatMode property is derived from this value, so its change is
					// reported as well.
					this.NotifyPropChange( UltraControlPropIds.FlatMode );
				}
			}
		}

		#endregion UseFlatMode	

		#region UseFlatModeResolved

		/// <summary>
		/// Returns a boolean wether the use flat mode is resolved.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseFlatModeResolved
		{
			get
			{
				if ( ResolvedValueUnset == this.useFlatModeResolved )
				{
					ComponentRole role = this.ComponentRole;
					
					// The role's setting and the component's own setting are combined in the
					// role's resolution order, and False is the fallback when both are Default.
					// The result is cast to a byte, so 1 means True.
					this.useFlatModeResolved = (byte)(DefaultableBoolean)StyleUtilities.CalculateResolvedValue( role != null ? role.ResolutionOrder : ResolutionOrder.Default, role != null ? role.UseFlatMode : DefaultableBoolean.Default, this.useFlatMode, DefaultableBoolean.Default, DefaultableBoolean.False );
				}

				// Any cached value other than 1, including the byte form of False, reads as false.
				return 1 == this.useFlatModeResolved;
			}
		}

		#endregion // UseFlatModeResolved

		#region SupportThemes - Obsolete

		/// <summary>
		/// Determines if this control supports visual styles as implemented by the operating system.
		/// </summary>
		[DefaultValue( true )]
		[LocalizedDescription("LD_UltraControlBase_P_SupportThemes")]
		[LocalizedCategory("LC_Appearance")]
		[Obsolete("The 'SupportThemes' property has been deprecated to support application styling. Use the 'UseOsThemes' property instead.")]
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool SupportThemes
		{
			get
			{
				// Default counts as true here, unlike the obsolete FlatMode property, because the
				// OS theme fallback is True.
				return DefaultableBoolean.False != this.useOsThemes;
			}

			set
			{
				this.UseOsThemes = value ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
		}

		#endregion SupportThemes - Obsolete

		#region UseOsThemes

		/// <summary>
		/// Determines if this control supports visual styles as implemented by the operating system.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_UltraControlBase_P_UseOsThemes")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean UseOsThemes
		{
			get
			{
				return this.useOsThemes;
			}

			set
			{
				if ( value != this.useOsThemes )
				{
					Utilities.VerifyEnumIsValid( value, "UseOsThemes" );

					this.useOsThemes = value;

					// Themes change how things are painted rather than how elements are laid out,
					// so invalidating the controls is enough; the elements are not dirtied.
					this.useOsThemesResolved = ResolvedValueUnset;

					this.InvalidateControls();

					this.NotifyPropChange( UltraControlPropIds.UseOsThemes );
					this.NotifyPropChange( UltraControlPropIds.SupportThemes );
				}
			}
		}

		#endregion UseOsThemes	

		#region UseOsThemesResolved

		/// <summary>
		/// Returns a boolean wether the control uses operating system themes.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseOsThemesResolved
		{
			get
			{
				if ( ResolvedValueUnset == this.useOsThemesResolved )
				{
					ComponentRole role = this.ComponentRole;
					
					// Same resolution as UseFlatModeResolved, except that the fallback is True, so
					// themes are used unless the role or the component turns them off.
					this.useOsThemesResolved = (byte)(DefaultableBoolean)StyleUtilities.CalculateResolvedValue( role != null ? role.ResolutionOrder : ResolutionOrder.Default, role != null ? role.UseOsThemes : DefaultableBoolean.Default, this.useOsThemes, DefaultableBoolean.Default, DefaultableBoolean.True );
				}

				return 1 == this.useOsThemesResolved;
			}
		}

		#endregion // UseOsThemesResolved

		#endregion UseFlatMode & UseOsThemes

		#region Cursor

		/// <summary>
		/// Determines the cursor that will be displayed over this panel. 
		/// </summary>
		[LocalizedDescription("LD_UltraComponentControlManagerBase_P_Cursor")]
		[LocalizedCategory("LC_Appearance")]
		public System.Windows.Forms.Cursor Cursor
		{
			get
			{
				return cursor;
			}
			set
			{
				// Storing the cursor neither invalidates nor notifies; managed controls read it
				// through their Cursor getter each time it is needed.
				cursor = value;
			}
		}

		
		/// <summary>
		/// Returns True if the Cursor property has been set to something other than the default value.
		/// </summary>
		/// <returns>A Boolean value that indicates whether the Cursor property has been set to something 
		/// other than the default value (Default).</returns>
		protected bool ShouldSerializeCursor() 
		{
			// Compares against the shared Cursors.Default instance, so the property serializes
			// only when a different cursor object has been assigned.
			return cursor != System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Resets the Cursor property to its default value (Default).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCursor() 
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}


		#endregion Cursor

		#region AlphaBlendEnabled

		/// <summary>
		/// [Obsolete] Use AlphaBlendMode instead.
		/// </summary>
		[LocalizedDescription("LD_UltraComponentControlManagerBase_P_AlphaBlendEnabled")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( true )]
		[Obsolete( "The 'AlphaBlendEnabled' property has been deprecated. The 'AlphaBlendMode' property should be used instead.", false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public virtual bool AlphaBlendEnabled
		{
			get
			{
				return this.alphaBlendEnabled;
			}
			set
			{
				if ( this.alphaBlendEnabled != value )
				{
					this.alphaBlendEnabled = value;
					// Keeps the newer AlphaBlendMode property in step: true maps to Optimized and
					// false maps to Disabled.
					this.alphaBlendMode = value ? AlphaBlendMode.Optimized : AlphaBlendMode.Disabled;
					this.InvalidateControls( );
					this.NotifyPropChange( UltraControlPropIds.AlphaBlendEnabled );
				}
			}
		}

		#endregion AlphaBlendEnabled

		#region AlphaBlendMode

		/// <summary>
		/// Determines whether a transparent element (transparent appearance or a transparent image) drawn over 
		/// another transparent element will appear transparent. 
		/// </summary>
		[DefaultValue( AlphaBlendMode.Optimized )]
		[LocalizedDescription("LD_UltraComponentControlManagerBase_P_AlphaBlendMode")]
		[LocalizedCategory("LC_Appearance")]
		public AlphaBlendMode AlphaBlendMode
		{
			get
			{
				return this.alphaBlendMode;
			}
			set
			{
				// An early return prevents a redundant invalidate and change notification when the
				// same value is assigned again.
				if ( this.alphaBlendMode == value )
					return;
				
				this.alphaBlendMode = value;
				
				this.InvalidateControls( );

				this.NotifyPropChange( UltraControlPropIds.AlphaBlendMode );
			}
		}

		#endregion // AlphaBlendMode

		#region Visible

		/// <summary>
		/// Determines if the object is visible or hidden.
		/// </summary>
		[LocalizedDescription("LD_UltraComponentControlManagerBase_P_Visible")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( true )]
		public virtual bool Visible 
		{
			get 
			{
				return this.visible;
			}
			set 
			{
				if ( value == this.visible )
					return;

				// The field is set before derived classes are called, so they see the new value
				// when they apply it to their controls.
				this.visible = value;

				// Call the abstract ChangeControlsVisibleState method
				ChangeControlsVisibleState( );

				NotifyPropChange( UltraComponentPropIds.Visible );
			}
		}

		#endregion // Visible

		#region Enabled
		
		/// <summary>
		/// Determines if the control will receive user events such as mouse clicks or keystrokes.
		/// </summary>
		[LocalizedDescription("LD_UltraComponentControlManagerBase_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( true )]
		public bool Enabled 
		{
			get 
			{
				return this.enabled;
			}
			set 
			{
				if ( value == this.enabled )
					return;

				// The field is set before derived classes are called, so they see the new value
				// when they apply it to their controls.
				this.enabled = value;

				// Call the abstract ChangeControlsEnabledState method
				ChangeControlsEnabledState();

				NotifyPropChange( UltraComponentPropIds.Enabled );
			}
		}
		

		#endregion // Enabled

		#region TextRenderingMode

		/// <summary>
		/// Returns or sets the text rendering mode.
		/// </summary>
		[LocalizedDescription("LD_P_TextRenderingMode")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(TextRenderingMode.Default)]
		public TextRenderingMode TextRenderingMode
		{
			get
			{
				return this.textRenderingMode;
			}
			set
			{
				// Assigning the same value never validates, so it never throws.
				if (textRenderingMode != value)
				{
					// Undefined numeric enum values are rejected before anything is stored, so the
					// field always holds a defined member.
					if (!Enum.IsDefined(typeof(TextRenderingMode), value))
						throw new InvalidEnumArgumentException("TextRenderingMode", (int)value, typeof(TextRenderingMode));

					textRenderingMode = value;

					NotifyPropChange(UltraControlPropIds.TextRenderingMode);
				}
			}
		}

		#endregion //TextRenderingMode

		#endregion Public Properties

		#region Private/Internal Properties

		#region Unbound Properties

		#region Updating


		/// <summary>
		/// Indicates when the component is being updated.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsUpdating
		{
			get
			{
				return this.updating;
			}
		}

		#endregion Updating

		#region DrawFilter

		/// <summary>
		/// Returns or sets the IUIElementDrawFilter implementation.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementDrawFilter DrawFilter
		{
			get
			{
				return this.drawFilter;
			}
			set
			{
				if (value != this.drawFilter)
				{
					this.drawFilter = value;

					this.InvalidateControls();

					this.NotifyPropChange(UltraControlPropIds.DrawFilter);
				}
			}

		}

		#endregion DrawFilter

		#region CreationFilter

		/// <summary>
		/// Returns or sets the IUIElementCreationFilter implementation.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCreationFilter CreationFilter
		{
			get
			{
				return this.creationFilter;
			}
			set
			{
				if (value != this.creationFilter)
				{
					this.creationFilter = value;

					this.InvalidateControls();

					this.NotifyPropChange(UltraControlPropIds.CreationFilter);
				}
			}
		}

		#endregion CreationFilter

		#region CursorFilter

		/// <summary>
		/// Returns or sets the IUIElementCursorFilter implementation.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCursorFilter CursorFilter
		{
			get
			{
				return this.cursorFilter;
			}
			set
			{
				if (value != this.cursorFilter)
				{
					// Cursors are looked up when the mouse moves, so swapping this filter needs no
					// repaint.
					this.cursorFilter = value;

					// No need to invalidate.

					this.NotifyPropChange(UltraControlPropIds.CursorFilter);
				}
			}
		}

		#endregion CursorFilter

		#endregion Unbound Properties

		#endregion Private/Internal Properties

		#endregion

		#region IUltraControl Members

		Infragistics.Win.IUIElementDrawFilter IUltraControl.DrawFilter
		{
			get { return this.DrawFilter; }
		}

		Infragistics.Win.IUIElementCreationFilter IUltraControl.CreationFilter
		{
			get { return this.CreationFilter; }
		}

		Infragistics.Win.IUIElementCursorFilter IUltraControl.CursorFilter
		{
			get { return this.CursorFilter; }
		}

		Infragistics.Win.ISelectionManager IUltraControl.SelectionManager
		{
			get { return GetSelectionManager(); }
		}

		System.Boolean IUltraControl.IsFlatMode
		{
			get { return this.UseFlatModeResolved; }
		}

		System.Boolean IUltraControl.SupportThemes
		{
			get { return this.UseOsThemesResolved; }
		}

		System.Windows.Forms.Cursor IUltraControl.DefaultCursor
		{
			get { return this.Cursor; }
		}

		void IUltraControl.FireMouseEnterElement(Infragistics.Win.UIElementEventArgs e)
		{
			this.OnMouseEnterElement(e);
		}

		void IUltraControl.FireMouseLeaveElement(Infragistics.Win.UIElementEventArgs e)
		{
			this.OnMouseLeaveElement(e);
		}

		Infragistics.Win.AppStyling.ComponentRole IUltraControl.ComponentRole
		{
			get { return this.ComponentRole; }
		}

		#endregion
	}

	#endregion UltraComponentControlManagerBase class
}
