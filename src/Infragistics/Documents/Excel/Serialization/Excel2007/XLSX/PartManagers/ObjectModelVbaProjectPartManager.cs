/*
 * Carries a VBA project part through load and save as opaque bytes. Load reads the whole part
 * stream into the workbook's VBAData2007 and returns that object as a completed result. Save
 * writes the same buffer back unchanged, so the project content is never parsed.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// Object model specific part manager for VBA Project.
	/// </summary>
	internal sealed class ObjectModelVbaProjectPartManager : VbaProjectPartManager
	{
		#region Private Constructor

		private ObjectModelVbaProjectPartManager()
		{
		}

		#endregion Private Constructor

		#region Public Static Instance

		public static readonly ObjectModelVbaProjectPartManager Instance = new ObjectModelVbaProjectPartManager();

		#endregion Public Static Instance

		#region Implementation

		#region Public Methods

		#region Load

		public override Infragistics.Documents.Core.WorkItem<object> Load()
		{
			Workbook wb = this.ExcelDocumentManager.Workbook;
			// Reads the whole part stream into one array.
			byte[] data = Infragistics.Documents.Core.Utilities.StreamToArray( base.PartStream );

			wb.VBAData2007 = new BinaryData(data);
			// The BinaryData stored on the workbook is also returned as the load result.
			return WorkItem.FromResult<object>(wb.VBAData2007);
		} 

		#endregion Load

		#region Save

		public override Infragistics.Documents.Core.WorkItem Save(object context)
		{
			Workbook wb = this.ExcelDocumentManager.Workbook;
			
			// VBAData2007 must have been set, by Load or elsewhere, before the part is saved. The
			// full buffer is written.
			base.PartStream.Write( wb.VBAData2007.Buffer, 0, wb.VBAData2007.Buffer.Length );
			return null;
		} 

		#endregion Save

		#endregion Public Methods

		#endregion Implementation

		#region Public Properties

		#region ExcelDocumentManager

		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get
			{
				return GetExcelDocumentManager( this ); 
			}
		} 

		#endregion ExcelDocumentManager

		#endregion Public Properties

		#region Helper Methods

		#region GetExcelDocumentManager

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager( PartManagerBase partManager )
		{
			// This casts to ObjectModelExcelDocumentManager, a different type from the one used by
			// the theme part manager.
			return (ObjectModelExcelDocumentManager)( partManager.DocumentManager );
		} 

		#endregion GetExcelDocumentManager

		#endregion Helper Methods
	}
}
