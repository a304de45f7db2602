using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An ui element that is displays a prompt string for the elements displayed in the
	/// associated AppStyling designer dialog.
	/// </summary>
	public class DesignerPromptAreaUIElement : UIElement
	{
		#region Constructor

		internal DesignerPromptAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region InitAppearance

		/// <summary>
		/// Called to initialize the AppearanceData.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			appearance.BackColor = Office2003Colors.OutlookNavPaneCurrentGroupHeaderGradientLight;
			// Each property set here has its flag cleared so the base and later resolution do not
			// overwrite it.
			requestedProps &= ~AppearancePropFlags.BackColor;

			appearance.BackColor2 = Office2003Colors.OutlookNavPaneCurrentGroupHeaderGradientDark;
			requestedProps &= ~AppearancePropFlags.BackColor2;

			appearance.BackGradientStyle = GradientStyle.Vertical;
			requestedProps &= ~AppearancePropFlags.BackGradientStyle;

			appearance.ForeColor = Office2003Colors.OutlookNavPaneCurrentGroupHeaderForecolor;
			requestedProps &= ~AppearancePropFlags.ForeColor;

			appearance.FontData.Name = "Tahoma";
			requestedProps &= ~AppearancePropFlags.FontName;

			// Fixed 10 point Tahoma, independent of the control's font.
			appearance.FontData.SizeInPoints = 10.0f;
			requestedProps &= ~AppearancePropFlags.FontSize;

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Called to position the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// No child elements.
		}

		#endregion // PositionChildElements
	}
}
