/*
 * Holds the name of a source connection, the type CT_CacheSourceExt.SourceConnection stores. Read
 * returns the name attribute of the reader's current element, or null when it is absent. Write
 * starts an element named elementName and adds name when it is non-null.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_SourceConnection
	{
	    private string nameField;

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
            // Null stands for a missing name attribute. If name appeared twice, the later value
            // would win.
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
			// Null omits the attribute; any other string, empty included, is written unchanged.
			if (name != null)
			{
				tmpName = "name";
				tmpValue = name;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
			}
		}
    }
}
