/*
 * Holds three independent anchor slots: two-cell, one-cell and absolute. They are auto-properties
 * that start null, and nothing here makes them exclusive, so any combination may be set and
 * callers must check each one for null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Xml.Schema;

using ex = Infragistics.Documents.Excel;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.SpreadsheetDrawing
{
	internal class EG_Anchor_SpreadsheetDrawing
	{
        #region Constructor

        public EG_Anchor_SpreadsheetDrawing()
        {

        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Plain auto-properties with no validation. Setting one leaves the others unchanged.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Excel.CT_TwoCellAnchor TwoCellAnchor { get; set; }
        public Infragistics.Documents.OfficeOpenXml.Excel.CT_OneCellAnchor OneCellAnchor { get; set; }
        public Infragistics.Documents.OfficeOpenXml.Excel.CT_AbsoluteAnchor AbsoluteAnchor { get; set; }
        #endregion // Properties
    }
}
