/*
 * Models a slicer-style-elements container as a list of CT_SlicerStyleElement children and nothing
 * more. Both static Read and Write throw NotSupportedException whenever called, so this element's
 * children have to be serialized without going through these two methods; only the list property
 * does any work.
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

    internal class CT_SlicerStyleElements
    {
        #region Private Members

        
        /// <summary>
        /// Starts as null; assigning a list stores that very instance, so later changes to it are
        /// visible here.
        /// </summary>
        private List<CT_SlicerStyleElement> slicerStyleElementField;

        #endregion // Private Members						        

        #region Public Methods
        #region Properties

		public List<CT_SlicerStyleElement> SlicerStyleElement
		{
			get
			{
				return slicerStyleElementField;
			}
			set
			{
				slicerStyleElementField = value;
			}
		}

		#endregion Properties
		#endregion Public Methods


        #region Private/Internal Methods		 
		#region Methods
		 
        #region Read
		 internal static void Read(XmlPartManagerBase partManager)
        {
            // The exception is raised at once, regardless of the partManager passed in, null
            // included.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
        }
        #endregion Read
        #region Write
		internal static void Write(XmlPartManagerBase partManager, string elementName)
		{
            // Nothing is written before the throw, so the output is left without a start element
            // for this name.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}
        #endregion Write 
		#endregion Methods				
		#endregion Private/Internal Methods	
    }
}
