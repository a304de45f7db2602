/*
 * Holds a datastore item's id string and its extension list. Read scans the current element's
 * attributes and returns the id, or null when none is present. Write starts an element named
 * elementName and writes id only when it is non-null. ExtLst is only stored and returned; neither
 * static method touches it.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_DatastoreItem
	{
		private CT_ExtensionList extLstField;

		private string idField;

		public CT_DatastoreItem()
		{
		}

       

        public CT_ExtensionList ExtLst
        {
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
        }

        public string Id
        {
			
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
        }
		
		internal static void Read(XmlPartManagerBase partManager, out string id)
		{
            // Null marks a missing id attribute. An id present with empty text comes back as an
            // empty string.
            id = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
					case "id":
						id = attribute.Value;
						break;
                }
            }
            
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, string id)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string tmpValue = null;
			string tmpName = null;
			// An empty string is non-null, so it is still written as an id attribute with empty
			// text; only null omits it.
			if (id != null)
			{
				tmpName = "id";
				tmpValue = id;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
			}
		}
	}
}
