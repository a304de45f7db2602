using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Drawing;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenu

	/// <summary>
	/// %Ribbon control element that represents a file menu in Microsoft Office 2010 or the Scenic Ribbon.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ApplicationMenu 
		: ApplicationMenuBase, 
          IDeserializationCallback
	{
		#region Private Members

		internal const int FluentHeaderHeight = 14;

		private const int FluentSidebarWidthLeft = 2;
		private const int FluentSidebarWidthRight = 2;

		internal const int ScenicHeaderHeight = 24;

		private const int ScenicSidebarWidthLeft = 0;
		private const int ScenicSidebarWidthRight = 0;

		internal static readonly Point FluentOffsetFromButton = new Point( 0, -15 );

		private const bool DefaultVisible    = true;

		internal bool deserializedVisible = DefaultVisible;

		private ApplicationMenuFooterToolbar footerToolbar  = null;

		private UltraToolbarsDockArea footerDockArea = null;

		private ApplicationMenuLeftArea toolAreaLeft = null;
		private ApplicationMenuRightArea toolAreaRight = null;

		private int toolsVersionLeft = -1;
		private int toolsVersionRight = -1;

        private ApplicationMenuButtonAccessibleObject applicationMenuButtonAccessibilityObject;
		#endregion Private Members

		#region Constructor
		internal ApplicationMenu( Ribbon ribbon )
			: base( ribbon )
		{			
		}

		#endregion Constructor

		#region Base Class Overrides

		#region ShouldSerialize/Reset methods

		/// <summary>
		/// Resets the properties to their default values.
		/// </summary>
		/// <seealso cref="ShouldSerialize"/>
		public override void Reset( )
		{
			// Setting Visible changes the owning ribbon's FileMenuStyle, so Reset affects the
			// ribbon as well as this menu.
			this.Visible = DefaultVisible;
			this.ResetFooterToolbar( );
			this.ResetToolAreaLeft( );
			this.ResetToolAreaRight( );
			base.Reset();
		}

		/// <summary>
		/// Returns true if any of the properties have been set to non-default values.
		/// </summary>
		/// <seealso cref="Reset"/>
		public override bool ShouldSerialize( )
		{
			// Visible is false when the file menu style is not ApplicationMenu, which counts as a
			// non-default value to persist.
			return base.ShouldSerialize() || this.ShouldSerializeFooterToolbar( )
				|| this.ShouldSerializeToolAreaLeft( ) || this.ShouldSerializeToolAreaRight( )
				|| ! this.Visible;
		}
		#endregion // ShouldSerialize/Reset methods

		#region DisconnectMergedItems

		/// <summary>
		/// Only areas that already exist are disconnected; the Has* checks keep this call from
		/// creating empty areas.
		/// </summary>
		internal void DisconnectMergedItems( )
		{
			if ( this.HasToolAreaLeft )
				( this.ToolAreaLeft as ApplicationMenuLeftArea ).DisconnectMergedItems();

			if ( this.HasToolAreaRight )
				( this.ToolAreaRight as ApplicationMenuRightArea ).DisconnectMergedItems();

			if ( this.HasFooterToolbar )
				this.FooterToolbar.DisconnectMergedItems( );
		} 
		#endregion // DisconnectMergedItems

		#region GetKeyTipProviders
		/// <summary>
		/// Returns the base providers followed by left area, right area and footer providers, in
		/// that order.
		/// </summary>
		internal override List<IKeyTipProvider> GetKeyTipProviders( )
		{
			List<IKeyTipProvider> keyTipProviders = base.GetKeyTipProviders( );
			
			// A closed menu has no menu items, so key tips come from the tools themselves; an open
			// menu supplies them from the agent's live menu items instead.
			if ( false == this.IsOpen )
			{
				keyTipProviders.AddRange( ( ( ApplicationMenuLeftArea )this.ToolAreaLeft ).Tools.GetKeyTipProviders( ) );
				keyTipProviders.AddRange( ( ( ApplicationMenuRightArea )this.ToolAreaRight ).Tools.GetKeyTipProviders( ) );
			}
			else
			{
				ApplicationMenuAgent agent = this.ApplicationMenuAgent;

				foreach ( MenuItemBase menuItem in agent.MenuItemsLeft )
					keyTipProviders.AddRange( menuItem.GetKeyTipProviders( ) );

				foreach ( MenuItemBase menuItem in agent.MenuItemsRight )
					keyTipProviders.AddRange( menuItem.GetKeyTipProviders( ) );
			}

			// Footer tools supply key tips in both states. Reading FooterToolbar creates the
			// footer toolbar if it does not exist yet.
			keyTipProviders.AddRange( this.FooterToolbar.Tools.GetKeyTipProviders( ) );

			return keyTipProviders;
		}
		#endregion //GetKeyTipProviders

		#region HookupAllSubObjects
		/// <summary>
		/// Uses the fields directly so hookup never creates areas that were never used.
		/// </summary>
		internal override void HookupAllSubObjects( )
		{
			if ( null != this.footerToolbar )
				this.footerToolbar.HookupTools( );

			if ( null != this.toolAreaLeft )
				this.toolAreaLeft.HookupTools( );

			if ( null != this.toolAreaRight )
				this.toolAreaRight .HookupTools( );
		}
		#endregion //HookupAllSubObjects

		#region Initialize
		/// <summary>
		/// The base is initialized first, then each existing sub-object is re-parented to this
		/// menu.
		/// </summary>
		internal override void Initialize(Ribbon ribbon)
		{
			base.Initialize( ribbon );

			if (null != this.footerToolbar)
				this.footerToolbar.Initialize(this);

			if (null != this.toolAreaLeft)
				this.toolAreaLeft.Initialize(this);

			if (null != this.toolAreaRight)
				this.toolAreaRight.Initialize(this);
		}
		#endregion //Initialize

		#region IsAnyOtherToolOnMenuActive

		/// <summary>
		/// Touching ToolAreaLeft, ToolAreaRight and FooterToolbar here creates any area that does
		/// not exist yet. Returns true at the first active tool that is not excludeTool.
		/// </summary>
		internal bool IsAnyOtherToolOnMenuActive( ToolBase excludeTool )
		{
			foreach ( var tool in this.ToolAreaLeft.Tools )
			{
				if ( ! tool.Equals( excludeTool ) && this.IsToolActive( tool ) )
					return true;
			}

			foreach ( var tool in this.ToolAreaRight.Tools )
			{
				if ( ! tool.Equals( excludeTool ) && this.IsToolActive( tool ) )
					return true;
			}

			foreach ( var tool in this.FooterToolbar.Tools )
			{
				if ( ! tool.Equals( excludeTool ) && this.IsToolActive( tool ) )
					return true;
			}

			return false;
		}

		#endregion // IsAnyOtherToolOnMenuActive

		#region MarkInheritedItems

		internal void MarkInheritedItems( )
		{
			if ( null != this.footerToolbar )
				this.footerToolbar.Inherited = true;
		}

		#endregion // MarkInheritedItems

		#region MergeMdiChild

		/// <summary>
		/// Each area of the child menu is merged into the matching area of this menu. The child's
		/// properties also create empty areas if they were never used.
		/// </summary>
		internal void MergeMdiChild( ApplicationMenu childApplicationMenu )
		{
			this.ToolAreaLeft.MergeMdiChild( childApplicationMenu.ToolAreaLeft );
			this.ToolAreaRight.MergeMdiChild( childApplicationMenu.ToolAreaRight );
			this.FooterToolbar.MergeMdiChildToolbar( childApplicationMenu.FooterToolbar );
		}

		#endregion // MergeMdiChild

		#region RefreshDropDownContents

		/// <summary>
		/// Rebuilds the drop-down from the current tool collections and keeps the previously active
		/// item active when the menu is open.
		/// </summary>
		internal override void RefreshDropDownContents()
		{
			// Wrap this in a try/catch just in case
			//
			try
			{
				ApplicationMenuAgent menuAgent = this.ApplicationMenuAgent;

				MenuItemBase oldActiveMenuItem = menuAgent.ActiveMenuItem;

				MenuItemBase[] oldMenuItemsLeft = menuAgent.HasMenuItemsLeft ? menuAgent.MenuItemsLeft.All : null;
				MenuItemBase[] oldMenuItemsRight = menuAgent.HasMenuItemsRight ? menuAgent.MenuItemsRight.All : null;

				// ReInitialize rebuilds the agent's item lists, so the old items and active item
				// are captured first; AddMenuItemsToCollection is given the old arrays so existing
				// menu items can be matched against the rebuilt ones.
				this.MenuAgent.ReInitialize();

				this.AddMenuItemsToCollection(menuAgent.MenuItemsLeft, this.ToolAreaLeft.Tools, oldMenuItemsLeft);
				this.AddMenuItemsToCollection(menuAgent.MenuItemsRight, this.ToolAreaRight.Tools, oldMenuItemsRight);

				// Record the tool collection versions that the rebuilt drop-down now reflects;
				// RefreshDropDownIfToolsWereChanged compares against these to skip needless
				// rebuilds.
				this.toolsVersionLeft = this.ToolAreaLeft.Tools.Version;
				this.toolsVersionRight = this.toolAreaRight.Tools.Version;


				if (this.IsOpen)
				{
					// make sure the item remains active.
					if (oldActiveMenuItem != null && this.MenuAgent.ActiveMenuItem == null)
					{
						foreach (MenuItemBase menuItem in menuAgent.MenuItemsLeft)
						{
							if (menuItem.IsSameMenuItem(oldActiveMenuItem))
							{
								menuItem.Activate();
								break;
							}
						}

						// The right area is searched even after a match on the left, since each
						// loop's break only leaves its own area.
						foreach (MenuItemBase menuItem in menuAgent.MenuItemsRight)
						{
							if (menuItem.IsSameMenuItem(oldActiveMenuItem))
							{
								menuItem.Activate();
								break;
							}
						}
					}

					// Only an open drop-down needs its size recalculated and its elements dirtied
					// and repainted; a closed one is rebuilt when it next opens.
					this.MenuAgent.RecalculateDropdownSize();

					this.MenuAgent.PopupControl.ControlElement.DirtyChildElements(true);
					this.MenuAgent.PopupControl.Update();
				}
			}catch {}
		}
		#endregion //RefreshDropDownContents

		#region RefreshDropDownIfToolsWereChanged
		internal override void RefreshDropDownIfToolsWereChanged()
		{
			// These Count reads are discarded; the rebuild decision rests only on the Version
			// comparison below.
			int count = this.ToolAreaLeft.Tools.Count;
			count = this.ToolAreaRight.Tools.Count;

			// A version differing from the value stored at the last refresh, including the -1
			// sentinel, means the tools changed and the drop-down contents are rebuilt.
			if (this.toolsVersionLeft != this.ToolAreaLeft.Tools.Version ||
				 this.toolsVersionRight != this.ToolAreaRight.Tools.Version )
			{
				this.RefreshDropDownContents();
			}
		}
		#endregion //RefreshDropDownIfToolsWereChanged

		#region ResetDropDownVersion
		internal override void ResetDropDownVersion()
		{
			// -1 matches no real collection version, so the next RefreshDropDownIfToolsWereChanged
			// always rebuilds.
			this.toolsVersionLeft = this.toolsVersionRight = -1;
		}
		#endregion //ResetDropDownVersion

		#region Serialization

		#region GetObjectData
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Each area is written only when it holds non-default settings, so an unused area adds
			// no entry to the stream.
			if ( this.ShouldSerializeFooterToolbar( ) )
				Utils.SerializeProperty( info, "FooterToolbar", this.footerToolbar);

			if ( this.ShouldSerializeToolAreaLeft( ) )
				Utils.SerializeProperty( info, "ToolAreaLeft", this.toolAreaLeft);

			if ( this.ShouldSerializeToolAreaRight( ) )
				Utils.SerializeProperty( info, "ToolAreaRight", this.toolAreaRight);

			// The base class writes its own entries after the area entries.
			base.GetObjectData(info, context);
		}
		#endregion //GetObjectData

		#region Constructor
		/// <summary>
		/// Constructor used during deserialization.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/></param>
		/// <param name="context"><see cref="StreamingContext"/></param>
		/// <exception cref="ArgumentNullException"> is thrown if info is null</exception>
		protected ApplicationMenu( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// Restore object members from the serialization stream
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			// Entries are matched by name, so their order in the stream does not matter and
			// unknown names are ignored.
			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "FooterToolbar":
						this.footerToolbar = (ApplicationMenuFooterToolbar)Utils.DeserializeProperty( entry, typeof( ApplicationMenuFooterToolbar ), this.footerToolbar );
						break;
					case "ToolAreaLeft":
						this.toolAreaLeft = (ApplicationMenuLeftArea)Utils.DeserializeProperty( entry, typeof( ApplicationMenuLeftArea ), this.toolAreaLeft );
						break;
					case "ToolAreaRight":
						this.toolAreaRight = (ApplicationMenuRightArea)Utils.DeserializeProperty( entry, typeof( ApplicationMenuRightArea ), this.toolAreaRight );
						break;
					// The value is kept apart from Visible and not applied to the ribbon, which
					// may not be connected while the menu is being deserialized.
					case "Visible":
						// Update the deserializedVisible instead because PForm in ribbon object has
						// certain requirements on it during serialization.
						// 
						this.deserializedVisible = (bool)Utils.DeserializeProperty( entry, typeof( bool ),	this.deserializedVisible );
						break;
				}
			}
		}
		#endregion //Constructor

		#region CreateMenuAgent
		internal override ApplicationMenuAgentBase CreateMenuAgent()
		{
			return new ApplicationMenuAgent(this);
		}
		#endregion //CreateMenuAgent

		#region OnDeserialization
		/// <summary>
		/// Areas restored from a stream were built without the property-change hookup the lazy
		/// getters add, so it is attached here once deserialization finishes.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( Object sender )
		{
			if ( null != this.footerToolbar )
				this.footerToolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.toolAreaLeft )
				this.toolAreaLeft.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.toolAreaRight )
				this.toolAreaRight.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
		#endregion //OnDeserialization

		#endregion Serialization

		#region FileMenuStyle
		internal override FileMenuStyle FileMenuStyle
		{
			get { return FileMenuStyle.ApplicationMenu; }
		}
		#endregion //FileMenuStyle

		#region OnDispose
		/// <summary>
		/// Called when the object is disposed. This method can be overridden to execute any additional disposal logic.
		/// </summary>
		protected override void OnDispose()
		{
			// Each area is disposed and then unhooked, so this menu no longer receives its change
			// notifications.
			if ( null != this.footerToolbar )
			{
				this.footerToolbar.Dispose( );
				this.footerToolbar.SubObjectPropChanged -=this.SubObjectPropChangeHandler;
			}

			if ( null != this.toolAreaLeft )
			{
				this.toolAreaLeft.Dispose( );
				this.toolAreaLeft.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

			if ( null != this.toolAreaRight )
			{
				this.toolAreaRight.Dispose( );
				this.toolAreaRight.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

			// The field is cleared so a later FooterDockArea read while the menu is open builds a
			// new dock area instead of returning a disposed one.
			if (null != this.footerDockArea)
			{
				this.footerDockArea.Dispose();
				this.footerDockArea = null;
			}

			base.OnDispose();
		}
		#endregion //OnDispose

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a sub-object property has changed.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			PropertyIds propId;            

			// The source is mapped to the property id of the sub-object that raised it; an
			// unrecognized source is forwarded as -1.
			if ( this.footerToolbar == propChange.Source )
				propId = PropertyIds.FooterToolbar;
			else if ( this.toolAreaLeft == propChange.Source )
				propId = PropertyIds.ToolAreaLeft;
			else if ( this.toolAreaRight == propChange.Source )
				propId = PropertyIds.ToolAreaRight;
			else if ( ((INotificationBadgeSettingsOwner)this).HasNotificationBadgeSettings 
				&& this.NotificationBadgeSettings == propChange.Source )
				propId = PropertyIds.NotificationBadgeSettings;
			else
				propId = (PropertyIds)(- 1);

			this.NotifyPropChange( propId, propChange );
		}
		#endregion //OnSubObjectPropChanged	

		#region ToString
		/// <summary>
		/// Method that returns the string that needs to be shown in the properties window
		/// instead of object type and reflection attributes.
		/// </summary>
		public override string ToString()
		{
			// Returning an empty string keeps the properties window from showing the type name.
			return string.Empty;
		}
		#endregion //ToString
		#endregion // Base Class Overrides

		#region Properties

		#region Public Properties

		#region FooterToolbar

		/// <summary>
		/// Returns or sets toolbar displayed in the footer of the file menu (Visible only in Office 2010 and Scenic Ribbon).
		/// </summary>
		/// <seealso cref="FooterToolbar"/>
		/// <seealso cref="HasFooterToolbar"/>
		/// <seealso cref="ResetFooterToolbar"/>
		/// <seealso cref="ShouldSerializeFooterToolbar"/>
		[LocalizedDescription("LD_ApplicationMenu_P_FooterToolbar")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuFooterToolbar FooterToolbar
		{
			// Created on first read and hooked for change notification; any read therefore
			// allocates the toolbar. Use HasFooterToolbar to test without creating it.
			get
			{
				if (null == this.footerToolbar)
				{
					this.footerToolbar = new ApplicationMenuFooterToolbar(this);
					this.footerToolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.footerToolbar;
			}
		}

		/// <summary>
		/// Indicates whether the FooterToolbar property contains a instance of ApplicationMenuFooterToolbar
		/// </summary>
		/// <seealso cref="FooterToolbar"/>
		/// <seealso cref="ResetFooterToolbar"/>
		/// <seealso cref="ShouldSerializeFooterToolbar"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasFooterToolbar
		{
			get
			{
				return ( null != this.footerToolbar );
			}
		}

		/// <summary>
		/// Returns true if FooterToolbar object needs to be persisted
		/// </summary>
		/// <returns>True if FooterToolbar is not null and the footerToolbar ShouldSerialize() returns true</returns>		
		public bool ShouldSerializeFooterToolbar()
		{
			if ( this.footerToolbar != null )
				return this.footerToolbar.ShouldSerialize();
			return false;
		}

		/// <summary>
		/// Resets the FooterToolbar property to its default value. 
		/// </summary>
		public void ResetFooterToolbar()
		{
			if (null != this.footerToolbar)
				this.footerToolbar.Reset();
		}
		#endregion //FooterToolbar

		#region ToolAreaLeft
		/// <summary>
		/// Returns the area displayed on the left part of the file menu (Visible only in Office 2010 and Scenic Ribbon)
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_ToolAreaLeft")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuArea ToolAreaLeft
		{
			// Created on first read, like FooterToolbar; use HasToolAreaLeft to test without
			// creating it.
			get
			{
				if ( this.toolAreaLeft == null )
				{
					this.toolAreaLeft = new ApplicationMenuLeftArea( this );
					this.toolAreaLeft.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.toolAreaLeft;
			}
		}
		/// <summary>
		/// Indicates whether the ToolAreaLeft property is set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasToolAreaLeft
		{
			get
			{
				return this.toolAreaLeft != null;
			}
		}

		#region ShouldSerialize/Reset Methods

		/// <summary>
		/// Returns true if ToolAreaLeft object needs to be persisted
		/// </summary>
		/// <returns>True if ToolAreaLeft is not null and the ToolAreaLeft ShouldSerialize() returns true</returns>
		public bool ShouldSerializeToolAreaLeft( )
		{
			if ( this.toolAreaLeft != null )
				return this.toolAreaLeft.ShouldSerialize();
			return false;
		}

		/// <summary>
		/// Resets the ToolAreaLeft property to its default value. 
		/// </summary>
		public void ResetToolAreaLeft( )
		{
			if ( null != this.toolAreaLeft )
				this.toolAreaLeft.Reset( );
		}

		#endregion //ShouldSerialize/Reset Methods
		#endregion //ToolAreaLeft

		#region ToolAreaRight

		/// <summary>
		/// Returns the area displayed on the right part of the file menu (Visible only in Office 2010 and Scenic Ribbon)
		/// </summary>
		[LocalizedDescription("LD_ApplicationMenu_P_ToolAreaRight")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ApplicationMenuArea ToolAreaRight
		{
			// Created on first read, like FooterToolbar; use HasToolAreaRight to test without
			// creating it.
			get
			{
				if ( this.toolAreaRight == null )
				{
					this.toolAreaRight = new ApplicationMenuRightArea( this );
					this.toolAreaRight.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.toolAreaRight;
			}
		}

		/// <summary>
		/// Indicates whether the ToolAreaRight property is set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasToolAreaRight
		{
			get
			{
				return this.toolAreaRight != null;
			}
		}

		#region ShouldSerialize/Reset Methods

		/// <summary>
		/// Returns true if ToolAreaRight object needs to be persisted
		/// </summary>
		/// <returns>True if ToolAreaRight is not null and the ToolAreaRight ShouldSerialize() returns true</returns>
		public bool ShouldSerializeToolAreaRight( )
		{
			if ( this.toolAreaRight != null )
				return this.toolAreaRight.ShouldSerialize();
			return false;
		}

		/// <summary>
		/// Resets the ToolAreaRight property to its default value. 
		/// </summary>
		public void ResetToolAreaRight( )
		{
			if ( null != this.toolAreaRight )
				this.toolAreaRight.Reset( );
		}

		#endregion //ShouldSerialize/Reset Methods
		#endregion //ToolAreaRight

		#region Visible
		/// <summary>
		/// Get/Set whether the %Ribbon's file menu is <b>ApplicationMenu</b> or <b>None</b>.
		/// </summary>
		/// <exception cref="ArgumentException">Exception is thrown when the File Menu does not belong to a %Ribbon.</exception>
		/// <remarks>
		/// 
		/// <p class="body">
		/// This property is obsolete. Use the <see cref="Ribbon.FileMenuStyle"/> property instead.
		/// </p>
		/// 
		/// </remarks>
		[LocalizedDescription("LD_ApplicationMenu_P_Visible")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(DefaultVisible)]

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("The property has been deprecated. Use FileMenuStyle property on the Ribbon and set it to None instead")]
		public bool Visible
		{
			// Visible maps onto the ribbon's FileMenuStyle. Without a ribbon it reads false and
			// ignores writes.
			get { return this.ribbon == null ? false : this.ribbon.FileMenuStyle == UltraWinToolbars.FileMenuStyle.ApplicationMenu; }
			set 
			{ 
				if ( this.ribbon == null )
					return;

				// A change is raised only when FileMenuStyle actually changes, so setting the
				// current value sends no notification.
				if ( value )
				{
					if ( this.ribbon.FileMenuStyle != UltraWinToolbars.FileMenuStyle.ApplicationMenu )
					{
						this.ribbon.FileMenuStyle = UltraWinToolbars.FileMenuStyle.ApplicationMenu;
						this.NotifyPropChange( PropertyIds.Visible );
					}
				}
				else if ( this.ribbon.FileMenuStyle != UltraWinToolbars.FileMenuStyle.None )
				{
					this.ribbon.FileMenuStyle = UltraWinToolbars.FileMenuStyle.None;
					this.NotifyPropChange( PropertyIds.Visible );
				}
			}
		}
		#endregion //Visible

		#endregion //Public Properties

		#region Internal Properties

		#region ApplicationMenuAgent
		internal ApplicationMenuAgent ApplicationMenuAgent
		{
			get
			{
				return this.MenuAgent as ApplicationMenuAgent;
			}
		}
		#endregion //ApplicationMenuAgent

		#region FooterDockArea

		internal UltraToolbarsDockArea FooterDockArea
		{
			get
			{
				// While the menu is neither opening nor open, no dock area is created; this
				// returns the existing one, which may be null.
				if ( this.IsOpening == false &&
						this.IsOpen == false )
					return footerDockArea;

				if ( footerDockArea == null )
				{
					// The footer dock area is built lazily for an opening or open menu and holds
					// only the footer toolbar at position 0, 0.
					footerDockArea = new UltraToolbarsDockArea( this.MenuAgent );
					footerDockArea.OnlyShowToolbarListForTools = true;
					footerDockArea.ToolbarsManager = this.Ribbon.ToolbarsManager;
					footerDockArea.Name = "Footer";
					footerDockArea.AddToolbar( this.FooterToolbar, 0, 0 );
				}

				return footerDockArea;
			}
		}

		/// <summary>
		/// Only drops the reference; the dock area is not disposed here.
		/// </summary>
		internal void ResetFooterDockArea()
		{
			footerDockArea = null;
		}
		#endregion // FooterDockArea

		#region LeftAreaOwnedMenuDropDownRect

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		internal Rectangle LeftAreaOwnedMenuDropDownRect
		{
			get
			{
				Rectangle rectRightArea = ( (ApplicationMenuRightArea) this.ToolAreaRight ).DisplayRect; 

				if ( rectRightArea.IsEmpty )
					return Rectangle.Empty;

				// Insets the right area's display rect: for 100,10,200,300 this gives
				// 99,11,197,295. An empty right area yields Rectangle.Empty.
				return new Rectangle( rectRightArea.Left - 1, rectRightArea.Top + 1, rectRightArea.Width - 3, rectRightArea.Height - 5);
			}
		}

		#endregion //LeftAreaOwnedMenuDropDownRect
		
		#region SidebarWidthLeft/Right
		
		internal int SidebarWidthLeft
		{
			get
			{
				// Scenic, Office2010 and Office2013 use the Scenic sidebar widths of 0; every
				// other style uses the Fluent width of 2.
				switch ( this.Ribbon.Style )
				{
					case RibbonStyle.Scenic:
					case RibbonStyle.Office2010:
					case RibbonStyle.Office2013:
						return ApplicationMenu.ScenicSidebarWidthLeft;
					default:
						return ApplicationMenu.FluentSidebarWidthLeft;
				}
			}
		}

		internal int SidebarWidthRight
		{
			get
			{
				switch ( this.Ribbon.Style )
				{
					case RibbonStyle.Scenic:
					case RibbonStyle.Office2010:
					case RibbonStyle.Office2013:
						return ApplicationMenu.ScenicSidebarWidthRight;
					default:
						return ApplicationMenu.FluentSidebarWidthRight;
				}
			}
		}

		#endregion // SidebarWidthLeft/Right

		#region DeserializedVisible
		
		// Similar to what we have in the PopupColorPicker, we want to know whether the file
		// menu was actually serialized for serialization since the Visible was always return true.
		// 
		internal bool DeserializedVisible
		{
			get { return this.deserializedVisible; }
		}

		#endregion // DeserializedVisible

		#endregion //Internal Properties

		#endregion //Properties

        #region ApplicationMenuButtonAccessibilityObject

        #region ApplicationMenuButtonAccessibleObject Class

        /// <summary>
        /// Accessibility object for <c>ApplicationMenuButtonUIElementBase</c>.
        /// </summary>
        public class ApplicationMenuButtonAccessibleObject : AccessibleObjectWrapper
        {
            private ApplicationMenu applicationMenu;

            /// <summary>
            /// Creates a new accessibility object for the <c>ApplicationMenuButtonUIElementBase</c>.
            /// </summary>
            /// <param name="applicationMenu">The <c>ApplicationMenu</c> that owns the accessibility object.</param>
            public ApplicationMenuButtonAccessibleObject(ApplicationMenu applicationMenu)
            {
                this.applicationMenu = applicationMenu;
            }

            /// <summary>
            /// Gets the location and size of the accessible object, in screen coordinates.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    Rectangle rect = Rectangle.Empty;

                    ApplicationMenuButtonUIElementBase uiElement = this.ApplicationMenuButtonUIElement;
                    if (uiElement != null)
                        rect = uiElement.Rect;

                    // Without a containing control no screen position exists, so Empty is returned
                    // even when the element rect is known. A missing button element leaves rect
                    // empty before conversion.
                    Control containingControl = this.Ribbon.RibbonContainer;
                    if (containingControl == null)
                        return Rectangle.Empty;

                    rect = containingControl.RectangleToScreen(rect);

                    return rect;
                }
            }

            /// <summary>
            /// Gets a child using the specified index.
            /// </summary>
            /// <param name="index">The index of the child.</param>
            /// <returns>The accessibility object, or <c>null</c> if the object does not exist at the specified index.</returns>
            public override AccessibleObject GetChild(int index)
            {
                // The only child is the open drop-down's accessibility object; index 0 is valid
                // only while the menu is open.
                if (this.ApplicationMenu.IsOpen && index == 0)
                {
                    ApplicationMenuControl applicationMenuControl = this.ApplicationMenu.MenuAgent.PopupControl as ApplicationMenuControl;

                    if (applicationMenuControl != null)
                        return applicationMenuControl.AccessibilityObject;
                }

                return null;
            }

            /// <summary>
            /// Gets the number of children of this accessibility object.
            /// </summary>
            /// <returns>The child count.</returns>
            public override int GetChildCount()
            {
                // Kept consistent with GetChild, so there is one child while open and none while
                // closed.
                if (this.ApplicationMenu.IsOpen)
                    return 1;
                else
                    return 0;
            }

            /// <summary>
            /// Gets the control that should be used to marshal calls to this accessibility object onto the correct UI thread.
            /// </summary>
            /// <returns>The control that should be used to marshal calls to this accessibility object onto the correct UI thread.</returns>
            protected override Control GetMarshallingControl()
            {
                UltraToolbarsManager toolbarsManager = this.Ribbon.ToolbarsManager;

                if (toolbarsManager == null)
                    return null;

                return toolbarsManager.DockWithinContainer;
            }

            /// <summary>
            /// Gets or sets the name of the accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    string text = base.Name;

                    // An explicitly set name wins; a null or empty name falls back to the
                    // localized default.
                    if (text != null && text.Length > 0)
                        return text;

                    return SR.GetString("AccessibleName_ApplicationMenuButton");
                }

                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir">One of the <c>AccessibleObject</c> values. </param>
            /// <returns>Returns an <c>AccessibleObject</c> relative to this object in the specified direction.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Next:
                        // Sibling navigation is delegated to the ribbon, which knows this button's
                        // neighbours.
                        return this.Ribbon.Navigate(RibbonAccessibleChildItem.ApplicationMenu, navdir);

                    case AccessibleNavigation.FirstChild:
                        return this.GetChild(0);

                    case AccessibleNavigation.LastChild:
                        // This is the last valid index. It is -1 when the menu is closed, so null
                        // is returned then.
                        int childCount = this.GetChildCount() - 1;

                        if (childCount < 0)
                            return null;
                        else
                            return this.GetChild(childCount);

                    default:
                        return null;
                }
            }

            /// <summary>
            /// Gets the parent of this accessibility object. 
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    return this.Ribbon.AccessibilityObject;
                }
            }

            /// <summary>
            /// Gets the role of this accessibility object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.ButtonDropDownGrid;
                }
            }

            /// <summary>
            /// Gets the state of the accessibility object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // A missing button element is reported as invisible and not focusable.
                    if (this.ApplicationMenuButtonUIElement == null)
                        state |= AccessibleStates.Invisible;
                    else
                        state |= AccessibleStates.Focusable;

                    if (this.Ribbon != null
                        && this.Ribbon.ItemWithFocus != null
                        && this.Ribbon.ItemWithFocus.ItemType == RibbonItemType.ApplicationMenu)
                    {
                        state |= AccessibleStates.Focused;
                    }

                    return state;
                }
            }

            private ApplicationMenuButtonUIElementBase ApplicationMenuButtonUIElement
            {
                get
                {
                    return this.Ribbon.GetRibbonElement(typeof(ApplicationMenuButtonUIElementBase)) as ApplicationMenuButtonUIElementBase;
                }
            }

            private Ribbon Ribbon
            {
                get
                {
                    return this.applicationMenu.Ribbon;
                }
            }

            /// <summary>
            /// The <c>ApplicationMenu</c> that owns the accessibility object.
            /// </summary> 
            public ApplicationMenu ApplicationMenu
            {
                get
                {
                    return this.applicationMenu;
                }
            }
        }

        #endregion ApplicationMenuButtonAccessibleObject Class

        #region ApplicationMenuButtonAccessibilityObject

        /// <summary>
        /// Gets the accessibility object that manages accessibility information of the application menu button.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public AccessibleObject ApplicationMenuButtonAccessibilityObject
        {
            get
            {
                // Created once on first read and reused for later reads.
                if (this.applicationMenuButtonAccessibilityObject == null)
                    this.applicationMenuButtonAccessibilityObject = new ApplicationMenuButtonAccessibleObject(this);

                return this.applicationMenuButtonAccessibilityObject.AccessibleObject;
            }
        }

        #endregion ApplicationMenuButtonAccessibilityObject

        #endregion ApplicationMenuButtonAccessibilityObject
    }

	#endregion ApplicationMenu
}
