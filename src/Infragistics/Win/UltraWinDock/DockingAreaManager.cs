using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Keeps the docking areas of a registered parent in the order of their priority levels: a docking
	/// area of a higher level docks further out than the controls docked at the same edge below it.
	/// </summary>
	public static class DockingAreaManager
	{
		private static readonly Dictionary<Control, int> registeredParents = new Dictionary<Control, int>();

		/// <summary>
		/// The priority level of the control: its docking area's level, 0 for other controls.
		/// </summary>
		public static int GetPriorityLevel(Control control)
		{
			IDockingArea area = control as IDockingArea;
			return area != null ? area.PriorityLevel : 0;
		}

		/// <summary>
		/// Starts ordering the docking areas added to the parent; a parent may be registered more than once.
		/// </summary>
		public static void RegisterDockingAreaParent(Control parent)
		{
			if (null == parent)
				return;

			int count;
			registeredParents.TryGetValue(parent, out count);
			registeredParents[parent] = count + 1;

			if (count == 0)
				parent.ControlAdded += new ControlEventHandler(OnControlAdded);
		}

		/// <summary>
		/// Undoes one registration of the parent.
		/// </summary>
		public static void UnregisterDockingAreaParent(Control parent)
		{
			int count;
			if (null == parent || !registeredParents.TryGetValue(parent, out count))
				return;

			if (count > 1)
			{
				registeredParents[parent] = count - 1;
				return;
			}

			registeredParents.Remove(parent);
			parent.ControlAdded -= new ControlEventHandler(OnControlAdded);
		}

		private static void OnControlAdded(object sender, ControlEventArgs e)
		{
			Control parent = sender as Control;
			Control added = e.Control;

			if (null == parent || !(added is IDockingArea))
				return;

			// A control later in the collection docks further out: the new area goes before the
			// first control of a higher level, so the higher levels stay outside it.
			int level = GetPriorityLevel(added);
			Control.ControlCollection controls = parent.Controls;

			for (int i = 0; i < controls.Count; i++)
			{
				Control control = controls[i];

				if (control != added && GetPriorityLevel(control) > level)
				{
					int current = controls.GetChildIndex(added);
					if (current > i)
						controls.SetChildIndex(added, i);
					break;
				}
			}
		}
	}
}
