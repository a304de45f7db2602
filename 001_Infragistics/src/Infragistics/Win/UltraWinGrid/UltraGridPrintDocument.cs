using System.ComponentModel;
using Infragistics.Win.Printing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A print document for a grid: the grid prints its rows on its pages, with the document's
	/// page sections and colour style.
	/// </summary>
	[ToolboxItem( true )]
	public class UltraGridPrintDocument : UltraPrintDocument
	{
		private UltraGrid grid;

		/// <summary>
		/// Creates the print document.
		/// </summary>
		public UltraGridPrintDocument()
		{
		}

		/// <summary>
		/// Creates the print document in the container.
		/// </summary>
		public UltraGridPrintDocument( IContainer container ) : base( container )
		{
		}

		/// <summary>
		/// The grid the document prints.
		/// </summary>
		[DefaultValue( null )]
		public UltraGrid Grid
		{
			get { return this.grid; }
			set { this.grid = value; }
		}
	}
}
