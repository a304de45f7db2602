/*
 * Models a pivot-changes element as a holder for a list of CT_PivotChange children, with no
 * attribute handling of its own. The static Read and Write both throw NotSupportedException on
 * every call, so code that serializes this element must never route it through them; the list
 * property is the only working member.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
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
    using System;
    using System.Collections.Generic;

    internal class CT_PivotChanges
    {
        #region Private Members

        
        /// <summary>
        /// Null until assigned; the setter stores the caller's list without copying it.
        /// </summary>
        private List<CT_PivotChange> pivotChangeField;

        #endregion // Private Members						        

        #region Public Methods
        #region Properties

		public List<CT_PivotChange> PivotChange
		{
			get
			{
				return pivotChangeField;
			}
			set
			{
				pivotChangeField = value;
			}
		}

		#endregion Properties
		#endregion Public Methods


        #region Private/Internal Methods		 
		#region Methods
		 
        #region Read
		 internal static void Read(XmlPartManagerBase partManager)
        {
            // Throws unconditionally, before partManager is used, so even a null argument produces
            // this exception.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        #endregion Read
        #region Write
		internal static void Write(XmlPartManagerBase partManager, string elementName)
		{
            // Likewise throws before writing anything, so no start element is ever opened.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}
        #endregion Write 
		#endregion Methods				
		#endregion Private/Internal Methods	
    }
}
