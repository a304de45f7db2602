using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
		/// <summary>
		/// Scatter style element, read from and written to a single val attribute.
		/// </summary>
		internal  class CT_ScatterStyle
	{
		/// <summary>
		/// DefaultVal is marker, yet Read falls back to none; none and marker both give plain
		/// XYScatter in the chart.
		/// </summary>
		internal  const ST_ScatterStyle DefaultVal = ST_ScatterStyle.marker;
		private  ST_ScatterStyle valField;
		/// <summary>
		/// Creates a new CT_ScatterStyle instance.
		/// </summary>
		public CT_ScatterStyle() {}

		/// <summary>
		/// Gets or sets the value of the val property.
		/// </summary>
		
		public  Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ScatterStyle Val
		{
			get {
				return this.valField;
			}
			set {
				this.valField = value;
			}
		}
		/// <summary>
		/// Reads the element using the specified IPartManager
		/// </summary>
		/// <param name="partManager"></param>
		internal static void Read(XmlPartManagerBase partManager, out Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ScatterStyle val)
		{
			// An element with no val attribute reads as none.
			val = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ScatterStyle.none;
			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					case "val":
						// An unparsable value also falls back to none instead of throwing.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ScatterStyle>(attr.Value, Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ScatterStyle.none);
						break;
				}
			}
		}
		/// <summary>
		/// Writes the element using the specified IPartManager
		/// </summary>
		/// <param name="partManager"></param>
		internal static  void Write(XmlPartManagerBase partManager, string elementName, Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ScatterStyle val)
		{
			// Only the start element and its attribute are written; closing the element is left to
			// the caller.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string attrStr = null;
			string attrName = null;
			attrName = "val";
			attrStr = XmlNamespaceDefinitionBase.GetEnumAttributeString<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ScatterStyle>(val);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrStr);
		}
		/// <summary>
		/// This API supports the product infrastructure and is not intended to be used directly from your code.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			var type = this.GetType();
			return (type != null) ? type.Name : base.ToString();
		}
	}
}
