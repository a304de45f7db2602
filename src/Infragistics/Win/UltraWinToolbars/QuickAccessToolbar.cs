using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon's quick access toolbar: a small toolbar of often used tools above or below the ribbon. Its
	/// customize menu lists the <see cref="ContextMenuTools"/>, which the user can show on it or hide.
	/// </summary>
	[Serializable()]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class QuickAccessToolbar : UltraToolbarBase, IDeserializationCallback
	{
		private const QuickAccessToolbarLocation DefaultLocation = QuickAccessToolbarLocation.AboveRibbon;

		private Ribbon ribbon;
		private QuickAccessToolbarLocation location = DefaultLocation;
		private QuickAccessToolbarSettings settings;
		private ToolsCollection contextMenuTools;
		private List<string> nonAutogenerateMergeToolKeys;
		private List<string> hiddenMergedContextMenuToolKeys;
		private QatQuickCustomizeTool qatCustomizeMenuTool;

		internal QuickAccessToolbar( Ribbon ribbon ) : base()
		{
			this.ribbon = ribbon;
		}

		protected QuickAccessToolbar( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Location":
						this.location = (QuickAccessToolbarLocation)Utils.DeserializeProperty( entry, typeof( QuickAccessToolbarLocation ), this.location );
						break;
					case "Settings":
						this.settings = (QuickAccessToolbarSettings)Utils.DeserializeProperty( entry, typeof( QuickAccessToolbarSettings ), this.settings );
						break;
					case "ContextMenuTools":
						this.contextMenuTools = (ToolsCollection)Utils.DeserializeProperty( entry, typeof( ToolsCollection ), this.contextMenuTools );
						break;
					case "NonAutogenerateMergeToolKeys":
						this.nonAutogenerateMergeToolKeys = new List<string>( (string[])Utils.DeserializeObjectProperty( entry ) );
						break;
				}
			}
		}

		#region Public Properties

		/// <summary>
		/// Whether the toolbar is shown above the ribbon (in the caption) or below it.
		/// </summary>
		[LocalizedDescription( "LD_QuickAccessToolbar_P_Location" )]
		public QuickAccessToolbarLocation Location
		{
			get { return this.location; }
			set
			{
				if ( value == this.location )
					return;

				if ( !Enum.IsDefined( typeof( QuickAccessToolbarLocation ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( QuickAccessToolbarLocation ) );

				this.location = value;

				if ( this.ribbon != null )
					this.ribbon.DirtyAllMetrics();

				this.NotifyPropChange( PropertyIds.Location );
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public QuickAccessToolbarSettings Settings
		{
			get
			{
				if ( this.settings == null )
					this.settings = this.HookSettings( new QuickAccessToolbarSettings( this ) );

				return this.settings;
			}
		}

		/// <summary>
		/// The tools the toolbar's customize menu offers to show or hide on the toolbar.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ToolsCollection ContextMenuTools
		{
			get
			{
				if ( this.contextMenuTools == null )
					this.contextMenuTools = this.HookSubObject( new ToolsCollection( this ) );

				return this.contextMenuTools;
			}
		}

		protected bool ShouldSerializeLocation()
		{
			return this.location != DefaultLocation;
		}

		public void ResetLocation()
		{
			this.Location = DefaultLocation;
		}

		protected bool ShouldSerializeSettings()
		{
			return this.settings != null && this.settings.ShouldSerialize();
		}

		protected bool ShouldSerializeContextMenuTools()
		{
			return this.contextMenuTools != null && this.contextMenuTools.Count > 0;
		}

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || this.ShouldSerializeLocation() || this.ShouldSerializeSettings() || this.ShouldSerializeContextMenuTools();
		}

		public override void Reset()
		{
			this.ResetLocation();

			if ( this.settings != null )
				this.settings.Reset();

			if ( this.contextMenuTools != null )
				this.contextMenuTools.Clear();

			base.Reset();
		}

		#endregion Public Properties

		#region Internal Members

		/// <summary>
		/// The keys of the child form's tools that are not merged onto the toolbar again.
		/// </summary>
		internal List<string> NonAutogenerateMergeToolKeys
		{
			get
			{
				if ( this.nonAutogenerateMergeToolKeys == null )
					this.nonAutogenerateMergeToolKeys = new List<string>();

				return this.nonAutogenerateMergeToolKeys;
			}
		}

		internal bool HasNonAutogenerateMergeToolKeys
		{
			get { return this.nonAutogenerateMergeToolKeys != null && this.nonAutogenerateMergeToolKeys.Count > 0; }
		}

		/// <summary>
		/// Adds the tool to the toolbar, or removes it when it is on it; returns which was done.
		/// </summary>
		internal QuickAccessToolbarChangeType AddRemoveTool( ToolBase tool, int index )
		{
			int existingIndex = this.Tools.IndexOf( tool.Key );

			if ( existingIndex >= 0 )
			{
				this.Tools.RemoveAt( existingIndex );
				return QuickAccessToolbarChangeType.ToolRemoved;
			}

			if ( index < 0 || index > this.Tools.Count )
				this.Tools.AddTool( tool.Key );
			else
				this.Tools.InsertTool( index, tool.Key );

			return QuickAccessToolbarChangeType.ToolAdded;
		}

		/// <summary>
		/// Fills the toolbar's customize menu: its header, an item for each of the <see cref="ContextMenuTools"/>,
		/// the customize item, the item that moves the toolbar above or below the ribbon and the one that minimizes
		/// the ribbon.
		/// </summary>
		internal void AddQatMenuItems( MenuAgentBase menuAgent, ToolBase qatTool )
		{
			MenuItemsCollection items = menuAgent.MenuItems;
			bool hasContextMenuTools = this.contextMenuTools != null && this.contextMenuTools.Count > 0;

			items.Add( new QatCustomizeHeaderMenuItem( menuAgent ) );

			if ( hasContextMenuTools )
			{
				foreach ( ToolBase tool in this.contextMenuTools )
				{
					if ( tool.VisibleResolved || this.IsMergedContextMenuToolHidden( tool ) )
						items.Add( new QatCustomizeToolMenuItem( tool ) );
				}
			}

			items.Add( new CustomizeQATMenuItem( hasContextMenuTools, hasContextMenuTools ) );
			items.Add( new QuickAccessToolbarPositionMenuItem( false ) );
			items.Add( new MinimizeRibbonMenuItem( true ) );
		}

		/// <summary>
		/// The key tip of the toolbar's tool at the visible index: 1 to 9, then 09 down to 01, then 0A to 0Z.
		/// </summary>
		internal string GetKeyTipAtIndex( int index )
		{
			if ( index < 0 )
				return null;

			if ( index < 9 )
				return ( index + 1 ).ToString();

			if ( index < 18 )
				return "0" + ( 18 - index ).ToString();

			if ( index < 18 + 26 )
				return "0" + (char)( 'A' + index - 18 );

			return null;
		}

		internal ToolBase GetNextTool( ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly )
		{
			return this.Tools.Count > 0 ? this.Tools.GetNextTool( startAtTool, visibleToolsOnly, selectableToolsOnly, false, false ) : null;
		}

		internal ToolBase GetPreviousTool( ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly )
		{
			return this.Tools.Count > 0 ? this.Tools.GetPreviousTool( startAtTool, visibleToolsOnly, selectableToolsOnly, false, false ) : null;
		}

		/// <summary>
		/// The customize menu tool at the end of the toolbar that holds the tools bumped from it.
		/// </summary>
		internal QatQuickCustomizeTool GetQatCustomizeMenuTool( UltraToolbar bumpedToolsToolbar )
		{
			if ( this.qatCustomizeMenuTool == null || this.qatCustomizeMenuTool.OwnerInternal != bumpedToolsToolbar )
				this.qatCustomizeMenuTool = new QatQuickCustomizeTool( bumpedToolsToolbar );

			return this.qatCustomizeMenuTool;
		}

		/// <summary>
		/// Whether the merged child form's tool was hidden from the toolbar through its customize menu.
		/// </summary>
		internal bool IsMergedContextMenuToolHidden( ToolBase tool )
		{
			return this.hiddenMergedContextMenuToolKeys != null && this.hiddenMergedContextMenuToolKeys.Contains( tool.Key );
		}

		/// <summary>
		/// Shows or hides a merged child form's tool of the customize menu on the toolbar.
		/// </summary>
		internal void SetMergedContextMenuToolVisibility( ToolBase tool, bool visible )
		{
			if ( this.hiddenMergedContextMenuToolKeys == null )
				this.hiddenMergedContextMenuToolKeys = new List<string>();

			if ( visible )
				this.hiddenMergedContextMenuToolKeys.Remove( tool.Key );
			else if ( !this.hiddenMergedContextMenuToolKeys.Contains( tool.Key ) )
				this.hiddenMergedContextMenuToolKeys.Add( tool.Key );

			if ( this.ribbon != null )
				this.ribbon.DirtyAllMetrics();
		}

		internal void HookupAllSubObjects()
		{
			this.HookupTools();

			if ( this.contextMenuTools != null )
				this.contextMenuTools.HookUpTools();
		}

		#endregion Internal Members

		#region Base Class Overrides

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( this.ShouldSerializeLocation() )
				Utils.SerializeProperty( info, "Location", this.location );
			if ( this.ShouldSerializeSettings() )
				Utils.SerializeProperty( info, "Settings", this.settings );
			if ( this.ShouldSerializeContextMenuTools() )
				Utils.SerializeProperty( info, "ContextMenuTools", this.contextMenuTools );
			if ( this.HasNonAutogenerateMergeToolKeys )
				Utils.SerializeObjectProperty( info, "NonAutogenerateMergeToolKeys", this.nonAutogenerateMergeToolKeys.ToArray() );

			base.GetObjectData( info, context );
		}

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			this.HookSettings( this.settings );
			this.HookSubObject( this.contextMenuTools );
		}

		internal override void Initialize( object owner )
		{
			Ribbon ribbon = owner as Ribbon;
			if ( ribbon != null )
				this.ribbon = ribbon;

			base.Initialize( owner );
			this.InitializeSettings( this.settings );
		}

		public override UltraToolbarsManager ToolbarsManager
		{
			get
			{
				UltraToolbarsManager manager = this.ribbon != null ? this.ribbon.ToolbarsManager : null;
				return manager == null || manager.Initializing ? null : manager;
			}
		}

		public override UIRole UIRole => this.GetRole( StyleUtils.Role.QuickAccessToolbar );

		internal override AccessibleObject AccessibleParent
		{
			get { return this.ribbon != null ? this.ribbon.AccessibilityObject : null; }
		}

		internal override bool CanBeDragged => false;

		internal override ToolbarSettingsBase SettingsInternal => this.Settings;

		internal override ToolbarType ToolbarType => ToolbarType.QuickAccessToolbar;

		internal override Type UIElementType => typeof( ToolbarUIElement );

		internal override void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID ) => AccessibilityNotifyClients( this.ribbon != null ? this.ribbon.RibbonContainer : null, accEvent, childID );

		/// <summary>
		/// Always throws: a ribbon has one quick access toolbar.
		/// </summary>
		internal override UltraToolbarBase Clone() => throw new NotSupportedException( SR.GetString( "RibbonTabItemToolbarCantBeCloned" ) );

		internal override AccessibleObject Navigate( AccessibleNavigation navdir ) => null;

		protected override void OnDispose()
		{
			this.DisposeSubObject( ref this.settings );
			this.DisposeSubObject( ref this.contextMenuTools );

			base.OnDispose();
			this.ribbon = null;
		}

		#endregion Base Class Overrides

		/// <summary>
		/// The accessible object of a quick access toolbar: a toolbar's, named "Quick Access Toolbar" when the toolbar has no accessible name of its own.
		/// </summary>
		public class QuickAccessToolbarAccessibleObject : UltraToolbarBase.ToolbarAccessibleObject
		{
			private readonly QuickAccessToolbar quickAccessToolbar;

			/// <summary>
			/// Creates the accessible object of <paramref name="quickAccessToolbar"/>.
			/// </summary>
			public QuickAccessToolbarAccessibleObject( QuickAccessToolbar quickAccessToolbar )
				: base( quickAccessToolbar )
			{
				this.quickAccessToolbar = quickAccessToolbar;
			}

			/// <summary>
			/// The name set on the object, else the toolbar's accessible name, else the localized default name.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = this.quickAccessToolbar.AccessibleName;

					if ( name != null && name.Length > 0 )
						return name;

					return SR.GetString( "AccessibleName_QuickAccessToolbar" );
				}
				set
				{
					this.quickAccessToolbar.AccessibleName = value;
				}
			}
		}
	}
}
