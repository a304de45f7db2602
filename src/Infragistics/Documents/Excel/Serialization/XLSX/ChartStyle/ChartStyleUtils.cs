/*
 * Holds the cs namespace prefix and a helper that opens a style color element with its val
 * attribute.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    /// <summary>
    /// The various constants and utility methods used by this package.
    /// </summary>
    internal static class ChartStyleUtils
    {
        #region Constants
        /// <summary>
        /// The namespace prefix.
        /// </summary>
        public const string NamespacePrefix = "cs";
        #endregion // Constants

        /// <summary>
        /// Opens the element under the cs prefix and writes val as its attribute, taking the text
        /// from ToXLSX. It leaves the element open, so the caller must write any children and then
        /// end the element, as the Save overloads do after their Write calls.
        /// </summary>
        public static void Write_CT_StyleColor(XmlPartManagerBase partManager, string elementName, ST_StyleColorVal val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            String value = null, attributeName = null;
            attributeName = "val";
            value = val.ToXLSX();
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);
        }
    }
}
