namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System;
	using System.Globalization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// One cached string point. Idx comes from the idx attribute through Read, and V arrives
	/// through SetProperty.
	/// </summary>
	internal class CT_StrVal : ISupportSetProperty
	{
		private string vField;
		private uint idxField;


		public string V
		{
			get { return vField; }
			set { vField = value; }
			
		}
	
		public uint Idx
		{
			get { return idxField; }
			set { idxField = value; }
			
		}


		internal static void Read(XmlPartManagerBase partManager, out uint idx)
		{
			// A missing idx attribute gives 0, the first point.
			idx = default(uint);

			foreach (AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qName = attrVal.AttributeName;

				String attrName = qName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "idx":
						// uint.Parse throws on negative or non-numeric text instead of falling
						// back to a default.
						idx = uint.Parse(attrVal.Value, System.Globalization.CultureInfo.InvariantCulture);
						break; 
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, uint idx)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");

			System.String outerphstr;
			System.String attrName;

			
			attrName = "idx";
			outerphstr = idx.ToString(System.Globalization.CultureInfo.InvariantCulture);


			partManager.XmlWriteManager.WriteAttribute(attrName, outerphstr);
		}

		/// <summary>
		/// Sets the internal property.
		/// </summary>
		/// <param name="propId"><see cref="ElementPropertyIds"/> value.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Only V is set here, because idx is an attribute and not an element property.
			switch (propId)
			{
				case ElementPropertyIds.V:
					this.V = value as string;
					break;
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			System.Type type = this.GetType();

			if (type != null)
				return type.Name;

			return base.ToString();
		}
	}
}
