using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the ScenicRibbon display style (neutral system colours).
	/// </summary>
	public class ScenicRibbonColorTable : MicrosoftColorTable
	{
		private static readonly ScenicRibbonColorTable colors = new ScenicRibbonColorTable();

		private ScenicRibbonColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static ScenicRibbonColorTable Colors
		{
			get { return colors; }
		}
	}
}
