/*
 * Holds the parsed state of a sqref-style element: a list of text entries plus four boolean flags,
 * all plain get/set properties with no logic. The list is stored by reference, so if a caller
 * keeps the List it assigned and later changes it, this object reports the change too.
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
    using System.Collections.Generic;

    internal class CT_Sqref
    {
        #region Private Memebers

        /// <summary>
        /// Null until assigned; an empty list and a null list are distinct states, and nothing here
        /// turns one into the other.
        /// </summary>
        private List<string> textField;
        private bool editedField;
        /// <summary>
        /// Like the other flags it defaults to false and is independent of them; setting one never
        /// changes another.
        /// </summary>
        private bool splitField;
        private bool adjustedField;
        private bool adjustField;

        #endregion // Private Memebers						

        #region Public Properties
        #region 1 CT_Sqref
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
        public bool Split
        {
            get
            {
                return splitField;
            }
            set
            {
                splitField = value;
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
        /// The setter stores the given list itself without copying it.
        /// </summary>
        public List<string> Text
        {
            get
            {
                return textField;
            }
            set
            {
                textField = value;
            }
        }
        #endregion 1 CT_Sqref
        #endregion // Public Properties						
    }
}
