using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;



namespace Infragistics.Win.UltraWinToolbars
{
	#region SettingsBase

	/// <summary>
	/// The class is marked serializable, but serialization goes through the custom constructor and
	/// GetObjectData. The fields marked NonSerialized are written by name in GetObjectData instead
	/// of by the default formatter.
	/// </summary>
	[Serializable()]
	public abstract class SettingsBase : SubObjectBase
	{
		private object owner;

		[NonSerialized]
		private AppearanceHolder appearanceHolder = null;
		[NonSerialized]
		private AppearanceHolder editAppearanceHolder = null;
		[NonSerialized]
		private AppearanceHolder hotTrackAppearanceHolder = null;
		[NonSerialized]
		private AppearanceHolder pressedAppearanceHolder = null;
		[NonSerialized]
		private AppearanceHolder toolAppearanceHolder = null;
		[NonSerialized]
		private AppearanceHolder hotTrackPressedAppearanceHolder = null;

		[NonSerialized]
		private ToolDisplayStyle toolDisplayStyle = ToolDisplayStyle.Default;

		[ NonSerialized ]
		private DefaultableBoolean useLargeImages			= DefaultableBoolean.Default;
        [NonSerialized]
		private DefaultableBoolean showToolTips			= DefaultableBoolean.Default;

		/// <summary>
		/// Constructor.
		/// </summary>
		internal SettingsBase( object owner )
		{
			// The owner decides which manager ToolbarsManager resolves to and which modification
			// checks apply. It may be null until Initialize supplies one.
			this.owner = owner;
		}

