/*
 * Builds the namespace-qualified names of chartex XML elements as string constants. Each is formed
 * by appending a slash and a local name to the Namespace constant. Because only constants are
 * concatenated, every value is computed at compile time, and one string carries both the namespace
 * and the local name.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class ChartExElements
	{
		/// <summary>
		/// Every other constant in the class starts with this exact text, so changing it changes
		/// all of them at once.
		/// </summary>
		internal const string Namespace = @"http://schemas.microsoft.com/office/drawing/2014/chartex";

		/// <summary>
		/// Example: address becomes the Namespace text followed by /address. No local name contains
		/// a slash, so the last slash always separates the namespace from the local name.
		/// </summary>
		internal const string address = Namespace + @"/address";
		internal const string aggregation = Namespace + @"/aggregation";
		/// <summary>
		/// autoUpdate, entityType, idx, max and min also appear in ChartExAttributes, but there as
		/// bare local names. The two sets cannot be swapped, because these values include the
		/// namespace.
		/// </summary>
		internal const string autoUpdate = Namespace + @"/autoUpdate";
		internal const string axis = Namespace + @"/axis";
		internal const string axisId = Namespace + @"/axisId";
		internal const string binary = Namespace + @"/binary";
		internal const string binCount = Namespace + @"/binCount";
		internal const string binning = Namespace + @"/binning";
		internal const string binSize = Namespace + @"/binSize";
		internal const string catScaling = Namespace + @"/catScaling";
		internal const string chart = Namespace + @"/chart";
		internal const string chartData = Namespace + @"/chartData";
		internal const string chartSpace = Namespace + @"/chartSpace";
		internal const string clear = Namespace + @"/clear";
		internal const string clrMapOvr = Namespace + @"/clrMapOvr";
		internal const string copyright = Namespace + @"/copyright";
		internal const string copyrights = Namespace + @"/copyrights";
		internal const string data = Namespace + @"/data";
		internal const string dataId = Namespace + @"/dataId";
		/// <summary>
		/// dataLabel is a prefix of both dataLabelHidden and dataLabels, so a starts-with test on
		/// it would also match the other two; compare whole values.
		/// </summary>
		internal const string dataLabel = Namespace + @"/dataLabel";
		internal const string dataLabelHidden = Namespace + @"/dataLabelHidden";
		internal const string dataLabels = Namespace + @"/dataLabels";
		internal const string dataPt = Namespace + @"/dataPt";
		internal const string entityType = Namespace + @"/entityType";
		internal const string evenFooter = Namespace + @"/evenFooter";
		internal const string evenHeader = Namespace + @"/evenHeader";
		/// <summary>
		/// ext, externalData, extLst and extremeValue share the same leading letters, so the same
		/// whole-value comparison applies to them.
		/// </summary>
		internal const string ext = Namespace + @"/ext";
		internal const string externalData = Namespace + @"/externalData";
		internal const string extLst = Namespace + @"/extLst";
		internal const string extremeValue = Namespace + @"/extremeValue";
		internal const string f = Namespace + @"/f";
		internal const string firstFooter = Namespace + @"/firstFooter";
		internal const string firstHeader = Namespace + @"/firstHeader";
		internal const string fmtOvr = Namespace + @"/fmtOvr";
		internal const string fmtOvrs = Namespace + @"/fmtOvrs";
		internal const string geoCache = Namespace + @"/geoCache";
		internal const string geoChildEntities = Namespace + @"/geoChildEntities";
		/// <summary>
		/// Most geo query constants come in sets of three: a query, a result and a results name.
		/// One example is geoChildEntitiesQuery, geoChildEntitiesQueryResult and
		/// geoChildEntitiesQueryResults.
		/// </summary>
		internal const string geoChildEntitiesQuery = Namespace + @"/geoChildEntitiesQuery";
		internal const string geoChildEntitiesQueryResult = Namespace + @"/geoChildEntitiesQueryResult";
		internal const string geoChildEntitiesQueryResults = Namespace + @"/geoChildEntitiesQueryResults";
		internal const string geoChildTypes = Namespace + @"/geoChildTypes";
		internal const string geoData = Namespace + @"/geoData";
		internal const string geoDataEntityQuery = Namespace + @"/geoDataEntityQuery";
		internal const string geoDataEntityQueryResult = Namespace + @"/geoDataEntityQueryResult";
		internal const string geoDataEntityQueryResults = Namespace + @"/geoDataEntityQueryResults";
		internal const string geoDataPointQuery = Namespace + @"/geoDataPointQuery";
		internal const string geoDataPointToEntityQuery = Namespace + @"/geoDataPointToEntityQuery";
		internal const string geoDataPointToEntityQueryResult = Namespace + @"/geoDataPointToEntityQueryResult";
		internal const string geoDataPointToEntityQueryResults = Namespace + @"/geoDataPointToEntityQueryResults";
		internal const string geography = Namespace + @"/geography";
		internal const string geoHierarchyEntity = Namespace + @"/geoHierarchyEntity";
		internal const string geoLocation = Namespace + @"/geoLocation";
		internal const string geoLocationQuery = Namespace + @"/geoLocationQuery";
		internal const string geoLocationQueryResult = Namespace + @"/geoLocationQueryResult";
		internal const string geoLocationQueryResults = Namespace + @"/geoLocationQueryResults";
		internal const string geoLocations = Namespace + @"/geoLocations";
		internal const string geoPolygon = Namespace + @"/geoPolygon";
		internal const string geoPolygons = Namespace + @"/geoPolygons";
		/// <summary>
		/// Besides headerFooter, there are six header and footer names, each with its own constant:
		/// evenHeader, evenFooter, firstHeader, firstFooter, oddHeader and oddFooter.
		/// </summary>
		internal const string headerFooter = Namespace + @"/headerFooter";
		internal const string idx = Namespace + @"/idx";
		internal const string layoutPr = Namespace + @"/layoutPr";
		internal const string legend = Namespace + @"/legend";
		internal const string lvl = Namespace + @"/lvl";
		internal const string majorGridlines = Namespace + @"/majorGridlines";
		internal const string majorTickMarks = Namespace + @"/majorTickMarks";
		/// <summary>
		/// max, mid and min each have a matching Color constant: maxColor, midColor and minColor.
		/// </summary>
		internal const string max = Namespace + @"/max";
		internal const string maxColor = Namespace + @"/maxColor";
		internal const string mid = Namespace + @"/mid";
		internal const string midColor = Namespace + @"/midColor";
		internal const string min = Namespace + @"/min";
		internal const string minColor = Namespace + @"/minColor";
		internal const string minorGridlines = Namespace + @"/minorGridlines";
		internal const string minorTickMarks = Namespace + @"/minorTickMarks";
		internal const string number = Namespace + @"/number";
		internal const string nf = Namespace + @"/nf";
		internal const string numDim = Namespace + @"/numDim";
		internal const string numFmt = Namespace + @"/numFmt";
		internal const string oddFooter = Namespace + @"/oddFooter";
		internal const string oddHeader = Namespace + @"/oddHeader";
		internal const string pageMargins = Namespace + @"/pageMargins";
		internal const string pageSetup = Namespace + @"/pageSetup";
		internal const string parentLabelLayout = Namespace + @"/parentLabelLayout";
		internal const string percent = Namespace + @"/percent";
		internal const string plotArea = Namespace + @"/plotArea";
		internal const string plotAreaRegion = Namespace + @"/plotAreaRegion";
		internal const string plotSurface = Namespace + @"/plotSurface";
		internal const string printSettings = Namespace + @"/printSettings";
		internal const string pt = Namespace + @"/pt";
		internal const string regionLabelLayout = Namespace + @"/regionLabelLayout";
		internal const string rich = Namespace + @"/rich";
		internal const string separator = Namespace + @"/separator";
		internal const string series = Namespace + @"/series";
		internal const string spPr = Namespace + @"/spPr";
		internal const string statistics = Namespace + @"/statistics";
		/// <summary>
		/// strDim pairs with numDim above, and valScaling pairs with catScaling; each name needs
		/// its own constant.
		/// </summary>
		internal const string strDim = Namespace + @"/strDim";
		internal const string subtotals = Namespace + @"/subtotals";
		internal const string tickLabels = Namespace + @"/tickLabels";
		internal const string title = Namespace + @"/title";
		internal const string tx = Namespace + @"/tx";
		internal const string txData = Namespace + @"/txData";
		internal const string txPr = Namespace + @"/txPr";
		internal const string units = Namespace + @"/units";
		internal const string unitsLabel = Namespace + @"/unitsLabel";
		internal const string valScaling = Namespace + @"/valScaling";
		/// <summary>
		/// v is a one-letter element name and is a different string from the bare val attribute
		/// name in ChartExAttributes.
		/// </summary>
		internal const string v = Namespace + @"/v";
		internal const string valueColorPositions = Namespace + @"/valueColorPositions";
		internal const string valueColors = Namespace + @"/valueColors";
		/// <summary>
		/// visibility is the last constant; a new element name would follow the same
		/// Namespace-plus-local-name pattern.
		/// </summary>
		internal const string visibility = Namespace + @"/visibility";
	}
}
