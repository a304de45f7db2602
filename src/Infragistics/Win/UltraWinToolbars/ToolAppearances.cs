using System;
using Infragistics.Shared;
using System.Runtime.Serialization;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Drawing.Design;
using System.Security.Permissions;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Exposes properties used to control the appearance of a <see cref="ToolBase"/> object.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="ToolBase.SharedProps"/> contains an object of this type exposed through its <see cref="SharedProps.Appearances"/> property.</p>
	/// <p class="body">When a <see cref="ToolBase"/> object is constructed, the <b>Appearances</b> object is initialized with reference to the tool's parent <b>SharedProps</b> object.</p>
	/// <p class="body">Properties defined on this object store their values and reference an <see cref="Infragistics.Win.AppStyling.ElementRole"/> object defined on the <see cref="ToolbarsManager"/> or <see cref="AppStylist"/>  
	/// to control the appearance of the tool in the associated UI element. You may also set the Role property of the <see cref="SharedProps"/>.</p>
    /// <seealso cref="ToolAppearances"/>
    /// <seealso cref="Role"/>
    /// <seealso cref="ToolBase"/> 
    /// <seealso cref="ToolbarsManager.ResolveAppearance"/>
	/// </remarks>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Serializable()]
	public class ToolAppearances : Infragistics.Shared.SubObjectBase, ISerializable
	{
		#region Private Vars

		// Keeping track of the tool.
		//
		private ToolPropsBase toolPropsBase;

		// Private variables for all the appearance related props
		//
		
		private AppearanceHolder appearanceHolder;
		private AppearanceHolder appearanceOnMenuHolder;
		private AppearanceHolder appearanceOnToolbarHolder;
		
		// HotTrack, HotTrackOnMenu and HotTrackOnToolbar appearances.
		//
		private AppearanceHolder hotTrackAppearanceHolder;
		private AppearanceHolder hotTrackAppearanceOnMenuHolder;
		private AppearanceHolder hotTrackAppearanceOnToolbarHolder;

		// PressedAppearance, PressedAppearanceOnMenu and PressedAppearanceOnToolbar
		// properties.
		// 
		private AppearanceHolder pressedAppearanceHolder;
		private AppearanceHolder pressedAppearanceOnMenuHolder;
		private AppearanceHolder pressedAppearanceOnToolbarHolder;

		private bool isInitializing = false;

		// Ribbon Group appearances.
		//
		private AppearanceHolder appearanceOnRibbonGroupHolder;
		private AppearanceHolder hotTrackAppearanceOnRibbonGroupHolder;
		private AppearanceHolder pressedAppearanceOnRibbonGroupHolder;

		// Hot tracked and pressed appearances.
		//
		private AppearanceHolder hotTrackPressedAppearanceHolder;
		private AppearanceHolder hotTrackPressedAppearanceOnMenuHolder;
		private AppearanceHolder hotTrackPressedAppearanceOnToolbarHolder;
		private AppearanceHolder hotTrackPressedAppearanceOnRibbonGroupHolder;

		#endregion // Private Vars

		#region Class Constructor/Destructor

		/// <summary>
		/// No holders are created here. Each appearance property creates its own holder the first
		/// time it is read or written, so an untouched state costs nothing and is never serialized.
		/// </summary>
		internal ToolAppearances( ToolPropsBase toolPropsBase )
		{
			// Keep a reference to the tool.
			//
			this.toolPropsBase = toolPropsBase;

			// The individual properties create their respective holders when accessed.
			//
			
		}

		#endregion // Class Constructor/Destructor

		#region ISerializable Implementation

		#region Constructor

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ToolAppearances( SerializationInfo info, StreamingContext context )
		{
			// Entries are matched by name. Unknown names are skipped, and a name that is absent
			// leaves its holder null, so that property is created lazily later like on a fresh
			// instance.
			foreach ( SerializationEntry entry in info )
			{
				string objName = entry.Name;

				// These names must stay identical to the ones GetObjectData writes. A mismatch
				// would silently drop that appearance on the next load.
				switch ( objName )
				{
					case "Appearance":
						// Holders restored here are not hooked to SubObjectPropChangeHandler and
						// have no collection. Initialize does both once the tool and its manager
						// are known, so change notifications from loaded appearances depend on
						// Initialize running afterwards.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "AppearanceOnMenu":
						this.appearanceOnMenuHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "AppearanceOnToolbar":
						this.appearanceOnToolbarHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackAppearance":
						this.hotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackAppearanceOnMenu":
						this.hotTrackAppearanceOnMenuHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackAppearanceOnToolbar":
						this.hotTrackAppearanceOnToolbarHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "PressedAppearance":
						this.pressedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "PressedAppearanceOnMenu":
						this.pressedAppearanceOnMenuHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "PressedAppearanceOnToolbar":
						this.pressedAppearanceOnToolbarHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case TagSerializationName:
						this.DeserializeTag( entry );
						break;
					// Ribbon group appearances.
					// 
					case "AppearanceOnRibbonGroup":
						this.appearanceOnRibbonGroupHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackAppearanceOnRibbonGroup":
						this.hotTrackAppearanceOnRibbonGroupHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "PressedAppearanceOnRibbonGroup":
						this.pressedAppearanceOnRibbonGroupHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackPressedAppearance":
						this.hotTrackPressedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackPressedAppearanceOnMenu":
						this.hotTrackPressedAppearanceOnMenuHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackPressedAppearanceOnToolbar":
						this.hotTrackPressedAppearanceOnToolbarHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackPressedAppearanceOnRibbonGroup":
						this.hotTrackPressedAppearanceOnRibbonGroupHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
				}

			}
		}
		#endregion // Constructor

		#region GetObjectData
		///<summary>
		/// Writes the appearances that have been set, along with the tag, into the serialization info.
		///</summary>
		///<param name="info"><see cref="SerializationInfo"/></param>
		///<param name="context"><see cref="StreamingContext"/></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
            // Only appearances that exist and have at least one value set are written. An empty
            // holder produces no entry, and the deserialization constructor then leaves that field
            // null.
            if (this.ShouldSerializeAppearance())
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeAppearanceOnMenu() )
				Utils.SerializeProperty( info, "AppearanceOnMenu", this.appearanceOnMenuHolder );

			if ( this.ShouldSerializeAppearanceOnToolbar() )
				Utils.SerializeProperty( info, "AppearanceOnToolbar", this.appearanceOnToolbarHolder );

			if ( this.ShouldSerializeHotTrackAppearance() )
				Utils.SerializeProperty( info, "HotTrackAppearance", this.hotTrackAppearanceHolder );

			if ( this.ShouldSerializeHotTrackAppearanceOnMenu() )
				Utils.SerializeProperty( info, "HotTrackAppearanceOnMenu", this.hotTrackAppearanceOnMenuHolder );

			if ( this.ShouldSerializeHotTrackAppearanceOnToolbar() )
				Utils.SerializeProperty( info, "HotTrackAppearanceOnToolbar", this.hotTrackAppearanceOnToolbarHolder );

			if ( this.ShouldSerializePressedAppearance() )
				Utils.SerializeProperty( info, "PressedAppearance", this.pressedAppearanceHolder );

			if ( this.ShouldSerializePressedAppearanceOnMenu() )
				Utils.SerializeProperty( info, "PressedAppearanceOnMenu", this.pressedAppearanceOnMenuHolder );

			if ( this.ShouldSerializePressedAppearanceOnToolbar() )
				Utils.SerializeProperty( info, "PressedAppearanceOnToolbar", this.pressedAppearanceOnToolbarHolder );
			// The tag is written between the toolbar and ribbon group entries. Order does not
			// matter to the reader, because it switches on the entry name.
			this.SerializeTag( info );
			// Ribbon group appearances.
			//
			if ( this.ShouldSerializeAppearanceOnRibbonGroup() )
				Utils.SerializeProperty( info, "AppearanceOnRibbonGroup", this.appearanceOnRibbonGroupHolder );

			if ( this.ShouldSerializeHotTrackAppearanceOnRibbonGroup() )
				Utils.SerializeProperty( info, "HotTrackAppearanceOnRibbonGroup", this.hotTrackAppearanceOnRibbonGroupHolder );

			if ( this.ShouldSerializePressedAppearanceOnRibbonGroup() )
				Utils.SerializeProperty( info, "PressedAppearanceOnRibbonGroup", this.pressedAppearanceOnRibbonGroupHolder );

			if ( this.ShouldSerializeHotTrackPressedAppearance() )
				Utils.SerializeProperty( info, "HotTrackPressedAppearance", this.hotTrackPressedAppearanceHolder );

			if ( this.ShouldSerializeHotTrackPressedAppearanceOnMenu() )
				Utils.SerializeProperty( info, "HotTrackPressedAppearanceOnMenu", this.hotTrackPressedAppearanceOnMenuHolder );

			if ( this.ShouldSerializeHotTrackPressedAppearanceOnToolbar() )
				Utils.SerializeProperty( info, "HotTrackPressedAppearanceOnToolbar", this.hotTrackPressedAppearanceOnToolbarHolder );

			if ( this.ShouldSerializeHotTrackPressedAppearanceOnRibbonGroup() )
				Utils.SerializeProperty( info, "HotTrackPressedAppearanceOnRibbonGroup", this.hotTrackPressedAppearanceOnRibbonGroupHolder );
		}
		#endregion // GetObjectData

		#endregion	//ISerializable Implementation

		#region Common

		#region OnDispose

		/// <summary>
		/// Called when the UI element is disposed.
		/// Releases all the resources held on by this class.
		/// </summary>
		protected override void OnDispose()
		{
			// Each holder is unhooked before being dropped. Otherwise a later change on a holder
			// that is still referenced elsewhere would call back into this disposed object.
			if ( null != this.appearanceHolder )
			{
				this.appearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				// Clearing the collection detaches the holder from the manager's shared
				// appearances before the reference is released.
				this.appearanceHolder.Collection = null;
				this.appearanceHolder = null;
			}

			if ( null != this.appearanceOnMenuHolder )
			{
				this.appearanceOnMenuHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.appearanceOnMenuHolder.Collection = null;
				this.appearanceOnMenuHolder = null;
			}

			if ( null != this.appearanceOnToolbarHolder )
			{
				this.appearanceOnToolbarHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.appearanceOnToolbarHolder.Collection = null;
				this.appearanceOnToolbarHolder = null;
			}

			// HotTrack, HotTrackOnMenu and HotTrackOnToolbar appearances.
			//
			if ( null != this.hotTrackAppearanceHolder )
			{
				this.hotTrackAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.hotTrackAppearanceHolder.Collection = null;
				this.hotTrackAppearanceHolder = null;
			}

			if ( null != this.hotTrackAppearanceOnMenuHolder )
			{
				this.hotTrackAppearanceOnMenuHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.hotTrackAppearanceOnMenuHolder.Collection = null;
				this.hotTrackAppearanceOnMenuHolder = null;
			}

			if ( null != this.hotTrackAppearanceOnToolbarHolder )
			{
				this.hotTrackAppearanceOnToolbarHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.hotTrackAppearanceOnToolbarHolder.Collection = null;
				this.hotTrackAppearanceOnToolbarHolder = null;
			}

			// PressedAppearance, PressedAppearanceOnMenu and PressedAppearanceOnToolbar
			// properties.
			// 
			if ( null != this.pressedAppearanceHolder )
			{
				this.pressedAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.pressedAppearanceHolder.Collection = null;
				this.pressedAppearanceHolder = null;
			}

			if ( null != this.pressedAppearanceOnMenuHolder )
			{
				this.pressedAppearanceOnMenuHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.pressedAppearanceOnMenuHolder.Collection = null;
				this.pressedAppearanceOnMenuHolder = null;
			}

			if ( null != this.pressedAppearanceOnToolbarHolder )
			{
				this.pressedAppearanceOnToolbarHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.pressedAppearanceOnToolbarHolder.Collection = null;
				this.pressedAppearanceOnToolbarHolder = null;
			}

			// Ribbon Group appearances.
			// 
			if ( null != this.appearanceOnRibbonGroupHolder )
			{
				this.appearanceOnRibbonGroupHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				this.appearanceOnRibbonGroupHolder.Collection = null;
				this.appearanceOnRibbonGroupHolder = null;
			}

			if ( null != this.hotTrackAppearanceOnRibbonGroupHolder )
			{
				this.hotTrackAppearanceOnRibbonGroupHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				this.hotTrackAppearanceOnRibbonGroupHolder.Collection = null;
				this.hotTrackAppearanceOnRibbonGroupHolder = null;
			}

			if ( null != this.pressedAppearanceOnRibbonGroupHolder )
			{
				this.pressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				this.pressedAppearanceOnRibbonGroupHolder.Collection = null;
				this.pressedAppearanceOnRibbonGroupHolder = null;
			}

			// Release the reference to the tool.
			//
			this.toolPropsBase = null;

			// call the base class implementation
			//
			base.OnDispose();
		}

		#endregion // OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// This maps a change raised by a holder back to the property it belongs to. The source is
		/// compared by reference against each holder's root appearance, and the first match wins.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// The Has check comes first so a holder that was never created (null) is not
			// dereferenced.
			if ( this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.Appearance, propChange );
			else if ( this.HasAppearanceOnMenu && this.appearanceOnMenuHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.AppearanceOnMenu, propChange );
			else if ( this.HasAppearanceOnToolbar && this.appearanceOnToolbarHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.AppearanceOnToolbar, propChange );

				// HotTrack, HotTrackOnMenu and HotTrackOnToolbar appearances.
				//
			else if ( this.HasHotTrackAppearance && this.hotTrackAppearanceHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.HotTrackAppearance, propChange );
			else if ( this.HasHotTrackAppearanceOnMenu && this.hotTrackAppearanceOnMenuHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnMenu, propChange );
			else if ( this.HasHotTrackAppearanceOnToolbar && this.hotTrackAppearanceOnToolbarHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnToolbar, propChange );

				// PressedAppearance, PressedAppearanceOnMenu and PressedAppearanceOnToolbar
				// properties.
				// 
			else if ( this.HasPressedAppearance && this.pressedAppearanceHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.PressedAppearance, propChange );
			else if ( this.HasPressedAppearanceOnMenu && this.pressedAppearanceOnMenuHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnMenu, propChange );
			else if ( this.HasPressedAppearanceOnToolbar && this.pressedAppearanceOnToolbarHolder.RootAppearance == propChange.Source ) 
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnToolbar, propChange );

			// Ribbon Group appearances.
			// 
			else if ( this.HasAppearanceOnRibbonGroup && this.appearanceOnRibbonGroupHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.AppearanceOnRibbonGroup, propChange );
			else if ( this.HasHotTrackAppearanceOnRibbonGroup && this.hotTrackAppearanceOnRibbonGroupHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnRibbonGroup, propChange );
			else if ( this.HasPressedAppearanceOnRibbonGroup && this.pressedAppearanceOnRibbonGroupHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnRibbonGroup, propChange );
			else if ( this.HasHotTrackPressedAppearance && this.hotTrackPressedAppearanceHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearance, propChange );
			else if ( this.HasHotTrackPressedAppearanceOnMenu && this.hotTrackPressedAppearanceOnMenuHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnMenu, propChange );
			else if ( this.HasHotTrackPressedAppearanceOnToolbar && this.hotTrackPressedAppearanceOnToolbarHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnToolbar, propChange );
			else if ( this.HasHotTrackPressedAppearanceOnRibbonGroup && this.hotTrackPressedAppearanceOnRibbonGroupHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnRibbonGroup, propChange );
		}

		#endregion // OnSubObjectPropChanged

		#region ToString

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The expandable converter shows this text beside the collapsed node, so the node
			// reads blank rather than showing the type name.
			return String.Empty;
		}

		#endregion // ToString

		#region Appearance

		/// <summary>
		/// When a tool is active and displayed on a toolbar, this appearance will 
		/// override other appearance settings.
		/// </summary>
		/// <seealso cref="ToolAppearances.HasAppearance"/>
		/// <seealso cref="ResetAppearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		[ LocalizedDescription("LD_ToolAppearances_P_Appearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get
			{
				// A holder is created on first read, so reading a property is enough to allocate
				// it. HasAppearance still reports the holder's own state, not merely whether the
				// field is non-null.
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceHolder,
					this.ToolbarsManager );

				return this.appearanceHolder.Appearance;
			}

			set
			{
				// The assignment goes ahead when there is no holder yet, when the holder has no
				// appearance, or when a different instance is given. Assigning the instance
				// already held does nothing and raises no notification.
				if ( null == this.appearanceHolder || false == this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.appearanceHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if there is an instance of AppearanceBase object assigned to the <see cref="ToolAppearances.Appearance"/> property.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates if an instance of an <see cref="AppearanceBase"/> object exists that provides the appearance attributes. Use the SetDefaultAppearance method to set up the instance or set the properties of the <b>Appearance</b> object directly. </p>
		/// </value>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ResetAppearance"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasAppearance
		{
			get
			{
				return ( null != this.appearanceHolder ) ? this.appearanceHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the Appearance property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeAppearance( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasAppearance ) ? this.appearanceHolder.ShouldSerialize( ) : false;
		}

		/// <summary>
		/// Resets the Appearance property back to its default value. The <see cref="ToolAppearances.HasAppearance"/> will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.HasAppearance"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearance( )
		{
			// Reset only notifies when something was actually set, so resetting an untouched
			// property is silent.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		#endregion // Appearance

		#region AppearanceOnMenu

		/// <summary>
		/// When a tool is active and displayed on a menu, this appearance will 
		/// override other appearance settings.
		/// </summary>
		/// <seealso cref="ResetAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HasAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		[ LocalizedDescription("LD_ToolAppearances_P_AppearanceOnMenu") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AppearanceOnMenu
		{
			get
			{
				if ( null == this.appearanceOnMenuHolder )
				{
					this.appearanceOnMenuHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.appearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceOnMenuHolder,
					this.ToolbarsManager );

				return this.appearanceOnMenuHolder.Appearance;
			}

			set
			{
				if ( null == this.appearanceOnMenuHolder || false == this.appearanceOnMenuHolder.HasAppearance || value != this.appearanceOnMenuHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.appearanceOnMenuHolder )
					{
						this.appearanceOnMenuHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.appearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceOnMenuHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.appearanceOnMenuHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.AppearanceOnMenu );
				}
			}
		}

		/// <summary>
		/// Returns true if there is an instance o an <see cref="AppearanceBase"/> object assigned to the <see cref="ToolAppearances.AppearanceOnMenu"/> property.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates if an instance of an <see cref="AppearanceBase"/> object exists that provides the appearance attributes. Use the SetDefaultAppearance method to set up the instance or set the properties of the <b>AppearanceOnMenu</b> object directly. </p>
		/// </value>
		/// <seealso cref="ResetAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasAppearanceOnMenu
		{
			get
			{
				return ( null != this.appearanceOnMenuHolder ) ? this.appearanceOnMenuHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the AppearanceOnMenu property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeAppearanceOnMenu( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasAppearanceOnMenu ) ? this.appearanceOnMenuHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the AppearanceOnMenu property back to its default value. The HasAppearanceOnmenu property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HasAppearanceOnMenu"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearanceOnMenu( )
		{
			if ( this.HasAppearanceOnMenu )
			{
				this.appearanceOnMenuHolder.Reset();
				this.NotifyPropChange( PropertyIds.AppearanceOnMenu );
			}
		}

		#endregion // AppearanceOnMenu

		#region AppearanceOnToolbar

		/// <summary>
		/// When a tool is active and displayed on a toolbar, this appearance will 
		/// override other appearance settings.
		/// </summary>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HasAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		[ LocalizedDescription("LD_ToolAppearances_P_AppearanceOnToolbar") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase AppearanceOnToolbar
		{
			get
			{
				if ( null == this.appearanceOnToolbarHolder )
				{
					this.appearanceOnToolbarHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.appearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceOnToolbarHolder,
					this.ToolbarsManager );

				return this.appearanceOnToolbarHolder.Appearance;
			}

			set
			{
				if ( null == this.appearanceOnToolbarHolder || false == this.appearanceOnToolbarHolder.HasAppearance || value != this.appearanceOnToolbarHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.appearanceOnToolbarHolder )
					{
						this.appearanceOnToolbarHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.appearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceOnToolbarHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.appearanceOnToolbarHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.AppearanceOnToolbar );
				}
			}
		}

		/// <summary>
		/// Returns true if there is an instance of AppearanceBase object assigned to the <see cref="ToolAppearances.AppearanceOnToolbar"/> property.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates if an instance of an <see cref="AppearanceBase"/> object exists that provides the appearance attributes. Use the SetDefaultAppearance method to set up the instance or set the properties of the <b>AppearanceOnToolbar</b> object directly. </p>
		/// </value>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		/// <seealso cref="ResetAppearanceOnToolbar"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasAppearanceOnToolbar
		{
			get
			{
				return ( null != this.appearanceOnToolbarHolder ) ? this.appearanceOnToolbarHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the AppearanceOnToolbar property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeAppearanceOnToolbar( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasAppearanceOnToolbar ) ? this.appearanceOnToolbarHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the AppearanceOnToolbar property back to its default value. The HasAppearanceOnToolbar property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HasAppearanceOnToolbar"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearanceOnToolbar( )
		{
			if ( this.HasAppearanceOnToolbar )
			{
				this.appearanceOnToolbarHolder.Reset();
				this.NotifyPropChange( PropertyIds.AppearanceOnToolbar );
			}
		}

		#endregion // AppearanceOnToolbar
		
		#region HotTrackAppearance

		/// <summary>
		/// When a tool is hot-tracked, this appearance will be accessed
		/// first, before using other appearances. New in v4.1. Associated property is HotTracked.
		/// </summary>
		/// <seealso cref="ResetHotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.HasHotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnToolbar"/>
		[ LocalizedDescription("LD_ToolAppearances_P_HotTrackAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackAppearance
		{
			get
			{
				if ( null == this.hotTrackAppearanceHolder )
				{
					this.hotTrackAppearanceHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.hotTrackAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceHolder,
					this.ToolbarsManager );

				return this.hotTrackAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackAppearanceHolder || false == this.hotTrackAppearanceHolder.HasAppearance || value != this.hotTrackAppearanceHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.hotTrackAppearanceHolder )
					{
						this.hotTrackAppearanceHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.hotTrackAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.hotTrackAppearanceHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.HotTrackAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if there is an instance of AppearanceBase object assigned to the <see cref="ToolAppearances.HotTrackAppearance"/> property.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates if an instance of an <see cref="AppearanceBase"/> object exists that provides the appearance attributes. Use the SetDefaultAppearance method to set up the instance or set the properties of the <b>HotTrackAppearance</b> object directly. </p>
		/// </value>
		/// <seealso cref="ResetHotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearance"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHotTrackAppearance
		{
			get
			{
				return ( null != this.hotTrackAppearanceHolder ) ? this.hotTrackAppearanceHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the HotTrackAppearance property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearance( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasHotTrackAppearance ) ? this.hotTrackAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the HotTrackAppearance property back to its default value. The <see cref="ToolAppearances.HasHotTrackAppearance"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.HasHotTrackAppearance"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackAppearance( )
		{
			if ( this.HasHotTrackAppearance )
			{
				this.hotTrackAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackAppearance );
			}
		}
	
		#endregion // HotTrackAppearance

		#region HotTrackAppearanceOnMenu

		/// <summary>
		/// When a tool is hot-tracked and displayed on a menu item, this appearance will 
		/// be accessed first, before using other appearances. New in v4.1. Associated property is HotTracked.
		/// </summary>
		/// <seealso cref="ResetHotTrackAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HasHotTrackAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnToolbar"/>
		[ LocalizedDescription("LD_ToolAppearances_P_HotTrackAppearanceOnMenu") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackAppearanceOnMenu
		{
			get
			{
				if ( null == this.hotTrackAppearanceOnMenuHolder )
				{
					this.hotTrackAppearanceOnMenuHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.hotTrackAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceOnMenuHolder,
					this.ToolbarsManager );

				return this.hotTrackAppearanceOnMenuHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackAppearanceOnMenuHolder || false == this.hotTrackAppearanceOnMenuHolder.HasAppearance || value != this.hotTrackAppearanceOnMenuHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.hotTrackAppearanceOnMenuHolder )
					{
						this.hotTrackAppearanceOnMenuHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.hotTrackAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceOnMenuHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.hotTrackAppearanceOnMenuHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnMenu );
				}
			}
		}

		/// <summary>
		/// Returns true if there is an instance o an <see cref="AppearanceBase"/> object assigned to the <see cref="ToolAppearances.HotTrackAppearanceOnMenu"/> property.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates if an instance of an <see cref="AppearanceBase"/> object exists that provides the appearance attributes. Use the SetDefaultAppearance method to set up the instance or set the properties of the <b>HotTrackAppearanceOnMenu</b> object directly. </p>
		/// </value>
		/// <seealso cref="ResetHotTrackAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnMenu"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHotTrackAppearanceOnMenu
		{
			get
			{
				return ( null != this.hotTrackAppearanceOnMenuHolder ) ? this.hotTrackAppearanceOnMenuHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the HotTrackAppearanceOnMenu property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearanceOnMenu( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasHotTrackAppearanceOnMenu ) ? this.hotTrackAppearanceOnMenuHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the HotTrackAppearanceOnMenu property back to its default value. The HasHotTrackAppearanceOnmenu property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HasHotTrackAppearanceOnMenu"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackAppearanceOnMenu( )
		{
			if ( this.HasHotTrackAppearanceOnMenu )
			{
				this.hotTrackAppearanceOnMenuHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnMenu );
			}
		}

		#endregion // HotTrackAppearanceOnMenu

		#region HotTrackAppearanceOnToolbar

		/// <summary>
		/// When a tool is hot-tracked and displayed on a toolbar, this appearance will 
		/// be accessed first, before using other appearances. New in v4.1. Associated property is HotTracked.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HasHotTrackAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnMenu"/>
		[ LocalizedDescription("LD_ToolAppearances_P_HotTrackAppearanceOnToolbar") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackAppearanceOnToolbar
		{
			get
			{
				if ( null == this.hotTrackAppearanceOnToolbarHolder )
				{
					this.hotTrackAppearanceOnToolbarHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.hotTrackAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceOnToolbarHolder,
					this.ToolbarsManager );

				return this.hotTrackAppearanceOnToolbarHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackAppearanceOnToolbarHolder || false == this.hotTrackAppearanceOnToolbarHolder.HasAppearance || value != this.hotTrackAppearanceOnToolbarHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.hotTrackAppearanceOnToolbarHolder )
					{
						this.hotTrackAppearanceOnToolbarHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.hotTrackAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceOnToolbarHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.hotTrackAppearanceOnToolbarHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnToolbar );
				}
			}
		}

		/// <summary>
		/// Returns true if there is an instance o an <see cref="AppearanceBase"/> object assigned to the <see cref="ToolAppearances.HotTrackAppearanceOnToolbar"/> property.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates if an instance of an <see cref="AppearanceBase"/> object exists that provides the appearance attributes. Use the SetDefaultAppearance method to set up the instance or set the properties of the <b>HotTrackAppearanceOnToolbar</b> object directly. </p>
		/// </value>      
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnToolbar"/>
		/// <seealso cref="ResetHotTrackAppearanceOnToolbar"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHotTrackAppearanceOnToolbar
		{
			get
			{
				return ( null != this.hotTrackAppearanceOnToolbarHolder ) ? this.hotTrackAppearanceOnToolbarHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the HotTrackAppearanceOnToolbar property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearanceOnToolbar( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasHotTrackAppearanceOnToolbar ) ? this.hotTrackAppearanceOnToolbarHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the HotTrackAppearanceOnToolbar property back to its default value. The HasHotTrackAppearanceOnToolbar property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HasHotTrackAppearanceOnToolbar"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackAppearanceOnToolbar( )
		{
			if ( this.HasHotTrackAppearanceOnToolbar )
			{
				this.hotTrackAppearanceOnToolbarHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnToolbar );
			}
		}

		#endregion // HotTrackAppearanceOnToolbar

		#region PressedAppearance

		/// <summary>
		/// When a tool is active (pressed) and displayed on a toolbar, this appearance will 
		/// be accessed first, before using other appearances. New in v4.3. Associated property is Pressed.
		/// </summary>
		/// <seealso cref="ResetPressedAppearance"/>
		/// <seealso cref="ToolAppearances.HasPressedAppearance"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnToolbar"/>
		[ LocalizedDescription("LD_ToolAppearances_P_PressedAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase PressedAppearance
		{
			get
			{
				if ( null == this.pressedAppearanceHolder )
				{
					this.pressedAppearanceHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.pressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceHolder,
					this.ToolbarsManager );

				return this.pressedAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.pressedAppearanceHolder || false == this.pressedAppearanceHolder.HasAppearance || value != this.pressedAppearanceHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.pressedAppearanceHolder )
					{
						this.pressedAppearanceHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.pressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceHolder, this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.pressedAppearanceHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.PressedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.PressedAppearance"/> property is set.
		/// </summary>
		/// <seealso cref="ResetPressedAppearance"/>
		/// <seealso cref="ToolAppearances.PressedAppearance"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasPressedAppearance
		{
			get
			{
				return ( null != this.pressedAppearanceHolder ) ? this.pressedAppearanceHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the PressedAppearance property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializePressedAppearance( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasPressedAppearance ) ? this.pressedAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the PressedAppearance property back to its default value. The <see cref="ToolAppearances.HasPressedAppearance"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.PressedAppearance"/>
		/// <seealso cref="ToolAppearances.HasPressedAppearance"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPressedAppearance( )
		{
			if ( this.HasPressedAppearance )
			{
				this.pressedAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.PressedAppearance );
			}
		}
	
		#endregion // PressedAppearance

		#region PressedAppearanceOnMenu
		 
		/// <summary>
		/// When a tool is active(pressed) and displayed on a menu item, this appearance will 
		/// be accessed first, before using other appearances. New in v4.3. Associated property is Pressed.
		/// </summary>
		/// <seealso cref="ResetPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HasPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.PressedAppearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnToolbar"/>
		[ LocalizedDescription("LD_ToolAppearances_P_PressedAppearanceOnMenu") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase PressedAppearanceOnMenu
		{
			get
			{
				if ( null == this.pressedAppearanceOnMenuHolder )
				{
					this.pressedAppearanceOnMenuHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.pressedAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceOnMenuHolder, this.ToolbarsManager );

				return this.pressedAppearanceOnMenuHolder.Appearance;
			}

			set
			{
				if ( null == this.pressedAppearanceOnMenuHolder || false == this.pressedAppearanceOnMenuHolder.HasAppearance || value != this.pressedAppearanceOnMenuHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.pressedAppearanceOnMenuHolder )
					{
						this.pressedAppearanceOnMenuHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.pressedAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceOnMenuHolder, this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.pressedAppearanceOnMenuHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.PressedAppearanceOnMenu );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.PressedAppearanceOnMenu"/> property is set.
		/// </summary>
		/// <seealso cref="ResetPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnMenu"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasPressedAppearanceOnMenu
		{
			get
			{
				return ( null != this.pressedAppearanceOnMenuHolder ) ? this.pressedAppearanceOnMenuHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the PressedAppearanceOnMenu property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializePressedAppearanceOnMenu( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasPressedAppearanceOnMenu ) ? this.pressedAppearanceOnMenuHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the PressedAppearanceOnMenu property back to its default value. After this call, the <see cref="ToolAppearances.HasPressedAppearanceOnMenu"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HasPressedAppearanceOnMenu"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPressedAppearanceOnMenu( )
		{
			if ( this.HasPressedAppearanceOnMenu )
			{
				this.pressedAppearanceOnMenuHolder.Reset();
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnMenu );
			}
		}
	
		#endregion // PressedAppearanceOnMenu

		#region PressedAppearanceOnToolbar

		/// <summary>
		/// When a tool is active(pressed) and displayed on a toolbar, this appearance will 
		/// be accessed first, before using other appearances. New in v4.3. Associated property is Pressed.
		/// </summary>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HasPressedAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.PressedAppearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnMenu"/>
		[ LocalizedDescription("LD_ToolAppearances_P_PressedAppearanceOnToolbar") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase PressedAppearanceOnToolbar
		{
			get
			{
				if ( null == this.pressedAppearanceOnToolbarHolder )
				{
					this.pressedAppearanceOnToolbarHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.pressedAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceOnToolbarHolder, this.ToolbarsManager );

				return this.pressedAppearanceOnToolbarHolder.Appearance;
			}

			set
			{
				if ( null == this.pressedAppearanceOnToolbarHolder || false == this.pressedAppearanceOnToolbarHolder.HasAppearance || value != this.pressedAppearanceOnToolbarHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.pressedAppearanceOnToolbarHolder )
					{
						this.pressedAppearanceOnToolbarHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.pressedAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceOnToolbarHolder, this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.pressedAppearanceOnToolbarHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.PressedAppearanceOnToolbar );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.PressedAppearanceOnToolbar"/> property is set.
		/// </summary>      
		/// <seealso cref="ToolAppearances.PressedAppearanceOnToolbar"/>
		/// <seealso cref="ResetPressedAppearanceOnToolbar"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasPressedAppearanceOnToolbar
		{
			get
			{
				return ( null != this.pressedAppearanceOnToolbarHolder ) ? this.pressedAppearanceOnToolbarHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the PressedAppearanceOnToolbar property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializePressedAppearanceOnToolbar( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasPressedAppearanceOnToolbar ) ? this.pressedAppearanceOnToolbarHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the PressedAppearanceOnToolbar property back to its default value. After this call, the <see cref="ToolAppearances.HasPressedAppearanceOnToolbar"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HasPressedAppearanceOnToolbar"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPressedAppearanceOnToolbar( )
		{
			if ( this.HasPressedAppearanceOnToolbar )
			{
				this.pressedAppearanceOnToolbarHolder.Reset();
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnToolbar );
			}
		}

		#endregion // PressedAppearanceOnToolbar

		// Ribbon Group appearances.
		// 
		#region AppearanceOnRibbonGroup

		/// <summary>
		/// Property that determines the appearance of the associated tool when it is displayed within a ribbon group on a toolbar with a <see cref="ToolbarStyle"/> set to <b>Ribbon.</b>. New in 5.3.
		/// </summary>
		/// <seealso cref="ResetAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.HasAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.AppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnRibbonGroup"/>
		[LocalizedDescription( "LD_ToolAppearances_P_AppearanceOnRibbonGroup" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase AppearanceOnRibbonGroup
		{
			get
			{
				if ( null == this.appearanceOnRibbonGroupHolder )
				{
					this.appearanceOnRibbonGroupHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.appearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceOnRibbonGroupHolder, this.ToolbarsManager );

				return this.appearanceOnRibbonGroupHolder.Appearance;
			}

			set
			{
				if ( null == this.appearanceOnRibbonGroupHolder || false == this.appearanceOnRibbonGroupHolder.HasAppearance || value != this.appearanceOnRibbonGroupHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.appearanceOnRibbonGroupHolder )
					{
						this.appearanceOnRibbonGroupHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.appearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					}


					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.appearanceOnRibbonGroupHolder, this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.appearanceOnRibbonGroupHolder.Appearance = value;

					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.AppearanceOnRibbonGroup );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.AppearanceOnRibbonGroup"/> property is set.
		/// </summary>      
		/// <seealso cref="ToolAppearances.AppearanceOnRibbonGroup"/>
		/// <seealso cref="ResetAppearanceOnRibbonGroup"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasAppearanceOnRibbonGroup
		{
			get
			{
				return ( null != this.appearanceOnRibbonGroupHolder ) ? this.appearanceOnRibbonGroupHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the AppearanceOnRibbonGroup property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeAppearanceOnRibbonGroup( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasAppearanceOnRibbonGroup ) ? this.appearanceOnRibbonGroupHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the AppearanceOnRibbonGroup property back to its default value. After this call, the <see cref="ToolAppearances.HasAppearanceOnRibbonGroup"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.AppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.HasAppearanceOnRibbonGroup"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearanceOnRibbonGroup( )
		{
			if ( this.HasAppearanceOnRibbonGroup )
			{
				this.appearanceOnRibbonGroupHolder.Reset();
				this.NotifyPropChange( PropertyIds.AppearanceOnRibbonGroup );
			}
		}

		#endregion // AppearanceOnRibbonGroup

		#region HotTrackAppearanceOnRibbonGroup

		/// <summary>
		/// Property that determines the mouse hover appearance of the associated tool when it is displayed within a ribbon group on a toolbar with a <see cref="ToolbarStyle"/> set to <b>Ribbon.</b>. New in 5.3.
		/// </summary>
		/// <seealso cref="ResetHotTrackAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.HasHotTrackAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnRibbonGroup"/>
		[LocalizedDescription( "LD_ToolAppearances_P_HotTrackAppearanceOnRibbonGroup" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase HotTrackAppearanceOnRibbonGroup
		{
			get
			{
				if ( null == this.hotTrackAppearanceOnRibbonGroupHolder )
				{
					this.hotTrackAppearanceOnRibbonGroupHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.hotTrackAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}


				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceOnRibbonGroupHolder, this.ToolbarsManager );

				return this.hotTrackAppearanceOnRibbonGroupHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackAppearanceOnRibbonGroupHolder || false == this.hotTrackAppearanceOnRibbonGroupHolder.HasAppearance || value != this.hotTrackAppearanceOnRibbonGroupHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.hotTrackAppearanceOnRibbonGroupHolder )
					{
						this.hotTrackAppearanceOnRibbonGroupHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.hotTrackAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					}


					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackAppearanceOnRibbonGroupHolder, this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.hotTrackAppearanceOnRibbonGroupHolder.Appearance = value;

					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnRibbonGroup );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.HotTrackAppearanceOnRibbonGroup"/> property is set.
		/// </summary>      
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnRibbonGroup"/>
		/// <seealso cref="ResetHotTrackAppearanceOnRibbonGroup"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHotTrackAppearanceOnRibbonGroup
		{
			get
			{
				return ( null != this.hotTrackAppearanceOnRibbonGroupHolder ) ? this.hotTrackAppearanceOnRibbonGroupHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the HotTrackAppearanceOnRibbonGroup property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeHotTrackAppearanceOnRibbonGroup( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasHotTrackAppearanceOnRibbonGroup ) ? this.hotTrackAppearanceOnRibbonGroupHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the HotTrackAppearanceOnRibbonGroup property back to its default value. After this call, the <see cref="ToolAppearances.HasHotTrackAppearanceOnRibbonGroup"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.HasHotTrackAppearanceOnRibbonGroup"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackAppearanceOnRibbonGroup( )
		{
			if ( this.HasHotTrackAppearanceOnRibbonGroup )
			{
				this.hotTrackAppearanceOnRibbonGroupHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackAppearanceOnRibbonGroup );
			}
		}

		#endregion // HotTrackAppearanceOnRibbonGroup

		#region PressedAppearanceOnRibbonGroup

		/// <summary>
		/// Property that determines the appearance of the associated tool when it is activate (pressed) and displayed within a ribbon group on a toolbar with a <see cref="ToolbarStyle"/> set to <b>Ribbon.</b>. New in 5.3.
		/// </summary>
		/// <seealso cref="ResetPressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.HasPressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.AppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnRibbonGroup"/>
		[LocalizedDescription( "LD_ToolAppearances_P_PressedAppearanceOnRibbonGroup" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase PressedAppearanceOnRibbonGroup
		{
			get
			{
				if ( null == this.pressedAppearanceOnRibbonGroupHolder )
				{
					this.pressedAppearanceOnRibbonGroupHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.pressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceOnRibbonGroupHolder, this.ToolbarsManager );

				return this.pressedAppearanceOnRibbonGroupHolder.Appearance;
			}

			set
			{
				if ( null == this.pressedAppearanceOnRibbonGroupHolder || false == this.pressedAppearanceOnRibbonGroupHolder.HasAppearance || value != this.pressedAppearanceOnRibbonGroupHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.pressedAppearanceOnRibbonGroupHolder )
					{
						this.pressedAppearanceOnRibbonGroupHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.pressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					}


					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.pressedAppearanceOnRibbonGroupHolder, this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.pressedAppearanceOnRibbonGroupHolder.Appearance = value;

					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.PressedAppearanceOnRibbonGroup );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.PressedAppearanceOnRibbonGroup"/> property is set.
		/// </summary>      
		/// <seealso cref="ToolAppearances.PressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ResetPressedAppearanceOnRibbonGroup"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasPressedAppearanceOnRibbonGroup
		{
			get
			{
				return ( null != this.pressedAppearanceOnRibbonGroupHolder ) ? this.pressedAppearanceOnRibbonGroupHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the PressedAppearanceOnRibbonGroup property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializePressedAppearanceOnRibbonGroup( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasPressedAppearanceOnRibbonGroup ) ? this.pressedAppearanceOnRibbonGroupHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the PressedAppearanceOnRibbonGroup property back to its default value. The <see cref="ToolAppearances.HasPressedAppearanceOnRibbonGroup"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.HasPressedAppearanceOnRibbonGroup"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPressedAppearanceOnRibbonGroup( )
		{
			if ( this.HasPressedAppearanceOnRibbonGroup )
			{
				this.pressedAppearanceOnRibbonGroupHolder.Reset();
				this.NotifyPropChange( PropertyIds.PressedAppearanceOnRibbonGroup );
			}
		}

		#endregion // PressedAppearanceOnRibbonGroup

		#region HotTrackPressedAppearance
		
		/// <summary>
		/// When a tool is active(Pressed) and hot-tracked, this appearance will 
		/// be accessed first, before using other appearances. New in v4.2.3. Associated properties are <see cref="ToolAppearances.HotTrackAppearance"/> and <see cref="ToolAppearances.PressedAppearance"/>.
		/// </summary>
		/// <seealso cref="ResetHotTrackPressedAppearance"/>
		/// <seealso cref="ToolAppearances.HasHotTrackPressedAppearance"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnToolbar"/>		
		[ LocalizedDescription("LD_ToolAppearances_P_HotTrackPressedAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackPressedAppearance
		{
			get
			{
				if ( null == this.hotTrackPressedAppearanceHolder )
				{
					this.hotTrackPressedAppearanceHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.hotTrackPressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceHolder,
					this.ToolbarsManager );

				return this.hotTrackPressedAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackPressedAppearanceHolder || false == this.hotTrackPressedAppearanceHolder.HasAppearance || value != this.hotTrackPressedAppearanceHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.hotTrackPressedAppearanceHolder )
					{
						this.hotTrackPressedAppearanceHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.hotTrackPressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.hotTrackPressedAppearanceHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.HotTrackPressedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if there is an instance of AppearanceBase object assigned to the <see cref="ToolAppearances.HotTrackPressedAppearance"/> property.
		/// </summary>
		/// <value>
		/// <p class="body">Indicates if an instance of an <see cref="AppearanceBase"/> object exists that provides the appearance attributes. Use the SetDefaultAppearance method to set up the instance or set the properties of the <b>HotTrackPressedAppearance</b> object directly. </p>
		/// </value>
		/// <seealso cref="ResetHotTrackPressedAppearance"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearance"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHotTrackPressedAppearance
		{
			get
			{
				return ( null != this.hotTrackPressedAppearanceHolder ) ? this.hotTrackPressedAppearanceHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the HotTrackPressedAppearance property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeHotTrackPressedAppearance( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasHotTrackPressedAppearance ) ? this.hotTrackPressedAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the HotTrackPressedAppearance property back to its default value. The <see cref="ToolAppearances.HasHotTrackPressedAppearance"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearance"/>
		/// <seealso cref="ToolAppearances.HasHotTrackPressedAppearance"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackPressedAppearance( )
		{
			if ( this.HasHotTrackPressedAppearance )
			{
				this.hotTrackPressedAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearance );
			}
		}
	
		#endregion // HotTrackPressedAppearance

		#region HotTrackPressedAppearanceOnMenu

		/// <summary>
		/// When a tool is both active(Pressed) and hot tracked and displayed on a menu item, this appearance will 
		/// be accessed first, before using other appearances. New in v4.1. Associated properties are <see cref="ToolAppearances.HotTrackAppearance"/> and <see cref="ToolAppearances.PressedAppearance"/>.
		/// </summary>
		/// <seealso cref="ResetHotTrackPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HasHotTrackPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnToolbar"/>	
		[ LocalizedDescription("LD_ToolAppearances_P_HotTrackPressedAppearanceOnMenu") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackPressedAppearanceOnMenu
		{
			get
			{
				if ( null == this.hotTrackPressedAppearanceOnMenuHolder )
				{
					this.hotTrackPressedAppearanceOnMenuHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.hotTrackPressedAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceOnMenuHolder,
					this.ToolbarsManager );

				return this.hotTrackPressedAppearanceOnMenuHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackPressedAppearanceOnMenuHolder || false == this.hotTrackPressedAppearanceOnMenuHolder.HasAppearance || value != this.hotTrackPressedAppearanceOnMenuHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.hotTrackPressedAppearanceOnMenuHolder )
					{
						this.hotTrackPressedAppearanceOnMenuHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.hotTrackPressedAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}


					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceOnMenuHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.hotTrackPressedAppearanceOnMenuHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnMenu );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.HotTrackPressedAppearanceOnMenu"/> property is set.
		/// </summary>
		/// <seealso cref="ResetHotTrackPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnMenu"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHotTrackPressedAppearanceOnMenu
		{
			get
			{
				return ( null != this.hotTrackPressedAppearanceOnMenuHolder ) ? this.hotTrackPressedAppearanceOnMenuHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the HotTrackPressedAppearanceOnMenu property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeHotTrackPressedAppearanceOnMenu( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasHotTrackPressedAppearanceOnMenu ) ? this.hotTrackPressedAppearanceOnMenuHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the HotTrackPressedAppearanceOnMenu property back to its default value. After this call, the <see cref="ToolAppearances.HasHotTrackPressedAppearanceOnMenu"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HasHotTrackPressedAppearanceOnMenu"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackPressedAppearanceOnMenu( )
		{
			if ( this.HasHotTrackPressedAppearanceOnMenu )
			{
				this.hotTrackPressedAppearanceOnMenuHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnMenu );
			}
		}

		#endregion // HotTrackPressedAppearanceOnMenu

		#region HotTrackPressedAppearanceOnToolbar

		/// <summary>
		/// When a tool is active(pressed) and hot-tracked and displayed on a toolbar, this appearance will 
		/// be accessed first, before using other appearances. New in v4.2.3. Associated property are <see cref="ToolAppearances.HotTrackAppearance"/> and <see cref="ToolAppearances.PressedAppearance"/>.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HasHotTrackPressedAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnMenu"/>
		[ LocalizedDescription("LD_ToolAppearances_P_HotTrackPressedAppearanceOnToolbar") ]
		[ LocalizedCategory("LC_Appearance") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackPressedAppearanceOnToolbar
		{
			get
			{
				if ( null == this.hotTrackPressedAppearanceOnToolbarHolder )
				{
					this.hotTrackPressedAppearanceOnToolbarHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.hotTrackPressedAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceOnToolbarHolder,
					this.ToolbarsManager );

				return this.hotTrackPressedAppearanceOnToolbarHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackPressedAppearanceOnToolbarHolder || false == this.hotTrackPressedAppearanceOnToolbarHolder.HasAppearance || value != this.hotTrackPressedAppearanceOnToolbarHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.hotTrackPressedAppearanceOnToolbarHolder )
					{
						this.hotTrackPressedAppearanceOnToolbarHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.hotTrackPressedAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
					}

					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceOnToolbarHolder,
						this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.hotTrackPressedAppearanceOnToolbarHolder.Appearance = value;
					
					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnToolbar );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.HotTrackPressedAppearanceOnToolbar"/> property is set.
		/// </summary>      
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnToolbar"/>
		/// <seealso cref="ResetHotTrackPressedAppearanceOnToolbar"/>
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHotTrackPressedAppearanceOnToolbar
		{
			get
			{
				return ( null != this.hotTrackPressedAppearanceOnToolbarHolder ) ? this.hotTrackPressedAppearanceOnToolbarHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the HotTrackPressedAppearanceOnToolbar property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeHotTrackPressedAppearanceOnToolbar( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasHotTrackPressedAppearanceOnToolbar ) ? this.hotTrackPressedAppearanceOnToolbarHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the HotTrackPressedAppearanceOnToolbar property back to its default value. After this call, the <see cref="ToolAppearances.HasHotTrackPressedAppearanceOnToolbar"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HasHotTrackPressedAppearanceOnToolbar"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackPressedAppearanceOnToolbar( )
		{
			if ( this.HasHotTrackPressedAppearanceOnToolbar )
			{
				this.hotTrackPressedAppearanceOnToolbarHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnToolbar );
			}
		}

		#endregion // HotTrackPressedAppearanceOnToolbar

		#region HotTrackPressedAppearanceOnRibbonGroup

		/// <summary>
		/// Property that determines the mouse hover appearance of the associated tool when it is active (pressed) and displayed within a ribbon group on a toolbar with a <see cref="ToolbarStyle"/> set to <b>Ribbon.</b>. New in 5.3.
		/// </summary>
		/// <seealso cref="ResetHotTrackPressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.HasHotTrackPressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.Appearance"/>
		/// <seealso cref="ToolAppearances.AppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackAppearance"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnMenu"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnToolbar"/>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.PressedAppearanceOnRibbonGroup"/>
		[LocalizedDescription( "LD_ToolAppearances_P_HotTrackPressedAppearanceOnRibbonGroup" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase HotTrackPressedAppearanceOnRibbonGroup
		{
			get
			{
				if ( null == this.hotTrackPressedAppearanceOnRibbonGroupHolder )
				{
					this.hotTrackPressedAppearanceOnRibbonGroupHolder = new AppearanceHolder( );

					// hook into the property changes sent by the holder
					//
					this.hotTrackPressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}


				// Set the appearance collection on the parent AppearanceHolder
				// 
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceOnRibbonGroupHolder, this.ToolbarsManager );

				return this.hotTrackPressedAppearanceOnRibbonGroupHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackPressedAppearanceOnRibbonGroupHolder || false == this.hotTrackPressedAppearanceOnRibbonGroupHolder.HasAppearance || value != this.hotTrackPressedAppearanceOnRibbonGroupHolder.Appearance )
				{
					// just to be safe, create the holder if it hasn't been done yet
					//
					if ( null == this.hotTrackPressedAppearanceOnRibbonGroupHolder )
					{
						this.hotTrackPressedAppearanceOnRibbonGroupHolder = new AppearanceHolder( );

						// hook into the property changes sent by the holder
						//
						this.hotTrackPressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					}


					// Set the appearance collection on the parent AppearanceHolder
					// 
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.hotTrackPressedAppearanceOnRibbonGroupHolder, this.ToolbarsManager );

					// Set the appearance on the holder. This will have the holder allocate a new
					// AppearanceBase object if one doesn't already exists
					//
					this.hotTrackPressedAppearanceOnRibbonGroupHolder.Appearance = value;

					// Call the NotifyPropChange so the control paints the change
					//
					if ( !this.isInitializing )
						this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnRibbonGroup );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ToolAppearances.HotTrackPressedAppearanceOnRibbonGroup"/> property is set.
		/// </summary>      
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ResetHotTrackPressedAppearanceOnRibbonGroup"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHotTrackPressedAppearanceOnRibbonGroup
		{
			get
			{
				return ( null != this.hotTrackPressedAppearanceOnRibbonGroupHolder ) ? this.hotTrackPressedAppearanceOnRibbonGroupHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Used by the designer to determine whether the HotTrackPressedAppearanceOnRibbonGroup property should be serialized.
		/// Returns true if the underlying holder object has an AppearanceBase object allocated 
		/// that also has any properties set.
		/// </summary>
		protected bool ShouldSerializeHotTrackPressedAppearanceOnRibbonGroup( )
		{
			// only return true if the holder has an appearance allocated and that
			// the appearance has at least one item set
			//
			return ( this.HasHotTrackPressedAppearanceOnRibbonGroup ) ? this.hotTrackPressedAppearanceOnRibbonGroupHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the HotTrackPressedAppearanceOnRibbonGroup property back to its default value. After this call, the <see cref="ToolAppearances.HasHotTrackPressedAppearanceOnRibbonGroup"/> property will also become false.
		/// </summary>
		/// <seealso cref="ToolAppearances.HotTrackPressedAppearanceOnRibbonGroup"/>
		/// <seealso cref="ToolAppearances.HasHotTrackPressedAppearanceOnRibbonGroup"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHotTrackPressedAppearanceOnRibbonGroup( )
		{
			if ( this.HasHotTrackPressedAppearanceOnRibbonGroup )
			{
				this.hotTrackPressedAppearanceOnRibbonGroupHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackPressedAppearanceOnRibbonGroup );
			}
		}

		#endregion // HotTrackPressedAppearanceOnRibbonGroup

		#region Tool

		/// <summary>
		/// This is null both before construction completes and after disposal, when toolPropsBase
		/// is cleared.
		/// </summary>
		internal ToolBase Tool { get { return null != this.toolPropsBase ? this.toolPropsBase.Tool : null; } }

		#endregion // Tool

		#region ToolbarsManager

		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// This is null whenever the tool is missing or not yet attached to a manager.
				// Every holder setup that uses it must tolerate null.
				return null != this.Tool ? this.Tool.ToolbarsManager : null;
			}
		}

		#endregion // ToolbarsManager

		#region Reset

		/// <summary>
		/// Resets the values on all properties to their default values.
		/// </summary>
		public virtual void Reset()
		{
			// Each reset raises its own notification, but only for properties that were set. A
			// fully default instance therefore raises none.
			this.ResetAppearance();
			this.ResetAppearanceOnMenu();
			this.ResetAppearanceOnToolbar();
			this.ResetHotTrackAppearance();
			this.ResetHotTrackAppearanceOnMenu();
			this.ResetHotTrackAppearanceOnToolbar();
			this.ResetPressedAppearance();
			this.ResetPressedAppearanceOnMenu();
			this.ResetPressedAppearanceOnToolbar();
			this.ResetTag();
			// Ribbon Group appearances.
			//
			this.ResetAppearanceOnRibbonGroup( );
			this.ResetHotTrackAppearanceOnRibbonGroup( );
			this.ResetPressedAppearanceOnRibbonGroup( );
			this.ResetHotTrackPressedAppearance();
			this.ResetHotTrackPressedAppearanceOnMenu();
			this.ResetHotTrackPressedAppearanceOnToolbar();
			this.ResetHotTrackPressedAppearanceOnRibbonGroup( );
		}

		#endregion // Reset

		#region ShouldSerialize
		
		internal protected virtual bool ShouldSerialize( )
		{
			// Evaluation stops at the first property with content. The tag alone is enough to make
			// the object worth serializing.
			return this.ShouldSerializeAppearance() 
				|| this.ShouldSerializeAppearanceOnMenu() || this.ShouldSerializeAppearanceOnToolbar() 
				|| this.ShouldSerializeHotTrackAppearance() || this.ShouldSerializeHotTrackAppearanceOnMenu() || this.ShouldSerializeHotTrackAppearanceOnToolbar()
				|| this.ShouldSerializePressedAppearance() || this.ShouldSerializePressedAppearanceOnMenu() || this.ShouldSerializePressedAppearanceOnToolbar()
				// Ribbon Group appearances.
				// 
				|| this.ShouldSerializeAppearanceOnRibbonGroup( ) || this.ShouldSerializeHotTrackAppearanceOnRibbonGroup( ) || this.ShouldSerializePressedAppearanceOnRibbonGroup( )
				|| this.ShouldSerializeHotTrackPressedAppearance( ) || this.ShouldSerializeHotTrackPressedAppearanceOnMenu( ) || this.ShouldSerializeHotTrackPressedAppearanceOnToolbar( )
				|| this.ShouldSerializeHotTrackPressedAppearanceOnRibbonGroup( )
				|| this.ShouldSerializeTag();
		}

		#endregion // ShouldSerialize

		#region Initialize

		/// <summary>
		/// This runs once the tool is attached. It rebinds holders that already exist, such as ones
		/// restored by deserialization or created before the manager was known, to the manager's
		/// shared appearance collection. Holders created later get their collection from the
		/// property getters.
		/// </summary>
		internal void Initialize( ToolPropsBase toolPropsBase )
		{
			this.toolPropsBase = toolPropsBase;

			// sets the collection on whichever holders have been allocated
			//
			if ( null != this.ToolbarsManager )
			{
				// set the appeararance collection on each holder
				// 
				if ( null != this.appearanceHolder )
				{
					this.appearanceHolder.Collection = this.ToolbarsManager.Appearances;
					// This subscribes the holder to SubObjectPropChangeHandler. A holder created
					// by a property getter already subscribed there, so calling Initialize on such
					// a holder adds a second subscription.
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				if ( null != this.appearanceOnMenuHolder )
				{
					this.appearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances;
					this.appearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}
				
				if ( null != this.appearanceOnToolbarHolder )
				{
					this.appearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances;
					this.appearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// HotTrack, HotTrackOnMenu and HotTrackOnToolbar appearances.
				//
				if ( null != this.hotTrackAppearanceHolder )
				{
					this.hotTrackAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}
				
				if ( null != this.hotTrackAppearanceOnMenuHolder )
				{
					this.hotTrackAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}
				
				if ( null != this.hotTrackAppearanceOnToolbarHolder )
				{
					this.hotTrackAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				// PressedAppearance, PressedAppearanceOnMenu and PressedAppearanceOnToolbar
				// properties.
				// 
				if ( null != this.pressedAppearanceHolder )
				{
					this.pressedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				if ( null != this.pressedAppearanceOnMenuHolder )
				{
					this.pressedAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				if ( null != this.pressedAppearanceOnToolbarHolder )
				{
					this.pressedAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				// Ribbon Group appearances.
				// 
				if ( null != this.appearanceOnRibbonGroupHolder )
				{
					this.appearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances;
					this.appearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				if ( null != this.hotTrackAppearanceOnRibbonGroupHolder )
				{
					this.hotTrackAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				if ( null != this.pressedAppearanceOnRibbonGroupHolder )
				{
					this.pressedAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances;
					this.pressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				if ( null != this.hotTrackPressedAppearanceHolder )
				{
					this.hotTrackPressedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackPressedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}
				
				if ( null != this.hotTrackPressedAppearanceOnMenuHolder )
				{
					this.hotTrackPressedAppearanceOnMenuHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackPressedAppearanceOnMenuHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}
				
				if ( null != this.hotTrackPressedAppearanceOnToolbarHolder )
				{
					this.hotTrackPressedAppearanceOnToolbarHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackPressedAppearanceOnToolbarHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				}

				if ( null != this.hotTrackPressedAppearanceOnRibbonGroupHolder )
				{
					this.hotTrackPressedAppearanceOnRibbonGroupHolder.Collection = this.ToolbarsManager.Appearances;
					this.hotTrackPressedAppearanceOnRibbonGroupHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}
			}
		}

		#endregion // Initialize

		#region InitializeFrom

		/// <summary>
		/// This copies only the appearances set on the source. Properties already set on this
		/// instance that are unset on the source are left as they are, not reset.
		/// </summary>
		internal void InitializeFrom( ToolAppearances source )
		{
			// While this is set, the property setters skip NotifyPropChange for the whole copy.
			this.isInitializing = true;

			try
			{
				
				// Each appearance is cloned so the two tools never share one appearance object. A
				// later edit to one then does not show on the other.
				if ( source.HasAppearance )
					this.Appearance = (AppearanceBase)source.Appearance.Clone();

				if ( source.HasAppearanceOnMenu )
					this.AppearanceOnMenu = (AppearanceBase)source.AppearanceOnMenu.Clone();

				if ( source.HasAppearanceOnToolbar )
					this.AppearanceOnToolbar = (AppearanceBase)source.AppearanceOnToolbar.Clone();

				if ( source.HasHotTrackAppearance )
					this.HotTrackAppearance = (AppearanceBase)source.HotTrackAppearance.Clone();

				if ( source.HasHotTrackAppearanceOnMenu )
					this.HotTrackAppearanceOnMenu = (AppearanceBase)source.HotTrackAppearanceOnMenu.Clone();

				if ( source.HasHotTrackAppearanceOnToolbar )
					this.HotTrackAppearanceOnToolbar = (AppearanceBase)source.HotTrackAppearanceOnToolbar.Clone();

				if ( source.HasPressedAppearance )
					this.PressedAppearance = (AppearanceBase)source.PressedAppearance.Clone();

				if ( source.HasPressedAppearanceOnMenu )
					this.PressedAppearanceOnMenu = (AppearanceBase)source.PressedAppearanceOnMenu.Clone();

				if ( source.HasPressedAppearanceOnToolbar )
					this.PressedAppearanceOnToolbar = (AppearanceBase)source.PressedAppearanceOnToolbar.Clone();

				if ( source.HasAppearanceOnRibbonGroup )
					this.AppearanceOnRibbonGroup = (AppearanceBase)source.AppearanceOnRibbonGroup.Clone( );

				if ( source.HasHotTrackAppearanceOnRibbonGroup )
					this.HotTrackAppearanceOnRibbonGroup = (AppearanceBase)source.HotTrackAppearanceOnRibbonGroup.Clone( );

				if ( source.HasPressedAppearanceOnRibbonGroup )
					this.PressedAppearanceOnRibbonGroup = (AppearanceBase)source.PressedAppearanceOnRibbonGroup.Clone( );

				if ( source.HasHotTrackPressedAppearance )
					this.HotTrackPressedAppearance = (AppearanceBase)source.HotTrackPressedAppearance.Clone();

				if ( source.HasHotTrackPressedAppearanceOnMenu )
					this.HotTrackPressedAppearanceOnMenu = (AppearanceBase)source.HotTrackPressedAppearanceOnMenu.Clone();

				if ( source.HasHotTrackPressedAppearanceOnToolbar )
					this.HotTrackPressedAppearanceOnToolbar = (AppearanceBase)source.HotTrackPressedAppearanceOnToolbar.Clone();

				if ( source.HasHotTrackPressedAppearanceOnRibbonGroup )
					this.HotTrackPressedAppearanceOnRibbonGroup = (AppearanceBase)source.HotTrackPressedAppearanceOnRibbonGroup.Clone( );
			}
			finally
			{
				// This is cleared in finally so a failing clone cannot leave notifications
				// switched off for every later set.
				this.isInitializing = false;
			}
		}

		#endregion // InitializeFrom

		#endregion // Common
	}
}
