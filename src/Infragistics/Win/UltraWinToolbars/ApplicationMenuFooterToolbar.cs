using System;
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
	/// The toolbar along the bottom of the application menu (typically an options and an exit button).
	/// </summary>
	[Serializable()]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class ApplicationMenuFooterToolbar : UltraToolbarBase
	{
		private ApplicationMenu applicationMenu;
		private ApplicationMenuFooterToolbarSettings settings;

		internal ApplicationMenuFooterToolbar( ApplicationMenu applicationMenu ) : base()
		{
			this.applicationMenu = applicationMenu;
		}

		protected ApplicationMenuFooterToolbar( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Name == "Settings" )
					this.settings = (ApplicationMenuFooterToolbarSettings)Utils.DeserializeProperty( entry, typeof( ApplicationMenuFooterToolbarSettings ), this.settings );
			}
		}

		/// <summary>
		/// The application menu the toolbar is the footer of.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ApplicationMenu ApplicationMenu
		{
			get { return this.applicationMenu; }
		}

		/// <summary>
		/// The style of the ribbon the menu belongs to.
		/// </summary>
		internal RibbonStyle RibbonStyle
		{
			get
			{
				Ribbon ribbon = this.applicationMenu != null ? this.applicationMenu.Ribbon : null;
				return ribbon != null ? ribbon.Style : RibbonStyle.Standard;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ApplicationMenuFooterToolbarSettings Settings
		{
			get
			{
				if ( this.settings == null )
					this.settings = this.HookSettings( new ApplicationMenuFooterToolbarSettings( this ) );

				return this.settings;
			}
		}

		protected bool ShouldSerializeSettings()
		{
			return this.settings != null && this.settings.ShouldSerialize();
		}

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || this.ShouldSerializeSettings();
		}

		public override void Reset()
		{
			if ( this.settings != null )
				this.settings.Reset();

			base.Reset();
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( this.ShouldSerializeSettings() )
				Utils.SerializeProperty( info, "Settings", this.settings );

			base.GetObjectData( info, context );
		}

		internal override void Initialize( object owner )
		{
			ApplicationMenu menu = owner as ApplicationMenu;
			if ( menu != null )
				this.applicationMenu = menu;

			base.Initialize( owner );
			this.InitializeSettings( this.settings );
		}

		public override UltraToolbarsManager ToolbarsManager
		{
			get
			{
				Ribbon ribbon = this.applicationMenu != null ? this.applicationMenu.Ribbon : null;
				return ribbon != null ? ribbon.ToolbarsManager : null;
			}
		}

		public override UIRole UIRole => this.GetRole( StyleUtils.Role.ApplicationMenuFooterToolbar );

		private UltraToolbarsDockArea FooterDockArea
		{
			get { return this.applicationMenu != null ? this.applicationMenu.FooterDockArea : null; }
		}

		internal override AccessibleObject AccessibleParent
		{
			get { return this.FooterDockArea != null ? this.FooterDockArea.AccessibilityObject : null; }
		}

		internal override bool CanBeDragged => false;

		internal override ToolbarSettingsBase SettingsInternal => this.Settings;

		internal override ToolbarType ToolbarType => ToolbarType.ApplicationMenuFooterToolbar;

		internal override Type UIElementType => typeof( ToolbarUIElement );

		internal override bool ShowQuickCustomizeTool => false;

		internal override void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID ) => AccessibilityNotifyClients( this.FooterDockArea, accEvent, childID );

		/// <summary>
		/// Always throws: an application menu has one footer toolbar.
		/// </summary>
		internal override UltraToolbarBase Clone() => throw new NotSupportedException( SR.GetString( "RibbonTabItemToolbarCantBeCloned" ) );

		internal override AccessibleObject Navigate( AccessibleNavigation navdir ) => null;

		protected override void OnDispose()
		{
			this.DisposeSubObject( ref this.settings );

			base.OnDispose();
			this.applicationMenu = null;
		}

		/// <summary>
		/// The accessible object of a application menu's footer toolbar: a toolbar's, named "Application Menu Footer Toolbar" when the toolbar has no accessible name of its own.
		/// </summary>
		public class ApplicationMenuFooterToolbarAccessibleObject : UltraToolbarBase.ToolbarAccessibleObject
		{
			private readonly ApplicationMenuFooterToolbar footerToolbar;

			/// <summary>
			/// Creates the accessible object of <paramref name="footerToolbar"/>.
			/// </summary>
			public ApplicationMenuFooterToolbarAccessibleObject( ApplicationMenuFooterToolbar footerToolbar )
				: base( footerToolbar )
			{
				this.footerToolbar = footerToolbar;
			}

			/// <summary>
			/// The name set on the object, else the toolbar's accessible name, else the localized default name.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = this.footerToolbar.AccessibleName;

					if ( name != null && name.Length > 0 )
						return name;

					return SR.GetString( "AccessibleName_ApplicationMenuFooterToolbar" );
				}
				set
				{
					this.footerToolbar.AccessibleName = value;
				}
			}
		}
	}
}
