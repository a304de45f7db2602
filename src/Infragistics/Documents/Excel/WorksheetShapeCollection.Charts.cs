using System;
using System.Drawing;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel
{
	public partial class WorksheetShapeCollection
	{
		/// <summary>
		/// Adds a chart of the type: on a worksheet at the bounds (in twips), on a chartsheet filling the sheet. The
		/// chart gets the defaults of its type; the initializer, when given, sets it up further before it is added.
		/// </summary>
		public WorksheetChart AddChart( ChartType chartType, Rectangle boundsInTwips, Action<WorksheetChart> initializer )
		{
			Sheet sheet = _owner as Sheet;
			WorksheetChart chart = new WorksheetChart();

			chart.BeginInitialize( sheet );

			try
			{
				chart.ChartType = chartType;
				chart.InitializeDefaultValues();

				if ( initializer != null )
					initializer( chart );
			}
			finally
			{
				chart.EndInitialize();
			}

			Worksheet worksheet = sheet as Worksheet;
			if ( worksheet != null )
				chart.SetBoundsInTwips( worksheet, boundsInTwips );

			this.Add( chart );
			return chart;
		}
	}
}
