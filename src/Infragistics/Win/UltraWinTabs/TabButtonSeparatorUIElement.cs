#region Using directives

using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Windows.Forms.Design;
using Infragistics.Win.UltraWinTabs;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Class used to display a separator element on a tab in a VisualStudio2005Toolbox tabstyle
	/// </summary>
	public class TabButtonSeparatorUIElement : Infragistics.Win.UltraWinTabs.TabSeparatorUIElement
	{
		#region Constructors

		/// <summary>
		/// Adds no behaviour of its own; the type exists so the separator on a button tab can be
		/// told apart from the plain tab separator by its type.
		/// </summary>
		public TabButtonSeparatorUIElement( UIElement parent )
			: base( parent )
		{
		}

		#endregion Constructors
    }
}
