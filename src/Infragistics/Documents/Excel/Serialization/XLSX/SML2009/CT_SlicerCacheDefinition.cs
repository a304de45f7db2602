/*
 * Holds a slicer cache definition's pivot table list, data, extension list, name and source name,
 * and reads or writes only the name and sourceName attributes. Read and Write are static and pass
 * plain values rather than using an instance, so the caller copies results into the properties
 * itself. Read takes the attributes from the part manager's current element, so it must be called
 * while the reader is on the definition element. Write opens an element and adds the two
 * attributes in a fixed order: name, then sourceName.
 */
using System.Collections.Generic;
#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel.Serialization.XLSX;

#endregion // Infragistics Source Cleanup Region


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_SlicerCacheDefinition
	{
		private List<CT_SlicerCachePivotTable> pivotTablesField;

		private CT_SlicerCacheData dataField;

		private object extLstField;

		private string nameField;

		private string sourceNameField;

		public CT_SlicerCacheDefinition()
		{
		}

		public List<CT_SlicerCachePivotTable> PivotTables
		{
			get
			{
				return this.pivotTablesField;
			}
			set
			{
				this.pivotTablesField = value;
			}
		}

		public CT_SlicerCacheData Data
		{
			get
			{
				return this.dataField;
			}
			set
			{
				this.dataField = value;
			}
		}

		public object ExtLst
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

		public string SourceName
		{
			get
			{
				return this.sourceNameField;
			}
			set
			{
				this.sourceNameField = value;
			}
		}

		/// <summary>
		/// Both outputs start as null, so an absent attribute stays null. Any attribute other than
		/// name or sourceName is skipped, and if one occurs twice the last value wins.
		/// </summary>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string name, out string sourceName)
		{
			name = null;
			sourceName = null;
			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue current in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = current.AttributeName;
				// Matching uses the name as converted through the document manager, not the raw
				// attribute name, so the comparisons below see the strict qualified form.
				string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				string text;
				if ((text = strictQualifiedName) != null)
				{
					if (!(text == "name"))
					{
						if (text == "sourceName")
						{
							sourceName = current.Value;
						}
					}
					else
					{
						name = current.Value;
					}
				}
			}
		}

		/// <summary>
		/// A null name or sourceName writes no attribute, so reading the output back gives null
		/// again. An empty string is still written as an attribute.
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string name, string sourceName)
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
			if (sourceName != null)
			{
				attributeName = "sourceName";
				attributeValue = sourceName;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
		}
	}
}
