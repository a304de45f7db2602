using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		private DockAreaSettings dockAreaHorizontal;

		/// <summary>
		/// The settings of the top and bottom dock areas.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DockAreaSettings DockAreaHorizontal
		{
			get
			{
				if (this.dockAreaHorizontal == null)
					this.dockAreaHorizontal = new DockAreaSettings(this);

				return this.dockAreaHorizontal;
			}
		}
	}
}
