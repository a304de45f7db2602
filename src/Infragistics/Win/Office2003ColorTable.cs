using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the Office2003 display style (neutral system colours).
	/// </summary>
	public class Office2003ColorTable : MicrosoftColorTable
	{
		private static readonly Office2003ColorTable colors = new Office2003ColorTable();

		private Office2003ColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static Office2003ColorTable Colors
		{
			get { return colors; }
		}
	}
}
