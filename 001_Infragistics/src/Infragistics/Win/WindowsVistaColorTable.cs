using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the WindowsVista display style (neutral system colours).
	/// </summary>
	public class WindowsVistaColorTable : MicrosoftColorTable
	{
		private static readonly WindowsVistaColorTable colors = new WindowsVistaColorTable();

		private WindowsVistaColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static WindowsVistaColorTable Colors
		{
			get { return colors; }
		}
	}
}
