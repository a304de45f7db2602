using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
	using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
	using QualifiedNameInfo = Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo;

	/// <summary>
	/// CT_IntProperty SpreadsheetML
	/// </summary>
	internal class CT_IntProperty
	{
		public CT_IntProperty()
		{
		}
		
		/// <summary>
		/// Gets or sets the Val.
		/// </summary>
		/// <value>a <see langword="int"/> value</value>
		public int Val { get; set; }

		#region Methods
		/// <summary>
		/// val defaults to 0 when the attribute is missing. int.Parse throws on text that is not an
		/// integer or is out of range.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out int val)
		{
			val = 0;

			// iterate through the attributes of the current element
			System.Collections.Generic.List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
			for (int a = 0; a < attributes.Count; a++)
			{
				AttributeValue attribute = attributes[a];
				QualifiedNameInfo attributeName = attribute.AttributeName;
				string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				if (attrName == "val")
				{
					val = int.Parse(
						attribute.Value, 
						global::System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// val is always written, because the model cannot express an absent value. The element is
		/// opened here and closed by the caller.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, int val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string attrVal = null;
			string attrName = null;

			// write the attributes
			attrName = "val";
			attrVal = val.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
		}
		#endregion//Methods

		#region ToString Method

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			Type currentType = this.GetType();
			return currentType != null ? currentType.Name : base.ToString();
		}

		#endregion //ToString Method
	}
}
