/*
 * A designer button element that, when clicked, finds the toolbars manager behind its control,
 * gets that manager's designer through the IDesignerHost service, and asks it to show the
 * new-toolbar dialog.
 */
using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	public class NewToolbarButtonUIElement : ToolbarsDesignerButtonUIElement
	{
		//PUBLIC CONSTRUCTOR
		public NewToolbarButtonUIElement( UIElement parent ) : base( parent )
        {
        }
		//END PUBLIC CONSTRUCTOR

        protected override bool ButtonClick()
        {
            UltraToolbarsManager tm = this.ControlElement.UltraControl as UltraToolbarsManager;

            if (tm == null)
                return true;

            IDesignerHost host = tm.InternalGetService( typeof( IDesignerHost ) ) as IDesignerHost;

            IUltraToolbarsManagerDesigner designer = null;

            if ( host != null )
                designer = host.GetDesigner( tm ) as IUltraToolbarsManagerDesigner;

            if (designer != null)
            {
                designer.ShowNewToolbarDialog();
            }
            // True is returned on every path, even when no manager, host or designer was found.
            return true;
        }
    }
}
