using System.Windows.Forms;

#region Using directives

using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;
using System.Drawing.Design;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuSideBarUIElement class

	/// <summary>
	/// Element used to represent the side strip of the application menu.
	/// </summary>
	public class ApplicationMenuSideBarUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Only the parent is taken; the side strip has no context of its own.
		/// </summary>
		internal ApplicationMenuSideBarUIElement(UIElement parent)
			: base(parent)
		{ }

		#endregion
			//Constructor

		#region InitAppearance
		
		/// <summary>
		/// Initializes the appearance.
		/// </summary>
		/// <param name="appearance">The appearance instance which is to be initialized.</param>
		/// <param name="requestedProps">The flags identifying which properties are to be initialized.</param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// Since this role does not derive from any other role there is no need to ask it
			// for its appearance if the resolution order indicates that it should be taken into
			// account.
			//

			if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuSideStripGradientDark;
				requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor);
			}

			if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor2) != 0)
			{
				appearance.BackColor2 = Office2007ColorTable.Colors.ApplicationMenuSideStripGradientLight;
				requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor2);
			}

			if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackGradientStyle) != 0)
			{
				// Vertical runs from the dark BackColor at the top to the light BackColor2 at the
				// bottom.
				appearance.BackGradientStyle = GradientStyle.Vertical;
				requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackGradientStyle);
			}
		}
		#endregion //InitAppearance
	}
	#endregion //ApplicationMenuSideBarUIElement class
}
