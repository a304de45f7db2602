using System.ComponentModel;
using System.Drawing.Printing;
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

		/// <summary>
		/// Takes a print copy of the grid's layout and has the grid lay its rows out on pages.
		/// </summary>
		protected override void OnBeginPrint( PrintEventArgs e )
		{
			base.OnBeginPrint( e );

			if ( null == this.grid || e.Cancel )
				return;

			this.grid.PrepareForExport( new UltraGridLayout(), false );
			this.grid.PrintManager.PrintDocument = this;
			this.grid.PrintManager.BeginPrint( this, e );
		}

		/// <summary>
		/// Prints the grid's rows of the page in the page's body.
		/// </summary>
		protected override void OnPrintPageBody( PrintPageEventArgs e )
		{
			base.OnPrintPageBody( e );

			if ( null != this.grid )
				this.grid.PrintManager.PrintPage( this, e );
		}

		/// <summary>
		/// Ends the grid's print job.
		/// </summary>
		protected override void OnEndPrint( PrintEventArgs e )
		{
			if ( null != this.grid )
				this.grid.PrintManager.EndPrint( this, e );

			base.OnEndPrint( e );
		}
	}
}
