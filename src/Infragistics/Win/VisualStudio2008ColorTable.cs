using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the VisualStudio2008 display style (neutral system colours).
	/// </summary>
	public class VisualStudio2008ColorTable : MicrosoftColorTable
	{
		private static readonly VisualStudio2008ColorTable colors = new VisualStudio2008ColorTable();

		private VisualStudio2008ColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static VisualStudio2008ColorTable Colors
		{
			get { return colors; }
		}
	}
}
