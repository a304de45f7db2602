/*
 * Describes a named slicer style that holds a list of CT_SlicerStyleElement entries. Read takes
 * only the name attribute from the reader's current element and returns null when it is absent.
 * Write starts an element named elementName and writes name when it is non-null. The element list
 * is only stored; the static methods neither read nor write it.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_SlicerStyle
	{
		/// <summary>
		/// Null until assigned; the constructor leaves it unset.
		/// </summary>
		private List<CT_SlicerStyleElement> slicerStyleElementsField;

		private string nameField;

		public CT_SlicerStyle()
		{
		}

        public List<CT_SlicerStyleElement> SlicerStyleElements
        {
			get
			{
				return this.slicerStyleElementsField;
			}
			set
			{
				this.slicerStyleElementsField = value;
			}
        }

        public string Name
        {
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
        }
		
		internal static void Read(XmlPartManagerBase partManager, out string name)
		{
            // Null marks a missing name; other attributes on the element are skipped.
            name = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
					case "name":
						name = attribute.Value;
						break;
                }
            }
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, string name)
        {
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string tmpValue = null;
			string tmpName = null;
			// Empty strings are written; only null omits the name attribute.
			if (name != null)
			{
				tmpName = "name";
				tmpValue = name;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
			}
		}
	}
}
