using System;
using System.Drawing;

namespace Infragistics.Win
{
	public partial class DrawUtility
	{
		/// <summary>
		/// Draws the rounded borders of a Windows Vista toolbar button in its appearance's colours: the outer
		/// border as a gradient from <see cref="AppearanceData.BorderColor"/> to <see cref="AppearanceData.BorderColor2"/>,
		/// the inner one in <see cref="AppearanceData.BorderColor3DBase"/>.
		/// </summary>
		public static void DrawWindowsVistaToolbarButtonBorders( ref UIElementDrawParams drawParams, Corners corners )
		{
			AppearanceData appearance = drawParams.AppearanceData;

			Color outer = appearance.BorderColor.IsEmpty ? SystemColors.ControlDark : appearance.BorderColor;
			Color outer2 = appearance.BorderColor2.IsEmpty ? outer : appearance.BorderColor2;
			Color inner = appearance.BorderColor3DBase.IsEmpty ? Color.Transparent : appearance.BorderColor3DBase;

			DrawOffice2007RibbonButtonBorders( ref drawParams, corners, outer, outer2, inner );
		}
	}
}
