/*
 * Converts a list-valued attribute to and from a list of strings. Parse delegates to
 * ParseInternal, which hands the text to XmlNamespaceDefinitionBase.ParseList with an identity
 * converter, and ToXLSX delegates to ToXLSXInternal, which joins the items back with single
 * spaces. Items are kept as raw text, and no entry is checked or interpreted.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    using Infragistics.Documents;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.CalcEngine;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal class ST_Sqref
    {
        #region Private Members

        /// <summary>
        /// Null means no list was parsed or assigned; ToXLSX then returns null instead of an empty
        /// string.
        /// </summary>
        List<string> _list;
        #endregion // Private Members						        

        #region Public Methods
        #region Properties

		public System.Collections.Generic.List<string> List
		{
			get
			{
				return _list;
			}
			set
			{
				_list = value;
			}
		}
        #endregion Properties
        #endregion Public Methods

        #region Private/Internal Methods

        #region CLR Object - XML Schema Value Serialization

        #region Parse

        internal static ST_Sqref Parse(string attributeValue)
        {
            return ParseInternal(attributeValue);
        }

        #endregion Parse

        #region String Creation For XLSX (ST_Sqref.ToXLSX())

        internal string ToXLSX()
        {
            return this.ToXLSXInternal();
        }

        #endregion StringRepXlsx

        #endregion CLR Object - XML Schema Value Serialization

        #region CLR Object - String Parse/CLR Object to String

        #region Parse

        internal static ST_Sqref ParseInternal(string attributeValue)
        {
            ST_Sqref thisInstance = new ST_Sqref();

            // String to CLR instance
            List<string> parsedList = XmlNamespaceDefinitionBase.ParseList<string>(attributeValue, s => s);
            // When ParseList returns null, the instance is still returned with List left null, so
            // callers get an object either way.
            if (parsedList != null)
            {
                // Items are copied into a new list sized to the parsed count, so the instance does
                // not share the list that ParseList returned.
                thisInstance.List = new List<string>(parsedList.Count);
                foreach (string parsedListItem in parsedList)
                    thisInstance.List.Add(parsedListItem);
            }

            return thisInstance;
        }

        #endregion Parse

        #region String Creation

        internal string ToXLSXInternal()
        {
            if (this.List == null)
                return null;

            StringBuilder sb = new StringBuilder();
            // An empty list gives lastIndex -1, so the loop never runs and the result is an empty
            // string. For items A1 and B2:C3, lastIndex is 1; A1 is followed by a space because 0
            // < 1, and B2:C3 is not, giving "A1 B2:C3".
            int lastIndex = List.Count - 1;
            for (int i = 0; i <= lastIndex; i++)
            {
                string listItem = List[i];
                sb.Append(listItem);
                if (i < lastIndex)
                    sb.Append(" ");
            }

            return sb.ToString();
        }
        #endregion StringRep

        #endregion CLR Object - String Parse/CLR Object to String

        #endregion Private/Internal Methods		
    }
}
