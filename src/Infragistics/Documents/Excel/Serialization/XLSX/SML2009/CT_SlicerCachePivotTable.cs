/*
 * Holds one pivot table entry of a slicer cache, made of a tab id and a name, and converts it to
 * and from element attributes. Read and Write are static and pass values as arguments, so the
 * caller fills or reads the properties. The tab id is parsed and formatted with the invariant
 * culture both ways, so the text does not depend on the thread's culture.
 */
using System.Globalization;
#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel.Serialization.XLSX;

#endregion // Infragistics Source Cleanup Region


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_SlicerCachePivotTable
	{
		private uint tabIdField;

		private string nameField;

		public uint TabId
		{
			get
			{
				return this.tabIdField;
			}
			set
			{
				this.tabIdField = value;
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

		/// <summary>
		/// A missing tabId reads as 0 and a missing name reads as null. Other attributes are
		/// ignored.
		/// </summary>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out uint tabId, out string name)
		{
			tabId = 0u;
			name = null;
			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue current in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = current.AttributeName;
				string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				string text;
				if ((text = strictQualifiedName) != null)
				{
					if (text == "tabId")
					{
						// uint.Parse throws for text such as "-1" or "4294967296", so a malformed
						// tabId ends the read with an exception.
						tabId = uint.Parse(current.Value, CultureInfo.InvariantCulture);
						continue;
					}
					if (text == "name")
					{
						name = current.Value;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Name is written only when it is not null, but tabId is always written after it. A tab id
		/// of 0 still appears as tabId="0", and 12 becomes "12".
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string name, uint tabId)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
			string attributeValue = null;
			string attributeName = null;
			if (name != null)
			{
				attributeName = "name";
				attributeValue = name;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			attributeName = "tabId";
			attributeValue = tabId.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		}
	}
}
