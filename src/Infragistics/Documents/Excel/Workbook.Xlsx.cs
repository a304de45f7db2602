using System.IO;
using System.Runtime.CompilerServices;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The .xlsx files of the workbook are read and written by the .xlsx load and save managers, through the hooks they
	// set (_LoadXLSXFunc, _SaveXLSXFunc, and the preset styles and format hooks of the model) when their types are
	// initialized.
	public partial class Workbook
	{
		private static WorkItem LoadXlsxFile( Workbook workbook, Stream stream, WorkbookLoadOptions loadOptions )
		{
			RuntimeHelpers.RunClassConstructor( typeof( WorkbookLoadManagerExcel2007 ).TypeHandle );
			return Workbook._LoadXLSXFunc( workbook, stream, loadOptions );
		}

		private static WorkItem SaveXlsxFile( Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions )
		{
			RuntimeHelpers.RunClassConstructor( typeof( WorkbookLoadManagerExcel2007 ).TypeHandle );
			RuntimeHelpers.RunClassConstructor( typeof( WorkbookSaveManagerExcel2007 ).TypeHandle );
			return Workbook._SaveXLSXFunc( workbook, stream, saveOptions );
		}

		/// <summary>
		/// Runs the work of a load or save to its end on the calling thread; a fault of the work is thrown.
		/// </summary>
		private static void RunToEnd( WorkItem workItem )
		{
			if ( workItem == null )
				return;

			if ( workItem.IsComplete == false )
				WorkItemScheduler.Synchronous().Execute( workItem );

			workItem.RethrowIfExceptional();
		}
	}
}
