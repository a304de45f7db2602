using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The base class for <see cref="UltraTabControl"/> and <see cref="UltraTabStripControl"/>.
	/// </summary>
	public abstract partial class UltraTabControlBase : UltraControlBase, IImageListProvider, ISupportInitialize, INotificationBadgeSettingsOwner
	{
		#region Properties

		#region Public Properties

		#region AllowTabMoving

		/// <summary>
		/// Resets AllowTabMoving to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAllowTabMoving( )
		{
			// This goes through the AllowTabMoving setter, so any validation or notification there
			// still happens.
			this.AllowTabMoving = false;
		}

		#endregion AllowTabMoving

		#region AutoSelect [API]

		/// <summary>
		/// Specifies whether tab is selected on mouse over
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_AutoSelect")]
		[LocalizedCategory("LC_Behavior")]
		public bool AutoSelect
		{
			get { return this.autoSelect; }
			set
			{
				if (value != this.autoSelect)
				{
					this.autoSelect = value;
					this.NotifyPropChange( UltraTabControlPropertyId.AutoSelect );
				}
			}
		}
		/// <summary>
		/// Returns true if the 'AutoSelect' value needs to be serialized.
		/// </summary>
		/// <returns>True if the 'AutoSelect' value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeAutoSelect( )
		{
			// The default is false, so the flag itself says whether serialization is needed. Only
			// true is written.
			return this.autoSelect;
		}

		/// <summary>
		/// Resets AutoSelect to default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAutoSelect( )
		{
			this.AutoSelect = false;
		}

		#endregion //AutoSelect

		#region AutoSelectDelay [API]

		/// <summary>
		/// Specifies time delay from MouseMove to Selection in milliseconds
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_AutoSelectDelay")]
		[LocalizedCategory("LC_Behavior")]
		public int AutoSelectDelay
		{
			get { return this.autoSelectDelay; }
			set
			{
				// A value equal to the current one returns before the range check. Validation only
				// applies when the delay actually changes.
				if (value != this.autoSelectDelay)
				{
					// The delay must be at least 1 ms. For example, 0 or -5 throws
					// ArgumentOutOfRangeException and leaves the old delay in place.
					if (value < 1)
						throw new ArgumentOutOfRangeException();

					this.autoSelectDelay = value;
					this.NotifyPropChange(UltraTabControlPropertyId.AutoSelectDelay);
				}
			}
		}
		/// <summary>
		/// Returns true if the 'AutoSelectDelay' value needs to be serialized.
		/// </summary>
		/// <returns>True if the 'AutoSelectDelay' value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeAutoSelectDelay()
		{
			// Only a delay that differs from DefaultAutoSelectDelay is serialized. For example, a
			// delay set to the default is left out of designer code.
			return this.autoSelectDelay != UltraTabControlBase.DefaultAutoSelectDelay;
		}

		/// <summary>
		/// Resets AutoSelectDelay to default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAutoSelectDelay()
		{
			// This goes through the setter, so the range check also applies to
			// DefaultAutoSelectDelay. No notification is sent if the delay already equals the
			// default.
			this.AutoSelectDelay = UltraTabControlBase.DefaultAutoSelectDelay;
		}

		#endregion //AutoSelectDelay

		#region Appearance Properties

		#region Appearance

		/// <summary>
		/// Determines the appearance of the control
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase Appearance
		{
			get
			{
				// The holder is created lazily on first access. The change handler is attached
				// only at creation, so it is subscribed exactly once per holder.
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the current Appearances collection on every read, not
				// only when created. This lets an appearance held by index or key resolve against
				// whatever collection is current. Reading this property creates the holder and the
				// Appearances collection as a side effect.
				this.appearanceHolder.Collection = this.Appearances;
				return this.appearanceHolder.Appearance;
			}
			set
			{
				// A change is applied and announced when there is no holder yet, when the holder
				// has no appearance, or when a different object is assigned. Re-assigning the
				// object already held does nothing.
				if ( null == this.appearanceHolder || 
					!this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// The collection is set before the appearance so the new value is tied to the
					// current Appearances collection.
					this.appearanceHolder.Collection = this.Appearances;
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Appearance"/> property is not in its default state.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasAppearance
		{
			get
			{
				// Use this to test for a non-default appearance. Reading Appearance itself would
				// create the holder.
				return null != this.appearanceHolder && this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeAppearance( ) 
		{
			// HasAppearance is checked first, so the holder is known to exist before
			// ShouldSerialize is called on it.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Appearance"/> property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearance( )
		{
			// Resetting an appearance that is already default neither touches the holder nor
			// raises a notification.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.Appearance );
			}
		}

		#endregion Appearance
		#region Appearances

		/// <summary>
		/// Returns a collection of appearances that can be assigned to individual objects
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_Appearances")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearancesCollection Appearances
		{
			get
			{
				// Created on first access and owned by this control, which is passed to the
				// constructor. Nested changes are forwarded through the same handler as the
				// appearance holders.
				if ( null == this.appearances )
				{
					this.appearances = new AppearancesCollection( this );
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearances;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeAppearances(  )
		{
			// This reads the field, not the property, so asking about serialization never creates
			// the collection. An empty collection is not serialized.
			if ( null != this.appearances && this.appearances.Count > 0 ) 
				return true;
			return false;
		}


		/// <summary>
		/// Resets the <see cref="Appearances"/> property to its default
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearances()
		{
			// A collection that was never created is already in its default state, so the method
			// returns without creating one or notifying.
			if ( null == this.appearances )
				return;

			// Only the collection's contents are cleared. The same collection object is kept, so
			// existing subscriptions to it stay in place.
			this.appearances.Clear();
			this.NotifyPropChange( UltraTabControlPropertyId.Appearances );
		}

		#endregion //Appearances

		#region ClientAreaAppearance

		/// <summary>
		/// Determines the appearance of the client area
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ClientAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ClientAreaAppearance
		{
			get
			{
				if ( null == this.clientAreaAppearanceHolder )
				{
					this.clientAreaAppearanceHolder = new AppearanceHolder( );
					this.clientAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same pattern as Appearance: the holder is created lazily and rebound to the
				// current Appearances collection on every read.
				this.clientAreaAppearanceHolder.Collection = this.Appearances;
				return this.clientAreaAppearanceHolder.Appearance;
			}
			set
			{
				// The same change rule as Appearance applies. Re-assigning the held object raises
				// no notification.
				if ( null == this.clientAreaAppearanceHolder || 
					!this.clientAreaAppearanceHolder.HasAppearance || value != this.clientAreaAppearanceHolder.Appearance )
				{
					if ( null == this.clientAreaAppearanceHolder )
					{
						this.clientAreaAppearanceHolder = new AppearanceHolder( );
						this.clientAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.clientAreaAppearanceHolder.Collection = this.Appearances;
					this.clientAreaAppearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ClientAreaAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ClientAreaAppearance"/> property is not in its default state.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasClientAreaAppearance
		{
			get
			{
				// Reading the field avoids the holder allocation that reading ClientAreaAppearance
				// would cause.
				return null != this.clientAreaAppearanceHolder && this.clientAreaAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeClientAreaAppearance( ) 
		{
			return this.HasClientAreaAppearance && this.clientAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="ClientAreaAppearance"/> property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetClientAreaAppearance( )
		{
			// Raises no notification when the client area appearance is already default.
			if ( this.HasClientAreaAppearance )
			{
				this.clientAreaAppearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.ClientAreaAppearance );
			}
		}

		#endregion ClientAreaAppearance

		#region NewTabButtonAppearance

		/// <summary>
		/// Determines the appearance of the new tab button
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_NewTabButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase NewTabButtonAppearance
		{
			get
			{
				// The holder is created lazily with one handler subscription and rebound to
				// Appearances on every get.
				if ( null == this.newTabButtonAppearanceHolder )
				{
					this.newTabButtonAppearanceHolder = new AppearanceHolder( );
					this.newTabButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.newTabButtonAppearanceHolder.Collection = this.Appearances;
				return this.newTabButtonAppearanceHolder.Appearance;
			}
			set
			{
				// This notifies only for a real change, using the same test as the other
				// appearance setters.
				if ( null == this.newTabButtonAppearanceHolder || 
					!this.newTabButtonAppearanceHolder.HasAppearance || value != this.newTabButtonAppearanceHolder.Appearance )
				{
					if ( null == this.newTabButtonAppearanceHolder )
					{
						this.newTabButtonAppearanceHolder = new AppearanceHolder( );
						this.newTabButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.newTabButtonAppearanceHolder.Collection = this.Appearances;
					this.newTabButtonAppearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.NewTabButtonAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="NewTabButtonAppearance"/> property is not in its default state.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		, Browsable( false ) ]
		public bool HasNewTabButtonAppearance
		{
			get
			{
				return null != this.newTabButtonAppearanceHolder && this.newTabButtonAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeNewTabButtonAppearance( ) 
		{
			return this.HasNewTabButtonAppearance && this.newTabButtonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="NewTabButtonAppearance"/> property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNewTabButtonAppearance( )
		{
			if ( this.HasNewTabButtonAppearance )
			{
				this.newTabButtonAppearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.NewTabButtonAppearance );
			}
		}

		#endregion //NewTabButtonAppearance

		#region PressedNewTabButtonAppearance

		/// <summary>
		/// Determines the appearance of the new tab button when it is pressed
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_PressedNewTabButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase PressedNewTabButtonAppearance
		{
			get
			{
				// Same lazy creation and per-read rebinding as the other appearance holders.
				if ( null == this.pressedNewTabButtonAppearanceHolder )
				{
					this.pressedNewTabButtonAppearanceHolder = new AppearanceHolder( );
					this.pressedNewTabButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.pressedNewTabButtonAppearanceHolder.Collection = this.Appearances;
				return this.pressedNewTabButtonAppearanceHolder.Appearance;
			}
			set
			{
				// Re-assigning the held appearance object is ignored.
				if ( null == this.pressedNewTabButtonAppearanceHolder || 
					!this.pressedNewTabButtonAppearanceHolder.HasAppearance || value != this.pressedNewTabButtonAppearanceHolder.Appearance )
				{
					if ( null == this.pressedNewTabButtonAppearanceHolder )
					{
						this.pressedNewTabButtonAppearanceHolder = new AppearanceHolder( );
						this.pressedNewTabButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.pressedNewTabButtonAppearanceHolder.Collection = this.Appearances;
					this.pressedNewTabButtonAppearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.PressedNewTabButtonAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="PressedNewTabButtonAppearance"/> property is not in its default state.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		, Browsable( false ) ]
		public bool HasPressedNewTabButtonAppearance
		{
			get
			{
				return null != this.pressedNewTabButtonAppearanceHolder && this.pressedNewTabButtonAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializePressedNewTabButtonAppearance( ) 
		{
			return this.HasPressedNewTabButtonAppearance && this.pressedNewTabButtonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="PressedNewTabButtonAppearance"/> property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPressedNewTabButtonAppearance( )
		{
			if ( this.HasPressedNewTabButtonAppearance )
			{
				this.pressedNewTabButtonAppearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.PressedNewTabButtonAppearance );
			}
		}

		#endregion //PressedNewTabButtonAppearance

		#region HotTrackNewTabButtonAppearance

		/// <summary>
		/// Determines the appearance of the new tab button when the mouse is over it
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_HotTrackNewTabButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackNewTabButtonAppearance
		{
			get
			{
				// The holder is created on first use and tied to the current Appearances
				// collection on each read.
				if ( null == this.hotTrackNewTabButtonAppearanceHolder )
				{
					this.hotTrackNewTabButtonAppearanceHolder = new AppearanceHolder( );
					this.hotTrackNewTabButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.hotTrackNewTabButtonAppearanceHolder.Collection = this.Appearances;
				return this.hotTrackNewTabButtonAppearanceHolder.Appearance;
			}
			set
			{
				// This notifies only when the holder is new, empty, or given a different object.
				if ( null == this.hotTrackNewTabButtonAppearanceHolder || 
					!this.hotTrackNewTabButtonAppearanceHolder.HasAppearance || value != this.hotTrackNewTabButtonAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackNewTabButtonAppearanceHolder )
					{
						this.hotTrackNewTabButtonAppearanceHolder = new AppearanceHolder( );
						this.hotTrackNewTabButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.hotTrackNewTabButtonAppearanceHolder.Collection = this.Appearances;
					this.hotTrackNewTabButtonAppearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.HotTrackNewTabButtonAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="HotTrackNewTabButtonAppearance"/> property is not in its default state.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		, Browsable( false ) ]
		public bool HasHotTrackNewTabButtonAppearance
		{
			get
			{
				return null != this.hotTrackNewTabButtonAppearanceHolder && this.hotTrackNewTabButtonAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeHotTrackNewTabButtonAppearance( ) 
		{
			return this.HasHotTrackNewTabButtonAppearance && this.hotTrackNewTabButtonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="HotTrackNewTabButtonAppearance"/> property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackNewTabButtonAppearance( )
		{
			if ( this.HasHotTrackNewTabButtonAppearance )
			{
				this.hotTrackNewTabButtonAppearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.HotTrackNewTabButtonAppearance );
			}
		}

		#endregion //HotTrackNewTabButtonAppearance

		#region CloseButtonAppearance

		/// <summary>
		/// Determines the appearance of the close button
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_CloseButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase CloseButtonAppearance
		{
			get
			{
				// The holder is created lazily and rebound to Appearances on every read. Reading
				// the property allocates it.
				if ( null == this.closeButtonAppearanceHolder )
				{
					this.closeButtonAppearanceHolder = new AppearanceHolder( );
					this.closeButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.closeButtonAppearanceHolder.Collection = this.Appearances;
				return this.closeButtonAppearanceHolder.Appearance;
			}
			set
			{
				// Same change test as the other appearance setters. An identical assignment is a
				// no-op.
				if ( null == this.closeButtonAppearanceHolder || 
					!this.closeButtonAppearanceHolder.HasAppearance || value != this.closeButtonAppearanceHolder.Appearance )
				{
					if ( null == this.closeButtonAppearanceHolder )
					{
						this.closeButtonAppearanceHolder = new AppearanceHolder( );
						this.closeButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.closeButtonAppearanceHolder.Collection = this.Appearances;
					this.closeButtonAppearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.CloseButtonAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="CloseButtonAppearance"/> property is not in its default state.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasCloseButtonAppearance
		{
			get
			{
				return null != this.closeButtonAppearanceHolder && this.closeButtonAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeCloseButtonAppearance() 
		{
			// The null check inside HasCloseButtonAppearance guards the holder dereference that
			// follows.
			return this.HasCloseButtonAppearance && this.closeButtonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="CloseButtonAppearance"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCloseButtonAppearance()
		{
			if ( this.HasCloseButtonAppearance )
			{
				this.closeButtonAppearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.CloseButtonAppearance );
			}
		}

		#endregion //CloseButtonAppearance

		#endregion //Appearance Properties

		#region CloseButtonLocation

		/// <summary>
		/// Specifies whether and where close button is located.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_CloseButtonLocation")]
		[LocalizedCategory("LC_Behavior")]
		public TabCloseButtonLocation CloseButtonLocation
		{
			get
			{
				return this.closeButtonLocation;
			}
			set
			{
				// Assigning the current value returns at once. That skips both the close check and
				// the enum check, so re-assigning an existing location never throws.
				if ( this.closeButtonLocation == value )
					return;

				// Any location other than None or Default shows a close button, so
				// VerifyCanCloseTabs is called first. If it throws, the field keeps its old value
				// and no change notification is sent.
				switch ( value )
				{
					case TabCloseButtonLocation.None: // continue
					case TabCloseButtonLocation.Default: // continue
						break;
					default:
						this.VerifyCanCloseTabs( );
						break;				
				}

				// This check runs only after the switch above, so an undefined value falls into
				// the default branch and reaches VerifyCanCloseTabs before it is rejected here.
				// Any exception from that call is thrown before this one. None and Default are the
				// only values that skip VerifyCanCloseTabs, which lets close buttons be turned off
				// or returned to default without that check.
				if ( !Enum.IsDefined( typeof( TabCloseButtonLocation ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( TabCloseButtonLocation ) );

				this.closeButtonLocation = value;

				this.NotifyPropChange( UltraTabControlPropertyId.CloseButtonLocation );
			}
		}
		/// <summary>
		/// Returns true if the 'CloseButtonLocation' value needs to be serialized.
		/// </summary>
		/// <returns>True if the 'CloseButtonLocation' value needs to be serialized, otherwise false.</returns>
		public bool ShouldSerializeCloseButtonLocation( )
		{
			// Only a non-default location is serialized.
			return this.CloseButtonLocation != TabCloseButtonLocation.Default;
		}

		/// <summary>
		/// Resets CloseButtonLocation to default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCloseButtonLocation( )
		{
			// This routes through the setter. Since Default skips VerifyCanCloseTabs, resetting
			// cannot fail that check.
			this.CloseButtonLocation = TabCloseButtonLocation.Default;
		}

		#endregion //CloseButtonLocation

		#region CurrentState
		/// <summary>
		/// Returns the current states of the header.  
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UltraTabControlStates CurrentState
		{
			get
			{
				// The flags are combined with OR, so several states hold at once. The result
				// depends only on current state and is rebuilt on every read, never cached.
				UltraTabControlStates state = UltraTabControlStates.None;

				UltraTab tab = this.SelectedTab;

				// With no selected tab, none of the tab-position flags are set. The control-kind,
				// close, visibility and style flags below are still computed.
				if ( null != tab )
				{
					// These checks compare identity, not equality. When only one selectable tab is
					// visible, it is both the first and the last, so both flags are set together.
					if ( object.ReferenceEquals( tab, this.VisibleTabs.FirstSelectableTab ) )
						state |= UltraTabControlStates.FirstSelectableTab;

					if ( object.ReferenceEquals( tab, this.VisibleTabs.LastSelectableTab ) )
						state |= UltraTabControlStates.LastSelectableTab;

					if ( object.ReferenceEquals( tab, this.ActiveTab ) )
						state |= UltraTabControlStates.ActiveTab;

				}

				// A control that is neither of the two known subclasses gets neither TabView nor
				// TabStrip.
				if ( this is UltraTabControl )
					state |= UltraTabControlStates.TabView;
				else if ( this is UltraTabStripControl )
					state |= UltraTabControlStates.TabStrip;

				// This is a direct cast, so a TabManager of any other type throws
				// InvalidCastException here rather than yielding null. CurrentState depends on the
				// manager always being a TabControlTabManager.
				UltraTabControlBase.TabControlTabManager manager = (UltraTabControlBase.TabControlTabManager)this.TabManager;

				if ( manager.CanActiveTabBeClosed )
					state |= UltraTabControlStates.CanActiveTabBeClosed;

				// Vertical and MultiRow are only reported while tabs are displayed. A vertical or
				// multi-row layout with hidden tabs adds neither flag.
				if ( this.AreTabsDisplayed )
				{
					state |= UltraTabControlStates.TabsVisible;

					if ( this.IsVerticalTabOrientation )
						state |= UltraTabControlStates.Vertical;

					if ( this.IsMultiRow )
					{
						state |= UltraTabControlStates.MultiRow;

						// Row flags need a selected tab. With no selection, MultiRow can still be
						// set, but FirstRow and LastRow never are.
						if ( tab != null )
						{
							// Row numbers start at 1, which is why the first row is tested against
							// 1 and the last against TabRowCount. With one row of tabs, both
							// FirstRow and LastRow are set. For example, if TabRowCount is 3 and
							// the selected tab sits in row 3, only LastRow is added.
							int tabRow = this.TabManager.GetTabItemRowNumber( tab );

							if ( tabRow == 1 )
								state |= UltraTabControlStates.FirstRow;

							if ( tabRow == this.TabManager.TabRowCount )
								state |= UltraTabControlStates.LastRow;
						}
					}

				}

				if ( this.StyleResolved == UltraTabControlStyle.Wizard )
					state |= UltraTabControlStates.Wizard;

				return state;
			}
		}


		#endregion //CurrentState
 
		#region EventManager

		/// <summary>
		/// Returns the object used to enable and disable individual events.
		/// </summary>
		[ Browsable( false )
		 ,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTabControlEventManager EventManager
		{
			get
			{
				// The manager is created lazily on first access and bound to this control. Later
				// reads return the same instance.
				if ( this.eventManager == null )
					this.eventManager = new UltraTabControlEventManager( this );

				return this.eventManager;
			}
		}

		#endregion // EventManager

		#region FirstDisplayedTab

		/// <summary>
		/// Tab is the first displayed tab in the header of the UltraTabStripControl.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UltraTab FirstDisplayedTab
		{
			// The `as` cast yields null when there is no first displayed item or when the item is
			// not an UltraTab.
			get { return this.TabManager.FirstDisplayedTabItem as UltraTab; }
		}

		#endregion //FirstDisplayedTab

		#region HotTrack

		/// <summary>
		/// Obsolete
		/// </summary>
		[Obsolete( "The property has been deprecated. Use the UseHotTracking property instead", false)]
		[LocalizedDescription("LD_UltraTabControlBase_P_HotTrack")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		, Browsable( false )
		, EditorBrowsable( EditorBrowsableState.Never)]
		public bool HotTrack { get {return this.UseHotTracking == DefaultableBoolean.True;} set{this.UseHotTracking = value ? DefaultableBoolean.True : DefaultableBoolean.False; } }

		#endregion //HotTrack

		#region UseHotTracking

		/// <summary>
		/// Specifies whether tabs are hot tracked when the mouse is over them.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_UseHotTracking")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean UseHotTracking
		{
			get
			{
				return this.useHotTracking;
			}
			set
			{
				// Setting the current value skips both validation and notification.
				if (this.useHotTracking != value)
				{
					// Enum values are checked because any integer can be cast to
					// DefaultableBoolean. An undefined value throws InvalidEnumArgumentException
					// and leaves the field unchanged.
					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
					{
						throw new InvalidEnumArgumentException("UseHotTracking", (int)value, typeof(DefaultableBoolean));
					}
					this.useHotTracking = value;
					this.NotifyPropChange(UltraTabControlPropertyId.UseHotTracking);
					// Both ids are raised because the obsolete HotTrack property reads its value
					// from this one. Listeners watching either property see the change.
					this.NotifyPropChange(UltraTabControlPropertyId.HotTrack);
				}
			}
		}
		/// <summary>
		/// Returns true if the 'UseHotTracking' value needs to be serialized.
		/// </summary>
		/// <returns>True if the 'UseHotTracking' value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeUseHotTracking( )
		{
			// Only True and False are serialized. Default is omitted.
			return this.UseHotTracking != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets UseHotTracking to default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetUseHotTracking( )
		{
			this.UseHotTracking = DefaultableBoolean.Default;
		}

		#endregion //UseHotTracking

		#region HotTrackAppearance

		/// <summary>
		/// Obtains/sets the appearance to use when mouse is hovering over a tab
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_HotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase HotTrackAppearance
		{
			get
			{
				// Created lazily with a single handler subscription and rebound to the current
				// Appearances collection on every read.
				if ( null == this.hotTrackAppearanceHolder )
				{
					this.hotTrackAppearanceHolder = new AppearanceHolder( );
					this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.hotTrackAppearanceHolder.Collection = this.Appearances;
				return this.hotTrackAppearanceHolder.Appearance;
			}
			set
			{
				// A change is applied only when the holder is new, empty, or receives a different
				// object.
				if ( null == this.hotTrackAppearanceHolder || 
					!this.hotTrackAppearanceHolder.HasAppearance || value != this.hotTrackAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackAppearanceHolder )
					{
						this.hotTrackAppearanceHolder = new AppearanceHolder( );
						this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.hotTrackAppearanceHolder.Collection = this.Appearances;
					this.hotTrackAppearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.HotTrackAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="HotTrackAppearance"/> property is not in its default state.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasHotTrackAppearance
		{
			get
			{
				return null != this.hotTrackAppearanceHolder && this.hotTrackAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeHotTrackAppearance( ) 
		{
			return this.HasHotTrackAppearance && this.hotTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="HotTrackAppearance"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackAppearance( )
		{
			if ( this.HasHotTrackAppearance )
			{
				this.hotTrackAppearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.HotTrackAppearance );
			}
		}

		#endregion //HotTrackAppearance

		#region HotTrackCloseButtonAppearance

		/// <summary>
		/// Determines the appearance of the close button when the mouse is over it
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_HotTrackCloseButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackCloseButtonAppearance
		{
			get
			{
				// Same lazy holder pattern. The collection is refreshed on every read.
				if ( null == this.hotTrackCloseButtonAppearanceHolder )
				{
					this.hotTrackCloseButtonAppearanceHolder = new AppearanceHolder( );
					this.hotTrackCloseButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.hotTrackCloseButtonAppearanceHolder.Collection = this.Appearances;
				return this.hotTrackCloseButtonAppearanceHolder.Appearance;
			}
			set
			{
				// Identical re-assignment is ignored, so no notification is raised for it.
				if ( null == this.hotTrackCloseButtonAppearanceHolder || 
					!this.hotTrackCloseButtonAppearanceHolder.HasAppearance || value != this.hotTrackCloseButtonAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackCloseButtonAppearanceHolder )
					{
						this.hotTrackCloseButtonAppearanceHolder = new AppearanceHolder( );
						this.hotTrackCloseButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.hotTrackCloseButtonAppearanceHolder.Collection = this.Appearances;
					this.hotTrackCloseButtonAppearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.HotTrackCloseButtonAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="HotTrackCloseButtonAppearance"/> property is not in its default state.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasHotTrackCloseButtonAppearance
		{
			get
			{
				return null != this.hotTrackCloseButtonAppearanceHolder && this.hotTrackCloseButtonAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeHotTrackCloseButtonAppearance() 
		{
			return this.HasHotTrackCloseButtonAppearance && this.hotTrackCloseButtonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="HotTrackCloseButtonAppearance"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackCloseButtonAppearance()
		{
			if ( this.HasHotTrackCloseButtonAppearance )
			{
				this.hotTrackCloseButtonAppearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.HotTrackCloseButtonAppearance );
			}
		}

		#endregion //HotTrackCloseButtonAppearance

		#region HotTrackedTab

		/// <summary>
		/// Returns the tab that is currently hot tracked.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UltraTab HotTrackedTab
		{
			// This is null when nothing is hot tracked or the tracked item is not an UltraTab.
			get { return this.TabManager.HotTrackTabItem as UltraTab; }
		}

		#endregion //HotTrackedTab

		#region HotTrackSelectedAppearance

		/// <summary>
		/// Determines the appearance of the control when the SelectedTab is being hot tracked
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_HotTrackSelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase HotTrackSelectedAppearance
		{
			get
			{
				// The holder is created on first access and bound to the current Appearances
				// collection on each read.
				if ( null == this.hotTrackSelectedAppearanceHolder )
				{
					this.hotTrackSelectedAppearanceHolder = new AppearanceHolder( );
					this.hotTrackSelectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.hotTrackSelectedAppearanceHolder.Collection = this.Appearances;
				return this.hotTrackSelectedAppearanceHolder.Appearance;
			}
			set
			{
				// This notifies only for a new holder, an empty holder, or a different appearance
				// object.
				if ( null == this.hotTrackSelectedAppearanceHolder || 
					!this.hotTrackSelectedAppearanceHolder.HasAppearance || value != this.hotTrackSelectedAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackSelectedAppearanceHolder )
					{
						this.hotTrackSelectedAppearanceHolder = new AppearanceHolder( );
						this.hotTrackSelectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.hotTrackSelectedAppearanceHolder.Collection = this.Appearances;
					this.hotTrackSelectedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( UltraTabControlPropertyId.HotTrackSelectedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="HotTrackSelectedAppearance"/> property is not in its default state.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasHotTrackSelectedAppearance
		{
			get
			{
				return null != this.hotTrackSelectedAppearanceHolder && this.hotTrackSelectedAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns>True if the value needs to be serialized, otherwise false.</returns>
		protected bool ShouldSerializeHotTrackSelectedAppearance( ) 
		{
			return this.HasHotTrackSelectedAppearance && this.hotTrackSelectedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="HotTrackSelectedAppearance"/> property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackSelectedAppearance( )
		{
			if ( this.HasHotTrackSelectedAppearance )
			{
				this.hotTrackSelectedAppearanceHolder.Reset( );
				this.NotifyPropChange( UltraTabControlPropertyId.HotTrackSelectedAppearance );
			}
		}

		#endregion //HotTrackSelectedAppearance

		#region ImageList

		/// <summary>
		/// Returns or sets the list of Image objects to be displayed in tabs, etc.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ImageList")]
		[LocalizedCategory("LC_Appearance")]
		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				// Compared by reference, so assigning the same ImageList instance raises no
				// notification.
				if ( value != this.imageList )
				{
					this.imageList = value;
					this.NotifyPropChange( UltraTabControlPropertyId.ImageList );
				}
			}
		}
		/// <summary>
		/// Returns true if the property's value needs to be serialized.
		/// </summary>
		/// <returns> returns true when ShouldSerialize is true.</returns>
		protected bool ShouldSerializeImageList( )
		{
			// Only a non-null ImageList is serialized.
			return null != this.imageList;
		}

		/// <summary>
		/// Resets the <see cref="ImageList"/> property to its default value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageList( )
		{
			// This clears the field directly instead of going through the setter, but raises the
			// same notification. Nothing is raised when there is no ImageList.
			if ( null != this.imageList )
			{
				this.imageList = null;
				this.NotifyPropChange( UltraTabControlPropertyId.ImageList );
			}
		}

		#endregion //ImageList

		#endregion // Public Properties

		#endregion // Properties
	}
}