		/// <summary>
		/// Constructor used for deserializing the object.
		/// </summary>
		/// <param name="info">SerializationInfo object</param>
		/// <param name="context">StreamingContext object</param>
		protected SettingsBase( SerializationInfo info, StreamingContext context )
		{
			// Entries are matched by name, so their order in the stream does not matter. Unknown
			// names fall to the default branch and are skipped, which lets newer or older streams
			// load. A field with no entry keeps its initial value, such as Default for the enums
			// or null for the holders.
			SerializationInfoEnumerator siEnum = info.GetEnumerator();
			while ( siEnum.MoveNext() )
			{
				SerializationEntry entry = siEnum.Current;

				switch ( entry.Name )
				{
					case "Appearance" :
						// The current field value is passed as the fallback for
						// DeserializeProperty, so an entry that cannot be converted leaves the
						// field at its initial value.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(
							AppearanceHolder), this.appearanceHolder );
						break;
					case "EditAppearance" :
						this.editAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(
							AppearanceHolder), this.editAppearanceHolder );
						break;
					case "HotTrackAppearance" :
						this.hotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(
							AppearanceHolder), this.hotTrackAppearanceHolder );
						break;
					case "PressedAppearance" :
						this.pressedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(
							AppearanceHolder), this.pressedAppearanceHolder );
						break;
					case "ToolAppearance" :
						this.toolAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(
							AppearanceHolder), this.toolAppearanceHolder );
						break;

					// The tag is stored under the shared TagSerializationName constant and is
					// restored through the base class, not through a field here.
					case TagSerializationName :
						this.DeserializeTag( entry );
						break;

					case "ToolDisplayStyle" :
						this.toolDisplayStyle = (ToolDisplayStyle)Utils.DeserializeProperty( entry, typeof(
							ToolDisplayStyle), this.toolDisplayStyle );
						break;

					case "UseLargeImages" :
						this.useLargeImages = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(
							DefaultableBoolean), this.useLargeImages );
						break;		
					case "ShowToolTips" :
						this.showToolTips = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(
							DefaultableBoolean), this.showToolTips );
						break;
					case "HotTrackPressedAppearance" :
						this.hotTrackPressedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(
							AppearanceHolder), this.hotTrackPressedAppearanceHolder );
						break;
					default :
						break;
				}
			}
		}

		/// <summary>
		/// Serializes the object
		/// </summary>
		/// <param name="info">SerializationInfo object</param>
		/// <param name="context">StreamingContext object</param>
		[SecurityPermission(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Each value is written only when its ShouldSerialize check passes. A default value
			// writes no entry, and the deserializing constructor then keeps that field's initial
			// value, so loading gives back the same state.
			if (this.ShouldSerializeAppearance())
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder	);

			if (this.ShouldSerializeEditAppearance())
				Utils.SerializeProperty( info, "EditAppearance", this.editAppearanceHolder	);

			if (this.ShouldSerializeHotTrackAppearance())
				Utils.SerializeProperty( info, "HotTrackAppearance", this.hotTrackAppearanceHolder	);

			if (this.ShouldSerializePressedAppearance())
				Utils.SerializeProperty( info, "PressedAppearance", this.pressedAppearanceHolder	);

			if (this.ShouldSerializeToolAppearance())
				Utils.SerializeProperty( info, "ToolAppearance", this.toolAppearanceHolder	);

			if (this.ShouldSerializeToolDisplayStyle())
				Utils.SerializeProperty( info, "ToolDisplayStyle", this.toolDisplayStyle	);

			if (this.ShouldSerializeUseLargeImages())
				Utils.SerializeProperty( info, "UseLargeImages", this.useLargeImages	);

			if (this.ShouldSerializeShowToolTips())
				Utils.SerializeProperty( info, "ShowToolTips", this.showToolTips	);

			if (this.ShouldSerializeHotTrackPressedAppearance())
				Utils.SerializeProperty( info, "HotTrackPressedAppearance", this.hotTrackPressedAppearanceHolder	);

			// The tag is always handed to SerializeTag, which decides on its own whether to write
			// it.
			this.SerializeTag( info );

		}


		#region OnDispose

		/// <summary>
		/// Called when this object has been disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			// Each holder is detached and cleared before the owner link is dropped, then the base
			// disposal runs last.
			this.DisposeAppearanceHolder( ref this.appearanceHolder );
			this.DisposeAppearanceHolder( ref this.editAppearanceHolder );
			this.DisposeAppearanceHolder( ref this.hotTrackAppearanceHolder );
			this.DisposeAppearanceHolder( ref this.pressedAppearanceHolder );
			this.DisposeAppearanceHolder( ref this.toolAppearanceHolder );

			// Clearing the owner makes ToolbarsManager return null from here on.
			this.owner = null;

			base.OnDispose( );		
		}

		#endregion // OnDispose

		/// <summary>
		/// Called when an object contained by the settings object is modified.
		/// </summary>
		/// <param name="propChange">Information about the subobject change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Only the first holder whose root appearance matches the source raises a
			// notification. If one appearance object is shared by several holders, only the
			// earliest property in this chain is reported. Holders that do not exist are skipped
			// by the Has checks before they are dereferenced.
			if ( HasAppearance && appearanceHolder.RootAppearance == propChange.Source )
				NotifyPropChange( PropertyIds.Appearance, propChange );
			else if ( HasEditAppearance && editAppearanceHolder.RootAppearance == propChange.Source )
				NotifyPropChange( PropertyIds.EditAppearance, propChange );
			else if ( HasHotTrackAppearance && hotTrackAppearanceHolder.RootAppearance == propChange.Source )
				NotifyPropChange( PropertyIds.HotTrackAppearance, propChange );
			else if ( HasPressedAppearance && pressedAppearanceHolder.RootAppearance == propChange.Source )
				NotifyPropChange( PropertyIds.PressedAppearance, propChange );
			else if ( HasToolAppearance && toolAppearanceHolder.RootAppearance == propChange.Source )
				NotifyPropChange( PropertyIds.ToolAppearance, propChange );
			else if ( HasHotTrackPressedAppearance && hotTrackPressedAppearanceHolder.RootAppearance == propChange.Source )
				NotifyPropChange( PropertyIds.HotTrackPressedAppearance, propChange );
		}
	
		#region ToString
		/// <summary>
		/// Called when this object need to convert to a string
		/// </summary>
		public override string ToString()
		{
			// An empty string keeps property grids and designers from showing a type name for this
			// expandable settings object.
			return String.Empty;
		}

		#endregion ToString


		#region Appearance

		/// <summary>
		/// Returns or sets the default appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns an <see cref="AppearanceBase"/> object the settings of which represent the default appearance of all tools and menus.</p>
		/// </remarks>
		[LocalizedDescription("LD_SettingsBase_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public AppearanceBase Appearance
		{
			get
			{
				// Reading the property creates the holder on demand. A getter call alone therefore
				// never makes HasAppearance true, because that depends on the holder's own
				// HasAppearance and not on the holder merely existing.
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// This needs to be done in all the get/set methods of the settings
				// objects since the ToolbarsManager can get set after the settings
				// object is created.
				//
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceHolder, this.ToolbarsManager );

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// The assignment is skipped only when a holder exists, already has an appearance
				// and holds this same value. In every other case the holder is created if needed,
				// wired to the manager's collection, given the value and reported, so assigning
				// the current value raises no change notification.
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					// This needs to be done in all the get/set methods of the settings
					// objects since the ToolbarsManager can get set after the settings
					// object is created.
					//
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceHolder, this.ToolbarsManager );

					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns whether this object has a <see cref="Appearance"/> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns True if an AppearanceBase object has been created else it returns False.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				// A holder can exist with no appearance after a getter call, so both conditions
				// are needed. Without the second one, serialization and reset would act on empty
				// holders.
				return this.appearanceHolder != null && this.appearanceHolder.HasAppearance;
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="Appearance"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a Appearance object associated with it.</returns>
		protected bool ShouldSerializeAppearance()
		{
			// A holder that has an appearance may still report nothing worth saving, and that case
			// is not persisted.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Appearance"/> to its default value (and calls <see cref="AppearanceBase.Reset"/> on the <b>Appearance</b> object)
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance( ) 
		{ 
			// Resetting a property that was never set does nothing and raises no notification.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}
		#endregion //Appearance

		#region EditAppearance

		/// <summary>
		/// Returns or sets the appearance settings applied to edit tools.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns an <see cref="AppearanceBase"/> object the settings of which represent the default appearance settings of edit tools.</p>
		/// </remarks>
		[LocalizedDescription("LD_SettingsBase_P_EditAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public AppearanceBase EditAppearance
		{
			get
			{
				if ( null == this.editAppearanceHolder )
				{
					this.editAppearanceHolder = new AppearanceHolder( );
					this.editAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// This needs to be done in all the get/set methods of the settings
				// objects since the ToolbarsManager can get set after the settings
				// object is created.
				//
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.editAppearanceHolder, this.ToolbarsManager );

				return this.editAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.editAppearanceHolder || !this.editAppearanceHolder.HasAppearance || value != this.editAppearanceHolder.Appearance )
				{
					if ( null == this.editAppearanceHolder )
					{
						this.editAppearanceHolder = new AppearanceHolder( );
						this.editAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					// This needs to be done in all the get/set methods of the settings
					// objects since the ToolbarsManager can get set after the settings
					// object is created.
					//
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.editAppearanceHolder, this.ToolbarsManager );

					this.editAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.EditAppearance );
				}
			}
		}

		/// <summary>
		/// Returns whether this object has a <see cref="EditAppearance"/> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns True if an AppearanceBase object has been created else it returns False.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasEditAppearance
		{
			get
			{
				return this.editAppearanceHolder != null && this.editAppearanceHolder.HasAppearance;
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="EditAppearance"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a EditAppearance object associated with it.</returns>
		protected bool ShouldSerializeEditAppearance()
		{
			return this.HasEditAppearance && this.editAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <see cref="EditAppearance"/> to its default value (and calls <see cref="AppearanceBase.Reset"/> on the <b>Appearance</b> object)
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetEditAppearance( ) 
		{ 
			if ( this.HasEditAppearance )
			{
				this.editAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.EditAppearance );
			}
		}

		#endregion EditAppearance

		#region ForceSerialization

		/// <summary>
		/// For internal use only (hidden in interface) this property should be ignored.
		/// </summary>
		[ Browsable(false) ]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(false)]
		public bool ForceSerialization
		{
			get
			{
				// At design time this returns true only for the manager's own MenuSettings or
				// ToolbarSettings when the manager is inherited and nothing else would be
				// serialized. This keeps the settings object in the designer output even when
				// every value is at its default.
				if ( this.ToolbarsManager != null && this.ToolbarsManager.IsDesignMode )
				{
					if ( ( this == ToolbarsManager.MenuSettings || this == ToolbarsManager.ToolbarSettings ) )
					{
						InheritanceAttribute inheritanceAttribute = Utilities.GetInheritanceAttribute( this.ToolbarsManager );

						if ( inheritanceAttribute != null 
							&& inheritanceAttribute.InheritanceLevel == InheritanceLevel.Inherited )
							return ! this.ShouldSerialize( );
					}
				}

				return false;
			}

			// The setter is empty on purpose. The property exists only so its getter can be read
			// during design-time serialization, and assigned values are discarded.
			set 
			{ 
			}
		}

		#endregion ForceSerialization

		#region HotTrackAppearance

		/// <summary>
		/// Returns or sets an <see cref="AppearanceBase"/> object which allows you to control the appearance of tools when the mouse cursor hovers over them.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns an <see cref="AppearanceBase"/> object the settings of which represent the default appearance of tools when the mouse cursor hovers over them.</p>
		/// </remarks>
		[LocalizedDescription("LD_SettingsBase_P_HotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackAppearance
		{
			get
			{
				if ( null == this.hotTrackAppearanceHolder )
				{
					this.hotTrackAppearanceHolder = new AppearanceHolder( );
					this.hotTrackAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// This needs to be done in all the get/set methods of the settings
				// objects since the ToolbarsManager can get set after the settings
				// object is created.
				//
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceHolder, this.ToolbarsManager );

				return this.hotTrackAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.hotTrackAppearanceHolder || !this.hotTrackAppearanceHolder.HasAppearance || value != this.hotTrackAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackAppearanceHolder )
					{
						this.hotTrackAppearanceHolder = new AppearanceHolder( );
						this.hotTrackAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}


					// This needs to be done in all the get/set methods of the settings
					// objects since the ToolbarsManager can get set after the settings
					// object is created.
					//
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceHolder, this.ToolbarsManager );

					this.hotTrackAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.HotTrackAppearance );
				}
			}
		}

		/// <summary>
		/// Returns whether this object has a <see cref="HotTrackAppearance"/> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns True if an AppearanceBase object has been created else it returns False.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackAppearance
		{
			get
			{
				return this.hotTrackAppearanceHolder != null && this.hotTrackAppearanceHolder.HasAppearance;
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="HotTrackAppearance"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a HotTrackAppearance object associated with it.</returns>
		protected bool ShouldSerializeHotTrackAppearance()
		{
			return this.HasHotTrackAppearance && this.hotTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="HotTrackAppearance"/> to its default value (and calls <see cref="AppearanceBase.Reset"/> on the <b>Appearance</b> object)
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackAppearance( ) 
		{ 
			if ( this.HasHotTrackAppearance )
			{

				this.hotTrackAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HotTrackAppearance );
			}	
		}

		#endregion HotTrackAppearance

		#region HotTrackPressedAppearance

		/// <summary>
		/// Returns or sets an <see cref="AppearanceBase"/> object which allows you to control the appearance of tools within a temporarily enlarged popup menu when the mouse cursor hovers over them.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is intended for customizing the appearance of a popup menu tool that has its <see cref="PopupMenuToolBase.ShowPopupAsToolbar"/> property set to <b>True</b> and is in the state where it has been temporarily enlarged to display any tools it contains that, in its default state, are too large to accommodate.</p>
		/// </remarks>
		[LocalizedDescription("LD_SettingsBase_P_HotTrackPressedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public AppearanceBase HotTrackPressedAppearance
		{
			get
			{
				if ( null == this.hotTrackPressedAppearanceHolder )
				{
					this.hotTrackPressedAppearanceHolder = new AppearanceHolder( );
					this.hotTrackPressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// This needs to be done in all the get/set methods of the settings
				// objects since the ToolbarsManager can get set after the settings
				// object is created.
				//
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceHolder, this.ToolbarsManager );

				return this.hotTrackPressedAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.hotTrackPressedAppearanceHolder || !this.hotTrackPressedAppearanceHolder.HasAppearance || value != this.hotTrackPressedAppearanceHolder.Appearance )
				{
					if ( null == this.hotTrackPressedAppearanceHolder )
					{
						this.hotTrackPressedAppearanceHolder = new AppearanceHolder( );
						this.hotTrackPressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					// This needs to be done in all the get/set methods of the settings
					// objects since the ToolbarsManager can get set after the settings
					// object is created.
					//
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceHolder, this.ToolbarsManager );

					this.hotTrackPressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.HotTrackPressedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns whether this object has a <see cref="HotTrackPressedAppearance"/> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns True if an AppearanceBase object has been created else it returns False.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackPressedAppearance
		{
			get
			{
				return this.hotTrackPressedAppearanceHolder != null && this.hotTrackPressedAppearanceHolder.HasAppearance;
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="HotTrackPressedAppearance"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a HotTrackPressedAppearance object associated with it.</returns>
		protected bool ShouldSerializeHotTrackPressedAppearance()
		{
			return this.HasHotTrackPressedAppearance && this.hotTrackPressedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="HotTrackPressedAppearance"/> to its default value (and calls <see cref="AppearanceBase.Reset"/> on the <b>Appearance</b> object)
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackPressedAppearance( ) 
		{ 
			if ( this.HasHotTrackPressedAppearance )
			{
				this.hotTrackPressedAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearance );
			}
		}

		#endregion HotTrackPressedAppearance
		
		#region PressedAppearance

		/// <summary>
		/// Returns or sets an <see cref="AppearanceBase"/> object which allows you to control the appearance of pressed tools.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns an <see cref="AppearanceBase"/> object the settings of which represent the default appearance of tools when the mouse cursor is pressed down on them.</p>
		/// </remarks>
		[LocalizedDescription("LD_SettingsBase_P_PressedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public AppearanceBase PressedAppearance
		{
			get
			{
				if ( null == this.pressedAppearanceHolder )
				{
					this.pressedAppearanceHolder = new AppearanceHolder( );
					this.pressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// This needs to be done in all the get/set methods of the settings
				// objects since the ToolbarsManager can get set after the settings
				// object is created.
				//
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceHolder, this.ToolbarsManager );

				return this.pressedAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.pressedAppearanceHolder || !this.pressedAppearanceHolder.HasAppearance || value != this.pressedAppearanceHolder.Appearance )
				{
					if ( null == this.pressedAppearanceHolder )
					{
						this.pressedAppearanceHolder = new AppearanceHolder( );
						this.pressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}


					// This needs to be done in all the get/set methods of the settings
					// objects since the ToolbarsManager can get set after the settings
					// object is created.
					//
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceHolder, this.ToolbarsManager );

					this.pressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.PressedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns whether this object has a <see cref="PressedAppearance"/> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns True if an AppearanceBase object has been created else it returns False.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasPressedAppearance
		{
			get
			{
				return this.pressedAppearanceHolder != null && this.pressedAppearanceHolder.HasAppearance;
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="PressedAppearance"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a PressedAppearance object associated with it.</returns>
		protected bool ShouldSerializePressedAppearance()
		{
			return this.HasPressedAppearance && this.pressedAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <see cref="PressedAppearance"/> to its default value (and calls <see cref="AppearanceBase.Reset"/> on the <b>Appearance</b> object)
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPressedAppearance( ) 
		{ 
			if ( this.HasPressedAppearance )
			{
				this.pressedAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.PressedAppearance );
			}
		}

		#endregion PressedAppearance

		#region ShowToolTips

		/// <summary>
		/// Returns or sets whether the Caption.Text will be shown within the tooltip
		/// </summary>
		/// <exception cref="InvalidOperationException"> Settings like appearance can not be modified from the Toolbars Collection Editor in the GridLayoutManager._GridLayoutManager.Toolbars property. You can modify the GridLayoutManager._GridLayoutManager.ToolbarSettings which will then apply to the toolbars in the toolbars collection. </exception>
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">The value assigned is not one of the <see cref="DefaultableBoolean"/> values.</exception>
		[LocalizedDescription("LD_SettingsBase_P_ShowToolTips")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean ShowToolTips
		{
			get
			{
				return this.showToolTips;
			}
			set
			{
				// An equal value returns early, before VerifyCanBeModified. Assigning the current
				// value is therefore allowed even where modification is blocked, and it raises no
				// notification.
				if ( value != this.showToolTips )
				{
					// The owner check runs before enum validation, so on a locked owner an
					// undefined value throws the modification error rather than
					// InvalidEnumArgumentException.
					this.VerifyCanBeModified( );

					// Enum.IsDefined rejects any cast integer that is not a named member, so the
					// field only ever holds a defined DefaultableBoolean value.
					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_45"));

					this.showToolTips = value;

					this.NotifyPropChange( PropertyIds.ShowToolTips );
				}
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="ShowToolTips"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a ShowToolTips object associated with it.</returns>
		protected bool ShouldSerializeShowToolTips()
		{
			// Default means the value is left to an inherited or resolved setting, so only an
			// explicit True or False is persisted.
			return DefaultableBoolean.Default != this.ShowToolTips;
		}

		/// <summary>
		/// Resets the <see cref="ShowToolTips"/> to its default value 
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowToolTips( ) 
		{ 
			// The reset goes through the property setter, so it runs VerifyCanBeModified and can
			// throw on a locked owner. When the value is already Default it returns early and does
			// not throw.
			this.ShowToolTips = DefaultableBoolean.Default;
		}

		#endregion ShowToolTips

		#region ToolAppearance

		/// <summary>
		///  Returns or sets the appearance settings applied to tools.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns an <see cref="AppearanceBase"/> object the settings of which represent appearance settings of tools.</p>
		/// </remarks>
		[LocalizedDescription("LD_SettingsBase_P_ToolAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ToolAppearance
		{
			get
			{
				if ( null == this.toolAppearanceHolder )
				{
					this.toolAppearanceHolder = new AppearanceHolder( );
					this.toolAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// This needs to be done in all the get/set methods of the settings
				// objects since the ToolbarsManager can get set after the settings
				// object is created.
				//
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.toolAppearanceHolder, this.ToolbarsManager );

				return this.toolAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.toolAppearanceHolder || !this.toolAppearanceHolder.HasAppearance || value != this.toolAppearanceHolder.Appearance )
				{
					if ( null == this.toolAppearanceHolder )
					{
						this.toolAppearanceHolder = new AppearanceHolder( );
						this.toolAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					// This needs to be done in all the get/set methods of the settings
					// objects since the ToolbarsManager can get set after the settings
					// object is created.
					//
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.toolAppearanceHolder, this.ToolbarsManager );

					this.toolAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.ToolAppearance );
				}
			}
		}

		/// <summary>
		/// Returns whether this object has a <see cref="ToolAppearance"/> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns True if an AppearanceBase object has been created else it returns False.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasToolAppearance
		{
			get
			{
				return this.toolAppearanceHolder != null && this.toolAppearanceHolder.HasAppearance;
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="ToolAppearance"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a ToolAppearance object associated with it.</returns>
		protected bool ShouldSerializeToolAppearance()
		{
			return this.HasToolAppearance && this.toolAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <see cref="ToolAppearance"/> to its default value (and calls <see cref="AppearanceBase.Reset"/> on the <b>Appearance</b> object)
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetToolAppearance( ) 
		{ 
			if ( this.HasToolAppearance )
			{
				this.toolAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.ToolAppearance );
			}
		}

		#endregion ToolAppearance

		#region ToolbarsManager

		/// <summary>
		/// The toolbars manager for this object.
		/// </summary>
		[ Browsable(false) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// The owner types are tested in a fixed order and the first match wins. An owner
				// that fits several types resolves through the earliest branch, and an unknown
				// owner or a null owner yields null.
				if ( this.owner is UltraToolbarsManager )
					return (UltraToolbarsManager)this.owner;

				if ( this.owner is UltraToolbarBase )
					return ((UltraToolbarBase)this.owner).ToolbarsManager;

				// A tool owner gives a manager only when its underlying tool is a PopupMenuTool.
				// Any other tool returns null here rather than falling through to the checks
				// below.
				if ( this.owner is ToolBase )
				{
					// The cast to PopupMenuTool is applied to the tool itself, not to
					// UnderlyingTool, although the test is made on UnderlyingTool.
					ToolBase tool = this.owner as ToolBase;
					if ( null != tool && tool.UnderlyingTool is PopupMenuTool )
						return ((PopupMenuTool)tool).ToolbarsManager;

					return null;
				}

				if ( this.owner is IToolsCollectionOwner )
					return ((IToolsCollectionOwner)this.owner).ToolbarsManager;

				if ( this.owner is ContextualTabGroup )
					return ((ContextualTabGroup)this.owner).ToolbarsManager;

				if ( this.owner is Ribbon )
					return ((Ribbon)this.owner).ToolbarsManager;

				if ( this.owner is RibbonTab )
					return ((RibbonTab)this.owner).ToolbarsManager;

				if ( this.owner is ApplicationMenuAreaSettings )
					return ((ApplicationMenuAreaSettings)this.owner).ToolbarsManager;

				if ( this.owner is ContentArea )
					return ((ContentArea)this.owner).ToolbarsManager;

				return null;
			}
		}

		#endregion ToolbarsManager

		#region ToolDisplayStyle

		/// <summary>
		/// Returns or sets the default style of tools and menus.
		/// </summary>
		/// <exception cref="InvalidOperationException"> Settings like appearance can not be modified from the Toolbars Collection Editor in the GridLayoutManager._GridLayoutManager.Toolbars property. You can modify the GridLayoutManager._GridLayoutManager.ToolbarSettings which will then apply to the toolbars in the toolbars collection. </exception>
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">The value assigned is not one of the <see cref="ToolDisplayStyle"/> values.</exception>
		[LocalizedDescription("LD_SettingsBase_P_ToolDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ToolDisplayStyle ToolDisplayStyle
		{
			get
			{
				return this.toolDisplayStyle;
			}
			set
			{
				if ( value != this.toolDisplayStyle )
				{
					this.VerifyCanBeModified( );

					if (!Enum.IsDefined(typeof(ToolDisplayStyle), value))
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_45"));

					this.toolDisplayStyle = value;

					this.NotifyPropChange( PropertyIds.ToolDisplayStyle );
				}
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="ToolDisplayStyle"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a ToolDisplayStyle object associated with it.</returns>
		protected bool ShouldSerializeToolDisplayStyle()
		{
			return ToolDisplayStyle.Default != this.toolDisplayStyle;
		}

		/// <summary>
		/// Resets the <see cref="ToolDisplayStyle"/> to its default value 
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetToolDisplayStyle( ) 
		{ 
			// The reset goes through the setter and so is subject to the owner modification check
			// whenever the current style is not Default.
			this.ToolDisplayStyle = ToolDisplayStyle.Default;
		}

		#endregion ToolDisplayStyle

		#region UseLargeImages

		/// <summary>
		/// Returns or sets whether the tool and menu images whose size exceeds 16 by 16 will be displayed using their full size.
		/// </summary>
		/// <remarks>
		/// <p class="body">Accessing this property returns a <see cref="DefaultableBoolean"/> value that indicates whether tools and menus containing images whose size exceeds 16 by 16 will be displayed using the actual size of the images.</p>
		/// </remarks>
		/// <exception cref="InvalidOperationException"> Settings like appearance can not be modified from the Toolbars Collection Editor in the GridLayoutManager._GridLayoutManager.Toolbars property. You can modify the GridLayoutManager._GridLayoutManager.ToolbarSettings which will then apply to the toolbars in the toolbars collection. </exception>
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">The value assigned is not one of the <see cref="DefaultableBoolean"/> values.</exception>
		[LocalizedDescription("LD_SettingsBase_P_UseLargeImages")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean UseLargeImages
		{
			get
			{
				return this.useLargeImages;
			}
			set
			{
				if ( value != this.useLargeImages )
				{
					this.VerifyCanBeModified( );

					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_45"));

					this.useLargeImages = value;

					this.NotifyPropChange( PropertyIds.UseLargeImages );
				}
			}
		}

		// implement property exists
		// 
		/// <summary>
		/// Determines whether the <see cref="UseLargeImages"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if object has a UseLargeImages object associated with it.</returns>
		protected bool ShouldSerializeUseLargeImages()
		{
			return DefaultableBoolean.Default != this.UseLargeImages;
		}

		/// <summary>
		/// Resets the <see cref="UseLargeImages"/> to its default value 
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetUseLargeImages( ) 
		{ 
			// The reset goes through the setter and so is subject to the owner modification check
			// whenever the value is not Default.
			this.UseLargeImages = DefaultableBoolean.Default;
		}

		#endregion UseLargeImages

		#region Owner

		/// <summary>
		/// Owner of the settings object.
		/// </summary>
		internal object Owner
		{
			// This returns the raw owner as given to the constructor or to Initialize, which may
			// be null or any of the types tested in ToolbarsManager.
			get
			{
				return this.owner;
			}
		}

		#endregion // Owner

		#region Reset

		/// <summary>
		/// Resets the values on this object to defaults and causes the associated component to be laid out again.
		/// </summary>
		public virtual void Reset( )
		{
			// Each appearance reset only acts when that appearance exists, while the enum resets
			// go through their setters. On a locked owner, a non-default enum value can therefore
			// throw partway through, leaving the earlier properties already reset.
			this.ResetAppearance( );
			this.ResetEditAppearance( );
			this.ResetHotTrackAppearance( );
			this.ResetPressedAppearance( );
			this.ResetTag( );
			this.ResetToolAppearance( );
			this.ResetToolDisplayStyle( );
			this.ResetUseLargeImages( );
			this.ResetShowToolTips( );
			this.ResetHotTrackPressedAppearance( );
		}

		#endregion // Reset

		#region Internal

		#region Clone
        
		/// <summary>
		/// The base returns null, and derived settings types provide the copy bound to newOwner.
		/// </summary>
		internal virtual SettingsBase Clone( object newOwner )
		{
			return null;
		}

		#endregion // Clone

		#region DisposeAppearanceHolder

		private void DisposeAppearanceHolder( ref AppearanceHolder appearanceHolder )
		{
			if ( null != appearanceHolder )
			{
				// The handler is detached before the reset, so clearing the holder raises no
				// change notification back through this object. The caller's field is set to null
				// through the ref parameter, which lets a later getter build a fresh holder.
				appearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				appearanceHolder.Reset( );
				appearanceHolder = null;
			}
		}

		#endregion DisposeAppearanceHolder

		#region Initialize

		/// <summary>
		/// Initializes the settings object.
		/// </summary>
		protected internal virtual void Initialize( object owner )
		{
			// The manager is read before the owner changes so the holders are wired to the
			// manager's appearance collection only when the object first gains a manager, going
			// from none to some. Moving from one manager to another leaves the holders on the
			// first manager's collection.
			UltraToolbarsManager prevToolbarsManager = this.ToolbarsManager;

			this.owner = owner;

			// Only holders that already exist are connected here. Holders created later are
			// connected in the property accessors through SetAppearanceHolderCollection, which
			// runs on every get and set for that reason.
			if ( null == prevToolbarsManager && null != this.ToolbarsManager )
			{
				if ( null != this.appearanceHolder )
				{
					this.appearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( null != this.editAppearanceHolder )
				{
					this.editAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.editAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( null != this.hotTrackAppearanceHolder )
				{
					this.hotTrackAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( null != this.pressedAppearanceHolder )
				{
					this.pressedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( null != this.toolAppearanceHolder )
				{
					this.toolAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.toolAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( null != this.hotTrackPressedAppearanceHolder )
				{
					this.hotTrackPressedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackPressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
			}
		}

		#endregion // Initialize

		#region InitializeFrom

		/// <summary>
		/// Initializes properties of this object from the given settings object.
		/// </summary>
		internal virtual void InitializeFrom( SettingsBase settings )
		{
			// A null source is ignored and leaves this object unchanged.
			if ( null == settings )
				return;

			// Appearances are copied by cloning and assigning through the property setters, so
			// each copy is wired to this object's manager and raises a change notification. An
			// appearance missing on the source leaves this object's own appearance as it was
			// instead of clearing it.
			if ( settings.HasAppearance )
				this.Appearance = (AppearanceBase)settings.Appearance.Clone( );

			if ( settings.HasEditAppearance )
				this.EditAppearance = (AppearanceBase)settings.EditAppearance.Clone( );

			if ( settings.HasHotTrackAppearance )
				this.HotTrackAppearance = (AppearanceBase)settings.HotTrackAppearance.Clone( );

			if ( settings.HasPressedAppearance )
				this.PressedAppearance = (AppearanceBase)settings.PressedAppearance.Clone( );

			// Enum values are copied straight into the fields, which bypasses VerifyCanBeModified
			// and raises no notification. Unlike the appearances, they always overwrite, even with
			// Default.
			this.showToolTips = settings.showToolTips;

			if ( settings.HasToolAppearance )
				this.ToolAppearance = (AppearanceBase)settings.ToolAppearance.Clone( );

			if ( settings.HasHotTrackPressedAppearance )
				this.HotTrackPressedAppearance = (AppearanceBase)settings.HotTrackPressedAppearance.Clone( );

			this.toolDisplayStyle = settings.toolDisplayStyle;

			this.useLargeImages = settings.useLargeImages;
		}

		#endregion // InitializeFrom

		#region ShouldSerialize

		internal protected virtual bool ShouldSerialize()
		{
			// The checks are combined with short-circuit OR, so evaluation stops at the first
			// property that needs persisting. The result is true if any single value differs from
			// its default, the tag included.
			return this.ShouldSerializeAppearance( )
				|| this.ShouldSerializeEditAppearance( )
				|| this.ShouldSerializeHotTrackAppearance( )
				|| this.ShouldSerializePressedAppearance( )
				|| this.ShouldSerializeTag( )
				|| this.ShouldSerializeToolAppearance( )
				|| this.ShouldSerializeUseLargeImages( )
				|| this.ShouldSerializeShowToolTips( )
				|| this.ShouldSerializeToolDisplayStyle( )
				|| this.ShouldSerializeHotTrackPressedAppearance( );
		}

		#endregion // ShouldSerialize		

		#region VerifyCanBeModified

		internal void VerifyCanBeModified( )
		{
			// Every matching owner type gets its own check, and each check may throw to block the
			// change. An owner of some other type, or a null owner, allows any modification.
			UltraToolbarBase toolbar = this.owner as UltraToolbarBase;
			if ( null != toolbar )
				toolbar.VerifyCanBeModified( );

			if ( this.owner is RibbonGroup )
				((RibbonGroup)this.owner).VerifyCanBeModified( );

			if ( this.owner is RibbonTab )
				((RibbonTab)this.owner).VerifyCanBeModified( );
			
			if ( this.owner is ContextualTabGroup )
				((ContextualTabGroup)this.owner).VerifyCanBeModified( );
		}

		#endregion // VerifyCanBeModified

		#endregion // Internal
	}

	#endregion SettingsBase
}
