using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Settings of a toolbars manager's dock areas of one orientation (<see cref="UltraToolbarsManager.DockAreaHorizontal"/>).
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DockAreaSettings
	{
		private readonly UltraToolbarsManager manager;
		private Padding borders = Padding.Empty;

		internal DockAreaSettings(UltraToolbarsManager manager)
		{
			this.manager = manager;
		}

		/// <summary>
		/// The space a dock area leaves around its rows of toolbars.
		/// </summary>
		public Padding Borders
		{
			get { return this.borders; }
			set
			{
				if (this.borders == value)
					return;

				this.borders = value;

				foreach (UltraToolbarsDockArea dockArea in this.manager.GetDockAreas())
				{
					if (dockArea == null)
						continue;

					dockArea.RefreshDockAreaSize();
					dockArea.DirtyChildElements();
				}
			}
		}
	}
}
