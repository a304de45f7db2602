using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The application menu of the 2010 and 2013 ribbons, shown as a back stage over the form: a navigation menu of
	/// tools on the left and, right of it, the content of the selected (active content) tool.
	/// </summary>
	[Serializable()]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class ApplicationMenu2010 : ApplicationMenuBase, IDeserializationCallback
	{
		#region Constants

		/// <summary>
		/// How far the file menu button stands from the left border of the tab item area.
		/// </summary>
		internal const int FileMenuButtonOffsetFromLeftBorder = 3;

		/// <summary>
		/// The height of the header line of the Office 2010 back stage.
		/// </summary>
		private const int Office2010HeaderHeight = 6;

		private const bool DefaultCausesValidationOnClose = true;

		#endregion Constants

		#region Member Variables

		private NavigationMenu navigationMenu;
		private ContentArea contentArea;
		private BackStageManager backStageManager;
		private ApplicationMenu2010DisplayStyle displayStyle = ApplicationMenu2010DisplayStyle.Default;
		private Size minimumFormSize = Size.Empty;
		private bool causesValidationOnClose = DefaultCausesValidationOnClose;
		private bool showDefaultContextMenu;
		private bool disableQAT;

		#endregion Member Variables

		#region Constructors

		internal ApplicationMenu2010( Ribbon ribbon ) : base( ribbon )
		{
		}

		protected ApplicationMenu2010( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "NavigationMenu":
						this.navigationMenu = (NavigationMenu)Utils.DeserializeProperty( entry, typeof( NavigationMenu ), this.navigationMenu );
						break;
					case "ContentArea":
						this.contentArea = (ContentArea)Utils.DeserializeProperty( entry, typeof( ContentArea ), this.contentArea );
						break;
					case "DisplayStyle":
						this.displayStyle = (ApplicationMenu2010DisplayStyle)Utils.DeserializeProperty( entry, typeof( ApplicationMenu2010DisplayStyle ), this.displayStyle );
						break;
					case "MinimumFormSize":
						this.minimumFormSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), this.minimumFormSize );
						break;
					case "CausesValidationOnClose":
						this.causesValidationOnClose = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.causesValidationOnClose );
						break;
					case "ShowDefaultContextMenu":
						this.showDefaultContextMenu = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showDefaultContextMenu );
						break;
					case "DisableQAT":
						this.disableQAT = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.disableQAT );
						break;
				}
			}
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// The menu of tools on the left of the back stage.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public NavigationMenu NavigationMenu
		{
			get
			{
				if ( this.navigationMenu == null )
				{
					this.navigationMenu = new NavigationMenu( this );
					this.navigationMenu.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.navigationMenu;
			}
		}

		/// <summary>
		/// The area right of the navigation menu that shows the active content tool.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ContentArea ContentArea
		{
			get
			{
				if ( this.contentArea == null )
				{
					this.contentArea = new ContentArea( this );
					this.contentArea.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.contentArea;
			}
		}

		public ApplicationMenu2010DisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set
			{
				if ( value == this.displayStyle )
					return;

				if ( !Enum.IsDefined( typeof( ApplicationMenu2010DisplayStyle ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( ApplicationMenu2010DisplayStyle ) );

				this.displayStyle = value;
				this.DirtyUIElement();
				this.NotifyPropChange( PropertyIds.DisplayStyle );
			}
		}

		/// <summary>
		/// The smallest size the form takes while the back stage is open.
		/// </summary>
		public Size MinimumFormSize
		{
			get { return this.minimumFormSize; }
			set { this.minimumFormSize = value; }
		}

		/// <summary>
		/// Whether closing the back stage validates the control that has the focus.
		/// </summary>
		public bool CausesValidationOnClose
		{
			get { return this.causesValidationOnClose; }
			set { this.causesValidationOnClose = value; }
		}

		/// <summary>
		/// Whether the ribbon's context menu may be shown while the back stage is open.
		/// </summary>
		public bool ShowDefaultContextMenu
		{
			get { return this.showDefaultContextMenu; }
			set { this.showDefaultContextMenu = value; }
		}

		/// <summary>
		/// Whether the quick access toolbar's tools are disabled while the back stage is open.
		/// </summary>
		public bool DisableQAT
		{
			get { return this.disableQAT; }
			set { this.disableQAT = value; }
		}

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() ||
				( this.navigationMenu != null && this.navigationMenu.ShouldSerialize() ) ||
				( this.contentArea != null && this.contentArea.ShouldSerialize() ) ||
				this.displayStyle != ApplicationMenu2010DisplayStyle.Default ||
				!this.minimumFormSize.IsEmpty ||
				this.causesValidationOnClose != DefaultCausesValidationOnClose ||
				this.showDefaultContextMenu ||
				this.disableQAT;
		}

		public override void Reset()
		{
			if ( this.navigationMenu != null )
				this.navigationMenu.Reset();

			if ( this.contentArea != null )
				this.contentArea.Reset();

			this.DisplayStyle = ApplicationMenu2010DisplayStyle.Default;
			this.minimumFormSize = Size.Empty;
			this.causesValidationOnClose = DefaultCausesValidationOnClose;
			this.showDefaultContextMenu = false;
			this.disableQAT = false;

			base.Reset();
		}

		#endregion Public Properties

		#region Internal Properties

		internal bool HasNavigationMenu
		{
			get { return this.navigationMenu != null; }
		}

		internal BackStageManager BackStageManager
		{
			get
			{
				if ( this.backStageManager == null )
					this.backStageManager = new BackStageManager( this );

				return this.backStageManager;
			}
		}

		internal bool HasBackStageManager
		{
			get { return this.backStageManager != null; }
		}

		internal BackStageMenuAgent BackStageMenuAgent
		{
			get { return (BackStageMenuAgent)this.MenuAgent; }
		}

		/// <summary>
		/// The display style in use: the 2013 back stage for the Office 2013 style, the 2010 one otherwise.
		/// </summary>
		internal ApplicationMenu2010DisplayStyle DisplayStyleResolved
		{
			get
			{
				if ( this.displayStyle != ApplicationMenu2010DisplayStyle.Default )
					return this.displayStyle;

				UltraToolbarsManager manager = this.ToolbarsManager;

				return manager != null && manager.StyleResolved == ToolbarStyle.Office2013
					? ApplicationMenu2010DisplayStyle.Office2013
					: ApplicationMenu2010DisplayStyle.Office2010;
			}
		}

		/// <summary>
		/// The height of the header line over the back stage (only the 2010 back stage has one).
		/// </summary>
		internal int BackStageHeaderHeight
		{
			get { return this.DisplayStyleResolved == ApplicationMenu2010DisplayStyle.Office2010 ? Office2010HeaderHeight : 0; }
		}

		private UltraToolbarsManager ToolbarsManager
		{
			get { return this.Ribbon != null ? this.Ribbon.ToolbarsManager : null; }
		}

		#endregion Internal Properties

		#region Base Class Overrides

		internal override FileMenuStyle FileMenuStyle
		{
			get { return FileMenuStyle.ApplicationMenu2010; }
		}

		internal override ApplicationMenuAgentBase CreateMenuAgent()
		{
			return new BackStageMenuAgent( this );
		}

		internal override void HookupAllSubObjects()
		{
			base.HookupAllSubObjects();

			if ( this.navigationMenu != null )
				this.navigationMenu.HookupAllSubObjects();
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( this.navigationMenu != null && this.navigationMenu.ShouldSerialize() )
				Utils.SerializeProperty( info, "NavigationMenu", this.navigationMenu );
			if ( this.contentArea != null && this.contentArea.ShouldSerialize() )
				Utils.SerializeProperty( info, "ContentArea", this.contentArea );
			if ( this.displayStyle != ApplicationMenu2010DisplayStyle.Default )
				Utils.SerializeProperty( info, "DisplayStyle", this.displayStyle );
			if ( !this.minimumFormSize.IsEmpty )
				Utils.SerializeProperty( info, "MinimumFormSize", this.minimumFormSize );
			if ( this.causesValidationOnClose != DefaultCausesValidationOnClose )
				Utils.SerializeProperty( info, "CausesValidationOnClose", this.causesValidationOnClose );
			if ( this.showDefaultContextMenu )
				Utils.SerializeProperty( info, "ShowDefaultContextMenu", this.showDefaultContextMenu );
			if ( this.disableQAT )
				Utils.SerializeProperty( info, "DisableQAT", this.disableQAT );
		}

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( this.navigationMenu != null )
				this.navigationMenu.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.contentArea != null )
				this.contentArea.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		protected override void OnDispose()
		{
			if ( this.navigationMenu != null )
			{
				this.navigationMenu.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.navigationMenu.Dispose();
				this.navigationMenu = null;
			}

			if ( this.contentArea != null )
			{
				this.contentArea.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.contentArea.Dispose();
				this.contentArea = null;
			}

			this.backStageManager = null;

			base.OnDispose();
		}

		#endregion Base Class Overrides

		#region Methods

		internal void DisconnectMergedItems()
		{
			if ( this.navigationMenu != null )
				this.navigationMenu.DisconnectMergedItems();
		}

		/// <summary>
		/// Merges the navigation menu of the child form's back stage into this one.
		/// </summary>
		internal void MergeMdiChild( ApplicationMenu2010 childApplicationMenu )
		{
			this.NavigationMenu.MergeMdiChild( childApplicationMenu.NavigationMenu );
		}

		/// <summary>
		/// Has the open back stage lay out and draw its elements again.
		/// </summary>
		internal void DirtyUIElement()
		{
			if ( this.backStageManager != null )
			{
				foreach ( BackStageManager.MenuInfo info in this.backStageManager.MenuInfoList )
					info.DirtyPreferredSize();
			}

			if ( !this.HasMenuAgent || this.MenuAgent.PopupControl == null )
				return;

			PopupControlBase popupControl = this.MenuAgent.PopupControl;
			IUltraControlElement controlElement = popupControl;

			if ( controlElement != null && controlElement.MainUIElement != null )
				controlElement.MainUIElement.DirtyChildElements();

			popupControl.Invalidate( true );
		}

		/// <summary>
		/// Resolves the appearance of the back stage's background.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ContentArea.ResolveAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Resolves the appearance of the header line of the 2010 back stage.
		/// </summary>
		internal void ResolveHeaderAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			UIRole role = manager != null ? StyleUtils.GetRole( manager, StyleUtils.Role.ApplicationMenu2010Header ) : null;

			if ( role != null )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
			{
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0 )
			{
				appearance.BorderColor2 = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BorderColor2;
			}
		}

		/// <summary>
		/// Resolves the appearance of the 2013 back stage's back button: the back arrow image, drawn in the fore
		/// color on the back color.
		/// </summary>
		internal void ResolveBackButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isPressed, bool isHotTracked, UIRole role )
		{
			if ( role != null )
			{
				RoleState state = isPressed ? RoleState.Pressed : isHotTracked ? RoleState.HotTracked : RoleState.Normal;
				role.ResolveAppearance( ref appearance, ref requestedProps, state );
			}

			if ( ( requestedProps & AppearancePropFlags.Image ) != 0 )
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( manager != null )
				{
					appearance.Image = manager.ApplicationMenuBackBitmap;
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = isPressed || isHotTracked ? SystemColors.HotTrack : SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		#endregion Methods
	}
}
