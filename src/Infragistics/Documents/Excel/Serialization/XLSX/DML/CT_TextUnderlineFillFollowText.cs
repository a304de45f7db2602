/*
 * Defines a type with no fields, attributes or read and write logic; its only member returns the
 * name of the runtime type.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_TextUnderlineFillFollowText
	{

        /// <summary>
        /// Returns the name of the type
        /// </summary>
        public override string ToString()
        {
            // GetType reports the runtime type, so an instance of a derived class yields that
            // class's name rather than CT_TextUnderlineFillFollowText.
            Type type = this.GetType();
            if (null != type)
                return type.Name;
            else
                return base.ToString();
        }
	}
}
