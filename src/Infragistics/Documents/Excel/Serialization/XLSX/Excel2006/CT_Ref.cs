/*
 * Holds the parsed state of one reference element as a plain data object: a string value plus
 * three independent boolean flags, each exposed through a get/set property with no checks or
 * conversion.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.Excel2006
{
    using Infragistics.Documents;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.CalcEngine;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;

    /// <summary>
    /// Fields start at false and null, so a fresh instance reports every flag off and no value
    /// until something assigns them.
    /// </summary>
    internal class CT_Ref
    {
        #region Private Members

        private bool editedField;
        private bool adjustedField;
        private bool adjustField;
        private string valueField;

        #endregion // Private Members						        

        #region Public Methods
        #region Properties

		public bool Edited
		{
			get
			{
				return editedField;
			}
			set
			{
				editedField = value;
			}
		}

		public bool Adjusted
		{
			get
			{
				return adjustedField;
			}
			set
			{
				adjustedField = value;
			}
		}

		public bool Adjust
		{
			get
			{
				return adjustField;
			}
			set
			{
				adjustField = value;
			}
		}

		/// <summary>
		/// Returned exactly as stored, with no trimming or validation; null means nothing was
		/// assigned.
		/// </summary>
		public string Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}

		#endregion Properties
		#endregion Public Methods
    }
}
