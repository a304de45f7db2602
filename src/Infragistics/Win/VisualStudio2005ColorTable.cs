using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the VisualStudio2005 display style (neutral system colours).
	/// </summary>
	public class VisualStudio2005ColorTable : MicrosoftColorTable
	{
		private static readonly VisualStudio2005ColorTable colors = new VisualStudio2005ColorTable();

		private VisualStudio2005ColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static VisualStudio2005ColorTable Colors
		{
			get { return colors; }
		}
	}
}
