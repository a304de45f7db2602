/*
 * In-place customizer for design-time toolbar dragging. It keeps every behavior of
 * InPlaceCustomizerBase except two switches: it never shows the ribbon add buttons and never
 * allows tool customization.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;


namespace Infragistics.Win.UltraWinToolbars.Design
{
    internal class DesignTimeToolbarDragCustomizer : InPlaceCustomizerBase
    {
		#region DesignTimeToolbarDragCustomizer

		internal DesignTimeToolbarDragCustomizer( IUltraToolbarsManagerDesigner designer ) : base(designer)
		{
		}

		#endregion DesignTimeToolbarDragCustomizer 

		#region ShouldDisplayRibbonAddButtons

		public override bool ShouldDisplayRibbonAddButtons
		{
			get { return false; }
		}

		#endregion ShouldDisplayRibbonAddButtons

		#region AllowToolCustomization

		public override bool AllowToolCustomization
		{
			get { return false; }
		}

		#endregion AllowToolCustomization
    }
}
