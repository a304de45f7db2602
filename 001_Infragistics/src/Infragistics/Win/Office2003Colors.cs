using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The Office 2003 colours by name: the colours of <see cref="Office2003ColorTable.Colors"/>.
	/// </summary>
	internal static class Office2003Colors
	{
		public static Color HighlightMouseDownGradientDark
		{
			get { return Office2003ColorTable.Colors.HighlightMouseDownGradientDark; }
		}

		public static Color HighlightMouseDownGradientLight
		{
			get { return Office2003ColorTable.Colors.HighlightMouseDownGradientLight; }
		}

		public static Color HighlightNotPressedGradientDark
		{
			get { return Office2003ColorTable.Colors.HighlightNotPressedGradientDark; }
		}

		public static Color HighlightNotPressedGradientLight
		{
			get { return Office2003ColorTable.Colors.HighlightNotPressedGradientLight; }
		}

		public static Color HighlightPressedGradientDark
		{
			get { return Office2003ColorTable.Colors.HighlightPressedGradientDark; }
		}

		public static Color HighlightPressedGradientLight
		{
			get { return Office2003ColorTable.Colors.HighlightPressedGradientLight; }
		}

		public static Color PressedGradientDark
		{
			get { return Office2003ColorTable.Colors.PressedGradientDark; }
		}

		public static Color PressedGradientLight
		{
			get { return Office2003ColorTable.Colors.PressedGradientLight; }
		}

		public static Color ToolBorder
		{
			get { return Office2003ColorTable.Colors.ToolBorder; }
		}

		public static Color ToolbarGradientDark
		{
			get { return Office2003ColorTable.Colors.ToolbarGradientDark; }
		}

		public static Color ToolbarGradientLight
		{
			get { return Office2003ColorTable.Colors.ToolbarGradientLight; }
		}
	}
}
