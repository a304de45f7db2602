/*
 * Lists XML attribute local names as string constants, each value spelled exactly like its
 * identifier. Unlike the values in ChartExElements, these carry no namespace.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// Every member is an internal const string, so each value is inlined at its use sites at
	/// compile time, and ordinary string equality against it is case-sensitive.
	/// </summary>
	internal class ChartExAttributes
	{
		/// <summary>
		/// The constants are kept in alphabetical order by name, ignoring case; inserting a new one
		/// in place keeps that order.
		/// </summary>
		internal const string address1 = "address1";
		internal const string adminDistrict1 = "adminDistrict1";
		internal const string adminDistrict2 = "adminDistrict2";
		internal const string align = "align";
		internal const string alignWithMargins = "alignWithMargins";
		internal const string attribution = "attribution";
		internal const string autoUpdate = "autoUpdate";
		/// <summary>
		/// Identifiers match their values exactly, including the one-letter b, l, r and t, so an
		/// identifier alone shows the attribute text.
		/// </summary>
		internal const string b = "b";
		internal const string blackAndWhite = "blackAndWhite";
		internal const string categoryName = "categoryName";
		internal const string connectorLines = "connectorLines";
		internal const string copies = "copies";
		internal const string count = "count";
		internal const string countryRegion = "countryRegion";
		internal const string cultureLanguage = "cultureLanguage";
		internal const string cultureRegion = "cultureRegion";
		internal const string differentFirst = "differentFirst";
		internal const string differentOddEven = "differentOddEven";
		internal const string dir = "dir";
		internal const string draft = "draft";
		internal const string east = "east";
		/// <summary>
		/// entityId, entityName and entityType are attribute names here; ChartExElements has its
		/// own entityType constant, which is namespace-qualified and so is a different string.
		/// </summary>
		internal const string entityId = "entityId";
		internal const string entityName = "entityName";
		internal const string entityType = "entityType";
		internal const string firstPageNumber = "firstPageNumber";
		internal const string footer = "footer";
		internal const string formatCode = "formatCode";
		internal const string formatIdx = "formatIdx";
		internal const string gapWidth = "gapWidth";
		internal const string header = "header";
		internal const string hidden = "hidden";
		internal const string horizontalDpi = "horizontalDpi";
		/// <summary>
		/// id and idx are two different attributes despite the similar spelling; using one constant
		/// in place of the other would match the wrong attribute.
		/// </summary>
		internal const string id = "id";
		internal const string idx = "idx";
		internal const string intervalClosed = "intervalClosed";
		internal const string isoCountryCode = "isoCountryCode";
		internal const string l = "l";
		internal const string latitude = "latitude";
		internal const string layoutId = "layoutId";
		internal const string locality = "locality";
		internal const string longitude = "longitude";
		internal const string majorUnit = "majorUnit";
		internal const string max = "max";
		internal const string meanLine = "meanLine";
		internal const string meanMarker = "meanMarker";
		internal const string min = "min";
		internal const string minorUnit = "minorUnit";
		internal const string name = "name";
		internal const string nonoutliers = "nonoutliers";
		internal const string north = "north";
		internal const string numPoints = "numPoints";
		internal const string orientation = "orientation";
		internal const string outliers = "outliers";
		internal const string overflow = "overflow";
		internal const string overlay = "overlay";
		internal const string ownerIdx = "ownerIdx";
		internal const string paperSize = "paperSize";
		internal const string pcaRings = "pcaRings";
		internal const string polygonId = "polygonId";
		internal const string pos = "pos";
		internal const string postalCode = "postalCode";
		internal const string projectionType = "projectionType";
		internal const string provider = "provider";
		internal const string ptCount = "ptCount";
		internal const string quartileMethod = "quartileMethod";
		internal const string r = "r";
		internal const string seriesName = "seriesName";
		internal const string sourceLinked = "sourceLinked";
		internal const string south = "south";
		internal const string t = "t";
		internal const string type = "type";
		internal const string underflow = "underflow";
		internal const string uniqueId = "uniqueId";
		internal const string unit = "unit";
		internal const string uri = "uri";
		internal const string useFirstPageNumber = "useFirstPageNumber";
		internal const string val = "val";
		/// <summary>
		/// This is distinct from val above; both names are present, so choosing one constant over
		/// the other decides which attribute is matched.
		/// </summary>
		internal const string value = "value";
		internal const string verticalDpi = "verticalDpi";
		internal const string viewedRegionType = "viewedRegionType";
		internal const string west = "west";
	}
}
