/*
 * Collects CT_SlicerStyle entries and the name of the default slicer style. Read returns the
 * defaultSlicerStyle attribute of the current element, or null when it is absent. Write starts an
 * element named elementName and adds that attribute when it is non-null. The style list is plain
 * storage that neither static method uses, and nothing here checks that the default name matches
 * an entry in the list.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_SlicerStyles
	{
		/// <summary>
		/// Null until assigned; the constructor does not create it.
		/// </summary>
		private List<CT_SlicerStyle> slicerStyleField;
		/// <summary>
		/// Style name kept as text; it is not resolved to a CT_SlicerStyle.
		/// </summary>
		private string defaultSlicerStyleField;

		public CT_SlicerStyles()
		{
		}

        public List<CT_SlicerStyle> SlicerStyle
        {
            get { return slicerStyleField; }
            set { slicerStyleField = value; }
        }

        public string DefaultSlicerStyle
        {
			get
			{
				return this.defaultSlicerStyleField;
			}
			set
			{
				this.defaultSlicerStyleField = value;
			}
        }

		internal static void Read(XmlPartManagerBase partManager, out string defaultSlicerStyle)
		{
            // Only defaultSlicerStyle is recognised; other attributes are skipped, and a missing
            // one leaves null.
            defaultSlicerStyle = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
					case "defaultSlicerStyle":
						defaultSlicerStyle = attribute.Value;
						break;
                }
            }
            
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, string defaultSlicerStyle)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string tmpValue = null;
			string tmpName = null;
			// An empty name is still written; only null leaves the attribute out.
			if (defaultSlicerStyle != null)
			{
				tmpName = "defaultSlicerStyle";
				tmpValue = defaultSlicerStyle;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
			}
		}
	}
}
