/*
 * Customizer for the mini toolbar designer, built on InPlaceCustomizer so it keeps that class's
 * key hooks and menu-command handling. It hides designer buttons and ribbon add buttons, and
 * offers new-tool placeholders only to MiniToolbar owners.
 */
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinToolbars.Design
{
    internal class MiniToolbarCustomizer : InPlaceCustomizer
    {
		#region MiniToolbarCustomizer

		public MiniToolbarCustomizer( IUltraToolbarsManagerDesigner designer ) : base(designer)
        {
        }

	    #endregion MiniToolbarCustomizer

		#region ShouldDisplayDesignerButtons

		public override bool ShouldDisplayDesignerButtons
		{
			get { return false; }
		}

	    #endregion ShouldDisplayDesignerButtons

		#region ShouldDisplayNewToolPlaceHolder overridden

		public override bool ShouldDisplayNewToolPlaceHolder(object toolsOwner)
		{
			// Any owner other than a MiniToolbar, null included, gets no placeholder; a
			// MiniToolbar still goes through the base inherited read-only check.
			if (toolsOwner is MiniToolbar == false)
				return false;

			return base.ShouldDisplayNewToolPlaceHolder( toolsOwner );
		}

	    #endregion ShouldDisplayNewToolPlaceHolder overridden

		#region ShouldDisplayRibbonAddButtons

		public override bool ShouldDisplayRibbonAddButtons
		{
			get { return false; }
		}

		#endregion ShouldDisplayRibbonAddButtons
	}
}
