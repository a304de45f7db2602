namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The Office 2013 chart namespace ([MS-ODRAWXML] 2.5, prefix c15): the chart extensions of data labels and series
	/// (data label ranges, leader lines, filtered series). The namespace has one URI for both conformance classes.
	/// </summary>
	internal sealed class DrawingMLChart2012 : XmlNamespaceDefinitionBase
	{
		internal const string Namespace = "http://schemas.microsoft.com/office/drawing/2012/chart";
		internal const string _NamespacePrefix = "c15";

		public static readonly DrawingMLChart2012 Instance = new DrawingMLChart2012();

		private DrawingMLChart2012()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return Namespace;
		}
	}
}
