/*
 * Holds a table's properties, column grid and rows. The two lists are plain properties with no
 * setup, so each stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Inner content class for CT_Table.
	/// </summary>
	internal partial class CT_Table : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        #region Private Member Variables

		private CT_TableProperties tblPrField;		

		private List<CT_TableCol> tblGridField;		

		private List<CT_TableRow> trField;

        #endregion //Private Member Variables

        #region Properties

		public CT_TableProperties TblPr
		{
			get
			{
				return this.tblPrField;
			}
			set
			{
				this.tblPrField = value;
			}
		}

		public List<CT_TableCol> TblGrid
		{
			get
			{
				return this.tblGridField;
			}
			set
			{
				this.tblGridField = value;
			}
		}

		/// <summary>
		/// Rows and grid columns are separate lists, and this class does not tie their lengths
		/// together.
		/// </summary>
		public List<CT_TableRow> Tr
		{
			get
			{
				return this.trField;
			}
			set
			{
				this.trField = value;
			}
		}
        #endregion //Properties		
		
		
		public override string ToString()
		{
			Type type = this.GetType();
			return type is null ? base.ToString() : type.Name;
		}

	}
}
