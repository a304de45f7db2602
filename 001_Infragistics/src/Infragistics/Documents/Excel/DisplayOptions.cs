using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The display options of a worksheet: the base of the worksheet's own options (<see cref="WorksheetDisplayOptions"/>)
	/// and of the options a custom view saves for it.
	/// </summary>
	public abstract class DisplayOptions : DisplayOptionsBase
	{
		internal DisplayOptions( Worksheet worksheet )
			: base( worksheet )
		{
		}

		/// <summary>
		/// The worksheet the options belong to.
		/// </summary>
		internal Worksheet Worksheet
		{
			get { return (Worksheet)this.Sheet; }
		}
	}
}
