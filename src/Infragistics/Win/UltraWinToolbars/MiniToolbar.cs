using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The manager's mini toolbar: a small floating toolbar of formatting tools shown beside a
	/// context menu (or by the application), in a window of its own that fades as the mouse moves
	/// away.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class MiniToolbar : UltraToolbarBase
	{
		#region Constants

		// The distance between the mini toolbar and the context menu it is shown with.
		private const int DefaultOffsetFromContextMenu = 10;

		#endregion // Constants

		#region Member Variables

		private UltraToolbarsManager toolbarsManager;
		private MiniToolbarSettings settings;
		private MiniToolbarAutoShow autoShow = MiniToolbarAutoShow.None;
		private int offsetFromContextMenu = DefaultOffsetFromContextMenu;
		private MiniToolbarWindow window;
		private bool inherited;

		#endregion // Member Variables

		#region Constructors

		internal MiniToolbar(UltraToolbarsManager toolbarsManager) : base()
		{
			this.toolbarsManager = toolbarsManager;
		}

		/// <summary>
		/// Creates the mini toolbar from its serialized values.
		/// </summary>
		protected MiniToolbar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Settings":
						this.settings = (MiniToolbarSettings)Utils.DeserializeProperty(entry, typeof(MiniToolbarSettings), this.settings);
						break;
					case "AutoShow":
						this.autoShow = (MiniToolbarAutoShow)Utils.DeserializeProperty(entry, typeof(MiniToolbarAutoShow), this.autoShow);
						break;
					case "OffsetFromContextMenu":
						this.offsetFromContextMenu = (int)Utils.DeserializeProperty(entry, typeof(int), this.offsetFromContextMenu);
						break;
				}
			}
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.ShouldSerializeSettings())
				Utils.SerializeProperty(info, "Settings", this.settings);

			if (this.autoShow != MiniToolbarAutoShow.None)
				Utils.SerializeProperty(info, "AutoShow", this.autoShow);

			if (this.offsetFromContextMenu != DefaultOffsetFromContextMenu)
				Utils.SerializeProperty(info, "OffsetFromContextMenu", this.offsetFromContextMenu);

			base.GetObjectData(info, context);
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// When the mini toolbar shows by itself.
		/// </summary>
		[LocalizedDescription("LD_MiniToolbar_P_AutoShow")]
		[LocalizedCategory("LC_Behavior")]
		public MiniToolbarAutoShow AutoShow
		{
			get { return this.autoShow; }
			set
			{
				if (this.autoShow == value)
					return;

				this.autoShow = value;
				this.NotifyPropChange(PropertyIds.AutoShow);
			}
		}

		/// <summary>
		/// The distance between the mini toolbar and the context menu it is shown with.
		/// </summary>
		[LocalizedDescription("LD_MiniToolbar_P_OffsetFromContextMenu")]
		[LocalizedCategory("LC_Layout")]
		public int OffsetFromContextMenu
		{
			get { return this.offsetFromContextMenu; }
			set
			{
				if (this.offsetFromContextMenu == value)
					return;

				this.offsetFromContextMenu = value;
				this.NotifyPropChange(PropertyIds.OffsetFromContextMenu);
			}
		}

		/// <summary>
		/// The settings of the mini toolbar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MiniToolbarSettings Settings
		{
			get
			{
				if (this.settings == null)
				{
					this.settings = new MiniToolbarSettings(this);
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		protected bool ShouldSerializeSettings()
		{
			return this.settings != null && this.settings.ShouldSerialize();
		}

		/// <summary>
		/// The window the mini toolbar last showed in, or null.
		/// </summary>
		internal MiniToolbarWindow Window
		{
			get { return this.window != null && !this.window.IsDisposed ? this.window : null; }
		}

		/// <summary>
		/// The dock area that holds the mini toolbar in its window, or null.
		/// </summary>
		internal UltraToolbarsDockArea DockArea
		{
			get { return this.Window != null ? this.Window.DockArea : null; }
		}

		/// <summary>
		/// Whether the mini toolbar came from the manager an MDI child's manager was merged from.
		/// </summary>
		internal bool Inherited
		{
			get { return this.inherited; }
			set { this.inherited = value; }
		}

		public override UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}

		public override UIRole UIRole
		{
			get { return this.toolbarsManager != null ? StyleUtils.GetRole(this.toolbarsManager, StyleUtils.Role.MiniToolbar) : null; }
		}

		internal override AccessibleObject AccessibleParent
		{
			get { return this.Window != null ? this.Window.AccessibilityObject : null; }
		}

		internal override bool CanBeDragged
		{
			get { return false; }
		}

		internal override ToolbarSettingsBase SettingsInternal
		{
			get { return this.Settings; }
		}

		internal override ToolbarType ToolbarType
		{
			get { return ToolbarType.MiniToolbar; }
		}

		internal override Type UIElementType
		{
			get { return typeof(ToolbarUIElement); }
		}

		internal override bool ShowQuickCustomizeTool
		{
			get { return false; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A window that shows the mini toolbar at the location, sized to its tools; null when it
		/// has no tools. <paramref name="showWindow"/> shows it at once.
		/// </summary>
		internal MiniToolbarWindow CreateMiniToolbarWindow(Point location, bool showWindow, bool isForContextMenu, PopupToolBase contextMenuTool, Control sourceControl)
		{
			if (this.toolbarsManager == null || this.Tools.Count == 0)
				return null;

			if (this.Window == null)
				this.window = new MiniToolbarWindow(this);

			Size size = this.GetMetrics(new Size(PopupMenuAgent.POPUP_TOOLBAR_DEFAULT_WIDTH, 0), Size.Empty).Size;
			this.window.ClientSize = size;
			this.window.Location = location;
			this.window.AssociatedPopup = null;

			if (showWindow)
				this.ShowMiniToolbarWindow(this.window, !isForContextMenu);

			return this.window;
		}

		/// <summary>
		/// Shows the window above the form the manager docks to.
		/// </summary>
		internal void ShowMiniToolbarWindow(MiniToolbarWindow window, bool measureFromMouse)
		{
			if (window == null || window.IsDisposed)
				return;

			if (measureFromMouse)
				window.ZeroDistance = ToolbarsManagerUtilities.CalculateDistanceFromRect(window.Bounds, Cursor.Position);

			Control container = this.toolbarsManager != null ? this.toolbarsManager.DockWithinContainer : null;
			Form owner = container != null ? container.FindForm() : null;

			if (owner != null && window.Owner != owner)
				window.Owner = owner;

			if (!window.Visible)
				window.Show();
		}

		/// <summary>
		/// Opens the designer of the mini toolbar.
		/// </summary>
		internal void ShowDesigner()
		{
			MiniToolbarDesigner designer = new MiniToolbarDesigner(this);
			designer.Show();
		}

		internal void HookupTools()
		{
			this.Tools.HookUpTools();
		}

		internal void DisconnectMergedItems()
		{
			this.Tools.DisconnectMergedTools();
		}

		internal void MergeMdiChildToolbar(MiniToolbar childMiniToolbar)
		{
			if (childMiniToolbar != null)
				this.Tools.MergeMdiChildTools(childMiniToolbar.Tools);
		}

		internal override void Initialize(object owner)
		{
			UltraToolbarsManager manager = owner as UltraToolbarsManager;
			if (manager != null)
				this.toolbarsManager = manager;

			base.Initialize(owner);

			if (this.settings != null)
				this.settings.Initialize(this);
		}

		internal override void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
		{
			UltraToolbarsDockArea dockArea = this.DockArea;
			if (dockArea != null)
				dockArea.AccessibilityNotifyClientsInternal(accEvent, childID);
		}

		/// <summary>
		/// Always throws: a manager has one mini toolbar.
		/// </summary>
		internal override UltraToolbarBase Clone()
		{
			throw new NotSupportedException();
		}

		internal override AccessibleObject Navigate(AccessibleNavigation navdir)
		{
			return null;
		}

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || this.ShouldSerializeSettings()
				|| this.autoShow != MiniToolbarAutoShow.None
				|| this.offsetFromContextMenu != DefaultOffsetFromContextMenu;
		}

		public override void Reset()
		{
			if (this.settings != null)
				this.settings.Reset();

			this.AutoShow = MiniToolbarAutoShow.None;
			this.OffsetFromContextMenu = DefaultOffsetFromContextMenu;
			base.Reset();
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if (propChange.Source == this.settings)
			{
				this.NotifyPropChange(PropertyIds.Settings, propChange);
				return;
			}

			base.OnSubObjectPropChanged(propChange);
		}

		protected override void OnDispose()
		{
			if (this.window != null)
			{
				this.window.Dispose();
				this.window = null;
			}

			if (this.settings != null)
			{
				this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.settings.Dispose();
				this.settings = null;
			}

			base.OnDispose();
		}

		#endregion // Methods

		#region MiniToolbarAccessibleObject

		/// <summary>
		/// MSAA object for the mini toolbar.
		/// </summary>
		public class MiniToolbarAccessibleObject : ToolbarAccessibleObject
		{
			/// <summary>
			/// Creates the accessible object of the mini toolbar.
			/// </summary>
			public MiniToolbarAccessibleObject(MiniToolbar miniToolbar)
				: base(miniToolbar)
			{
			}
		}

		#endregion // MiniToolbarAccessibleObject
	}
}
