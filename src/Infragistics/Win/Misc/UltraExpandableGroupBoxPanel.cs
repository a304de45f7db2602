using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The panel that fills the content area of an <see cref="UltraExpandableGroupBox"/> and holds its child
	/// controls, so that collapsing the group box hides them all at once.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class UltraExpandableGroupBoxPanel : Panel
	{
		/// <summary>
		/// Initializes a new panel with a transparent back colour, so the group box's content area shows through.
		/// </summary>
		public UltraExpandableGroupBoxPanel()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.BackColor = Color.Transparent;
		}
	}
}
