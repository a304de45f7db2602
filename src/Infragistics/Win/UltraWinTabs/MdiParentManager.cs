using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Finds the components that manage an MDI parent form.
	/// </summary>
	public static class MdiParentManager
	{
		/// <summary>
		/// The tabbed MDI manager among the components of the given MDI parent's container, or null.
		/// </summary>
		public static ITabbedMdiManager GetTabbedMdiManager(Form mdiParent)
		{
			IContainer container = null != mdiParent ? mdiParent.Container : null;

			if (null == container)
				return null;

			foreach (IComponent component in container.Components)
			{
				ITabbedMdiManager manager = component as ITabbedMdiManager;

				if (null != manager)
					return manager;
			}

			return null;
		}
	}
}
