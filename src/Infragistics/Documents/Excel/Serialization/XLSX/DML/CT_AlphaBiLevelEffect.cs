using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using NameSpace = Infragistics.Documents.Excel.XLSXConstants.NameSpace;
    using AttributeName = Infragistics.Documents.Excel.Serialization.XLSX.StructureNames.AttributeName;

    /// <summary>
    /// This class serializes the alphaBinLevel element which is used to specify a bi-level (that is, all alpha values are binary) transformation effect to an alpha color value in the DrawingML layer.
    /// </summary>
    internal class CT_AlphaBiLevelEffect
    {
        #region Private Members

        /// <summary>
        /// This is a non-nullable int, so a threshold of zero cannot be told apart from one that
        /// was never set.
        /// </summary>
        private int threshField;

        #endregion // Private Members
        #region Public Members

        /// <summary>
        /// Gets/sets the threshold alpha value used to determine the cutoff point for the transformation on the input color.
        /// </summary>
        public int Thresh
        {
            get { return threshField; }
            set { threshField = value; }
        }

        #endregion // Public Members

        #region Internal Methods

        // Reads the attributes.
		//
        internal static void Read(XmlPartManagerBase partManager, out int thresh)
        {
            thresh = 0;

            // No child elements.
            foreach (var att in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case AttributeName.Thresh:
                        thresh = int.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;


                }
            }
        }

        /// <summary>
        /// thresh is always written, so a missing attribute is written back as thresh="0". The
        /// element is left open for the caller to close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, int thresh)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NameSpace.DrawingML);

            string strValue = null;
            string strAttrName = null;

            // No child elements.

            strAttrName = AttributeName.Thresh;
            // Formatting uses the invariant culture so the output stays culture-independent and
            // can be read back by Read.
            strValue = thresh.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);

            
        }

        #endregion // Internal Methods


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type objType = this.GetType();
            return objType != null ? objType.Name : base.ToString();
        }
    }
}
