namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_NumFmt_Chart
	{
		
		private string formatCodeField;
		
		private bool sourceLinkedField;


		public string FormatCode
		{
			get
			{
				return formatCodeField;
			}
			set
			{
				formatCodeField = value;
			}
		}

		public bool SourceLinked
		{
			get
			{
				return sourceLinkedField;
			}
			set
			{
				sourceLinkedField = value;
			}
		}


		internal static void Read(XmlPartManagerBase partManager, out string formatCode, out bool sourceLinked)
		{

			// When an attribute is absent, formatCode stays null and sourceLinked stays false.
			formatCode = default(System.String);
			sourceLinked = default(bool);

			foreach (AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qName = attrVal.AttributeName;

				String attrName = qName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "formatCode":
						formatCode = attrVal.Value;
						break; 
					case "sourceLinked":
						sourceLinked = ST_OnOff.ParseBool(attrVal.Value);
						break; 
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, string formatCode, bool sourceLinked)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");

			System.String outerphstr;
			System.String attrName;


			// formatCode
			if (formatCode != null)
			{
				// A null format code omits the attribute, so Read later gives null back rather
				// than an empty string.
				attrName = "formatCode";
				outerphstr = formatCode;


				partManager.XmlWriteManager.WriteAttribute(attrName, outerphstr);
			}
			
			// sourceLinked

			attrName = "sourceLinked";
			// sourceLinked is always written, even when it is false.
			outerphstr = ST_OnOff.ToString(sourceLinked);


			partManager.XmlWriteManager.WriteAttribute(attrName, outerphstr);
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
