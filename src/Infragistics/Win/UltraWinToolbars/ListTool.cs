using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A tool that stands on a menu for a list of items: the menu shows each of its
	/// <see cref="ListToolItems"/> as an item of its own. A click on an item raises the manager's
	/// ToolClick event with the clicked item.
	/// </summary>
	[Serializable]
	public class ListTool : ToolBase, ISerializable
	{
		private ListToolItemsCollection listToolItems;
		private bool displayCheckmark;
		private ListToolItem selectedItem;

		/// <summary>
		/// Creates a list tool with the key.
		/// </summary>
		public ListTool(string key)
			: base(key)
		{
		}

		/// <summary>
		/// Creates the tool from its serialized values.
		/// </summary>
		protected ListTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "DisplayCheckmark")
					this.displayCheckmark = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), false);
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (this.displayCheckmark)
				info.AddValue("DisplayCheckmark", true);
		}

		#region Properties

		/// <summary>
		/// The items the menu shows in the tool's place.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListToolItemsCollection ListToolItems
		{
			get
			{
				if (this.listToolItems == null)
					this.listToolItems = new ListToolItemsCollection(this);

				return this.listToolItems;
			}
		}

		/// <summary>
		/// Whether the menu shows a checkmark on the checked items.
		/// </summary>
		/// <summary>The item the user clicked last; null until one is clicked.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListToolItem SelectedItem
		{
			get { return this.selectedItem; }
		}

		[LocalizedDescription("LD_ListTool_P_DisplayCheckmark")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(false)]
		public bool DisplayCheckmark
		{
			get { return this.displayCheckmark; }
			set
			{
				if (this.displayCheckmark == value)
					return;

				this.displayCheckmark = value;
				this.CallNotifyPropChange(PropertyIds.Checked);
			}
		}

		public override UIRole UIRoleOnMenus
		{
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.MenuItemButton) : null; }
		}

		public override UIRole UIRoleOnRibbonGroups
		{
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonGroupItemButton) : null; }
		}

		public override UIRole UIRoleOnToolbars
		{
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.ToolbarItemButton) : null; }
		}

		protected override AccessibleRole DefaultAccessibleRole
		{
			get { return AccessibleRole.MenuItem; }
		}

		protected override string DefaultAction
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// The items take the tool's place on menus only.
		/// </summary>
		protected internal override bool IsVisibleOnToolbars
		{
			get { return false; }
		}

		#endregion // Properties

		#region Methods

		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			ListTool newTool = new ListTool(this.Key);
			newTool.InitializeFrom(this, cloneNewInstance);
			return newTool;
		}

		protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			ListTool source = sourceTool as ListTool;
			if (source != null)
				this.displayCheckmark = source.displayCheckmark;
		}

		protected internal override Type GetToolbarUIElementType()
		{
			return typeof(ButtonToolUIElement);
		}

		/// <summary>
		/// Fills the list before a menu shows it; a derived tool lists what it stands for.
		/// </summary>
		protected virtual void RefreshListToolItems()
		{
		}

		/// <summary>
		/// A menu shows one item for each of the list's items.
		/// </summary>
		internal override void AddMenuItems(ToolBase tool, MenuItemsCollection menuItems, MenuItemBase[] oldMenuItems)
		{
			ListTool listTool = (tool.UnderlyingTool ?? tool) as ListTool ?? this;

			listTool.RefreshListToolItems();

			bool first = true;
			foreach (ListToolItem item in listTool.ListToolItems)
			{
				menuItems.Add(new ListToolMenuItem(tool, item, first));
				first = false;
			}
		}

		/// <summary>
		/// Called when an item of the list is clicked: raises the manager's ToolClick event with
		/// the item.
		/// </summary>
		protected internal virtual void OnListToolItemClick(ListToolItem item)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			this.selectedItem = item;

			if (toolbarsManager != null)
				toolbarsManager.FireEvent(ToolbarEventIds.ToolClick, new ToolClickEventArgs(this, item));
		}

		#endregion // Methods
	}
}
