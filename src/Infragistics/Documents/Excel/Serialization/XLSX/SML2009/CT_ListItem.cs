/*
 * Carries a single string val for a list item. Read returns the val attribute of the reader's
 * current element, or null if it is absent. Write starts an element named elementName and adds val
 * when it is non-null. The instance property is only storage and is not used by either static
 * method.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_ListItem
	{
	    private string valField;	

		public string Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}

		internal static void Read(XmlPartManagerBase partManager, out string val)
		{
            // Null marks a missing val; an attribute present with empty text yields an empty
            // string instead.
            val = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
					case "val":
						val = attribute.Value;
						break;
                }
            }
            
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, string val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string tmpValue = null;
			string tmpName = null;
			// Null skips the attribute; empty text is still written.
			if (val != null)
			{
				tmpName = "val";
				tmpValue = val;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
			}
		}
	}
}
