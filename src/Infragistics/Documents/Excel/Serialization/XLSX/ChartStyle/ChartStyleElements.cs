/*
 * Defines the chart style element names as constants, each formed by appending a slash and a local
 * name to the chartStyle namespace URI. Writers such as CT_ColorStyleVariation.Save and
 * CT_StyleColor.Save pass these composite names, so one string identifies both the namespace and
 * the element.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	#region ChartStyleElements Class

	internal class ChartStyleElements
	{
		#region Constants

		/// <summary>
		/// Every element constant below is built from this value, so changing it changes all of
		/// them together.
		/// </summary>
		internal const string Namespace = "http://schemas.microsoft.com/office/drawing/2012/chartStyle";

		/// <summary>
		/// Concatenation of two constants is evaluated at compile time, so these stay true
		/// constants usable in switch cases and attribute arguments. For example, variation is this
		/// namespace followed by "/variation".
		/// </summary>
		internal const string axisTitle = Namespace + "/axisTitle";
		internal const string bodyPr = Namespace + "/bodyPr";
		internal const string categoryAxis = Namespace + "/categoryAxis";
		internal const string chartArea = Namespace + "/chartArea";
		internal const string chartStyle = Namespace + "/chartStyle";
		internal const string colorStyle = Namespace + "/colorStyle";
		internal const string dataLabel = Namespace + "/dataLabel";
		internal const string dataLabelCallout = Namespace + "/dataLabelCallout";
		internal const string dataPoint = Namespace + "/dataPoint";
		internal const string dataPoint3D = Namespace + "/dataPoint3D";
		internal const string dataPointLine = Namespace + "/dataPointLine";
		internal const string dataPointMarker = Namespace + "/dataPointMarker";
		internal const string dataPointMarkerLayout = Namespace + "/dataPointMarkerLayout";
		internal const string dataPointWireframe = Namespace + "/dataPointWireframe";
		internal const string dataTable = Namespace + "/dataTable";
		internal const string defRPr = Namespace + "/defRPr";
		internal const string downBar = Namespace + "/downBar";
		internal const string dropLine = Namespace + "/dropLine";
		internal const string effectRef = Namespace + "/effectRef";
		internal const string errorBar = Namespace + "/errorBar";
		internal const string extLst = Namespace + "/extLst";
		internal const string fillRef = Namespace + "/fillRef";
		internal const string floor = Namespace + "/floor";
		internal const string fontRef = Namespace + "/fontRef";
		internal const string gridlineMajor = Namespace + "/gridlineMajor";
		internal const string gridlineMinor = Namespace + "/gridlineMinor";
		internal const string hiLoLine = Namespace + "/hiLoLine";
		internal const string leaderLine = Namespace + "/leaderLine";
		internal const string legend = Namespace + "/legend";
		internal const string lineWidthScale = Namespace + "/lineWidthScale";
		internal const string lnRef = Namespace + "/lnRef";
		internal const string plotArea = Namespace + "/plotArea";
		internal const string plotArea3D = Namespace + "/plotArea3D";
		internal const string seriesAxis = Namespace + "/seriesAxis";
		internal const string seriesLine = Namespace + "/seriesLine";
		internal const string spPr = Namespace + "/spPr";
		/// <summary>
		/// styleClr is the element name that CT_StyleColor.Save hands to
		/// ChartStyleUtils.Write_CT_StyleColor.
		/// </summary>
		internal const string styleClr = Namespace + "/styleClr";
		internal const string title = Namespace + "/title";
		internal const string trendline = Namespace + "/trendline";
		internal const string trendlineLabel = Namespace + "/trendlineLabel";
		internal const string upBar = Namespace + "/upBar";
		internal const string valueAxis = Namespace + "/valueAxis";
		/// <summary>
		/// variation is the name that CT_ColorStyleVariation.Save opens with the "cs" prefix.
		/// </summary>
		internal const string variation = Namespace + "/variation";
		internal const string wall = Namespace + "/wall";

		#endregion //Constants
	}

	#endregion //ChartStyleElements Class
}
