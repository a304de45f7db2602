using System;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel EOF record.
	/// </summary>
	/// <remarks>
	/// <para class="body">End of file.</para>
	/// </remarks>
	internal class EOFRecord : Biff8RecordBase
	{
		#region Properties

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type { get { return BIFF8RecordType.EOF; } }


		/// <summary>
		/// Returns true if the record supports async loading.
		/// </summary>
		public override bool IsAsyncLoadingSupported { get { return true; } }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
		}

		/// <summary>
		/// Loads the serialized object from the byte stream
		/// </summary>
		/// <param name="loadManager"></param>
		/// <returns></returns>
		public override WorkItem LoadAsync(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The top of the context stack tells whether this marks the end of the workbook
			// globals or of a worksheet stream.
			var currentContext = loadManager.ContextStack.Pop();

			Workbook workbook = currentContext as Workbook;
			if (workbook != null)
			{
				// After the globals, formats must be verified before global settings are applied,
				// so the second step is chained after the first.
				return loadManager.VerifyFormatsLoaded().Then(() => loadManager.OnAfterLoadGlobalSettings());
			}
			else
			{
				Worksheet worksheet = currentContext as Worksheet;
				if (worksheet != null)
				{
					worksheet.Shapes.RemoveInvalidShapes();
				}

				// A worksheet stream pushed two further entries under the sheet, and both are
				// removed here so the next sheet starts from the globals context.
				loadManager.ContextStack.Pop();
				loadManager.ContextStack.Pop();
				loadManager.NextWorksheetIndex++;

				// Clear SharedFormulasInCurrentWorksheet to prevent   
				// formulas from resolving improperly
				loadManager.SharedFormulasInCurrentWorksheet.Clear();
				// Pending roots belong to the sheet just finished and are dropped with its shared
				// formulas.
				loadManager.PendingSharedFormulaRoots.Clear();
			} // if else()

			return null;
		}

		/// <summary>
		/// Saves this record to BIFF8 format.
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(Serialization.WorkbookSaveManagerExcel2003 saveManager)
		{
		}

		#endregion // Methods
	}
}
