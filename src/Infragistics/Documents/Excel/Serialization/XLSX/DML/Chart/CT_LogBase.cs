namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System;
	using System.Globalization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_LogBase
	{
		private double valField;

		public double Val
		{
			get 
			{
				return valField;
			}
			set
			{
				valField = value;
			}
		}

		internal static void Read(XmlPartManagerBase partManager, out double val)
		{
			// Without a val attribute the result stays 0.
			val = default(double);

			foreach (AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qName = attrVal.AttributeName;

				String attrName = qName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "val":
						// Invariant culture makes "10.5" parse the same under any locale.
						// Non-numeric text throws FormatException.
						val = double.Parse(attrVal.Value, CultureInfo.InvariantCulture);
						break; 
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, double val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");

			System.String outerphstr;
			System.String attrName;

			attrName = "val";
			// The "R" format keeps enough digits for the written text to parse back to the same
			// double.
			outerphstr = val.ToString("R", System.Globalization.CultureInfo.InvariantCulture);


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
