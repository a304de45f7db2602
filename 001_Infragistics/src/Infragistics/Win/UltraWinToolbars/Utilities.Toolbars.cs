using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win
{
	internal partial class Utilities
	{
		/// <summary>
		/// Whether <paramref name="form"/> counts as active for a toolbars manager: the active form is the form, its
		/// active MDI child or a form it owns, or one of the manager's <paramref name="floatingWindows"/> (a floating
		/// toolbar's window, null for none), or a form such a window owns.
		/// </summary>
		internal static bool IsFormOrOwnedFormActive( Form form, IList<FloatingToolbarWindowBase> floatingWindows )
		{
			if ( IsFormOrOwnedFormActive( form, (Form)null ) )
				return true;

			if ( null == form || null == floatingWindows )
				return false;

			Form active = ActiveForm;

			for ( Form candidate = active; null != candidate; candidate = candidate.Owner )
			{
				foreach ( FloatingToolbarWindowBase window in floatingWindows )
				{
					if ( window == candidate )
						return true;
				}
			}

			return false;
		}
	}
}
