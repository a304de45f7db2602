using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A list tool that lists the MDI child forms of the form the manager docks to, the active one
	/// checked; clicking one activates it.
	/// </summary>
	[Serializable]
	public class MdiWindowListTool : ListTool
	{
		/// <summary>
		/// Creates an MDI window list tool with the key.
		/// </summary>
		public MdiWindowListTool(string key)
			: base(key)
		{
			this.DisplayCheckmark = true;
		}

		/// <summary>
		/// Creates the tool from its serialized values.
		/// </summary>
		protected MdiWindowListTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			MdiWindowListTool newTool = new MdiWindowListTool(this.Key);
			newTool.InitializeFrom(this, cloneNewInstance);
			return newTool;
		}

		/// <summary>
		/// One item for each visible MDI child, numbered for its mnemonic.
		/// </summary>
		protected override void RefreshListToolItems()
		{
			this.ListToolItems.ClearHelper(false);

			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			Form mdiParent = toolbarsManager != null ? toolbarsManager.DockWithinContainer as Form : null;

			if (mdiParent == null || !mdiParent.IsMdiContainer)
				return;

			Form activeChild = mdiParent.ActiveMdiChild;
			int number = 1;

			foreach (Form child in mdiParent.MdiChildren)
			{
				if (!child.Visible)
					continue;

				ListToolItem item = new ListToolItem("MdiChild" + number, "&" + number + " " + child.Text);
				item.Value = child;
				item.Checked = child == activeChild;
				this.ListToolItems.Add(item);
				number++;
			}
		}

		/// <summary>
		/// Activates the clicked child form, then raises ToolClick.
		/// </summary>
		protected internal override void OnListToolItemClick(ListToolItem item)
		{
			Form child = item.Value as Form;

			if (child != null && !child.IsDisposed)
				child.Activate();

			base.OnListToolItemClick(item);
		}
	}
}
