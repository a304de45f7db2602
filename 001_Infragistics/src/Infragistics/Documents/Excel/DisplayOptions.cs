using System;

namespace Infragistics.Documents.Excel
{
	// Written from its callers (Worksheet : Sheet, CustomViewDisplayOptions, the .xlsx worksheet part manager): the
	// display options of a worksheet shared by the sheet's own options and a custom view's - the active pane and the
	// selection of each pane.
	public abstract class DisplayOptions : DisplayOptionsBase
	{
		private PaneLocation activePane = PaneLocation.TopLeft;
		private WorksheetSelection selection;

		internal DisplayOptions( Worksheet worksheet )
			: base( worksheet )
		{
		}

		/// <summary>
		/// The pane that has the focus.
		/// </summary>
		internal PaneLocation ActivePane
		{
			get { return this.activePane; }
			set { this.activePane = value; }
		}

		/// <summary>
		/// Whether any pane has a selection.
		/// </summary>
		internal bool HasSelection
		{
			get { return this.selection != null && this.selection.PaneSelections.Count > 0; }
		}

		/// <summary>
		/// The selected cells of each pane.
		/// </summary>
		internal WorksheetSelection Selection
		{
			get
			{
				if ( this.selection == null )
					this.selection = new WorksheetSelection();

				return this.selection;
			}
		}

		internal Worksheet Worksheet
		{
			get { return (Worksheet)this.Sheet; }
		}

		internal override void InitializeFrom( DisplayOptionsBase displayOptionsInternal )
		{
			base.InitializeFrom( displayOptionsInternal );

			DisplayOptions source = displayOptionsInternal as DisplayOptions;
			if ( source == null )
				return;

			this.activePane = source.activePane;
			this.selection = null;
			if ( source.HasSelection )
				this.Selection.InitializeFrom( source.selection );
		}
	}
}
