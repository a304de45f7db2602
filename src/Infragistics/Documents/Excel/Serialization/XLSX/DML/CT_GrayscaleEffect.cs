/*
 * Represents the DrawingML grayscale effect, which carries no attributes or children here, so the
 * class holds only its type and a ToString that reports the type name.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Xml.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_GrayscaleEffect
    {

        #region Methods
        #region Public

        #region Object Overrides
        /// <summary>
        /// Returns the name of the class
        /// </summary>
        public override string ToString()
        {
            // GetType returns the runtime type, so a derived class would report its own name.
            Type objType = this.GetType();
            if (objType != null)
                return objType.Name;
            else
                return base.ToString();
        }
        #endregion //Object Overrides

        #endregion // Public
        #endregion // Methods
    }
}
