/*
 * Represents a tuple-items element as a list of plain strings with no attributes of its own. The
 * static Read and Write always throw NotSupportedException, so callers must not invoke them for
 * this element; the TupleItem property is the only usable member, and it holds entries as raw text
 * without checking them.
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

    internal class CT_TupleItems
    {
        #region Private Members

        
        /// <summary>
        /// Null until assigned; the setter keeps the caller's list rather than a copy.
        /// </summary>
        private List<string> tupleItemField;

        #endregion // Private Members						        

        #region Public Methods
        #region Properties

		public List<string> TupleItem
		{
			get
			{
				return tupleItemField;
			}
			set
			{
				tupleItemField = value;
			}
		}

		#endregion Properties
		#endregion Public Methods


        #region Private/Internal Methods		 
		#region Methods
		 
        #region Read
		 internal static void Read(XmlPartManagerBase partManager)
        {
            // Throws on every call, before partManager is touched, so no attribute is ever
            // consumed.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        #endregion Read
        #region Write
		internal static void Write(XmlPartManagerBase partManager, string elementName)
		{
            // Throws before any output, so no element is opened for elementName.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}
        #endregion Write 
		#endregion Methods				
		#endregion Private/Internal Methods	
    }
}
