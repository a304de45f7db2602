/*
 * Holds a sparkline group's attributes, colours, date-range formula and sparklines as nullable
 * fields, and converts the attributes to and from XML with two static methods that need no
 * instance. Read walks the attributes of the element the part manager's reader is on and returns
 * each value through an out parameter. Write opens an element and emits the values passed to it.
 * Both methods carry the same seventeen values as the seventeen attribute properties, in different
 * orders: Read's follows the fields, and Write's is alphabetical by attribute name. Neither method
 * touches the colours, F or Sparklines.
 */
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A sparkline group as the x14:sparklineGroup element holds it ([MS-XLSX] CT_SparklineGroup): its attributes, the
	/// colours of its children (colorSeries ... colorLow), the formula of its date range (xm:f) and its sparklines.
	/// An attribute that is absent stays null; the defaults of the schema (lineWeight 0.75, type line,
	/// displayEmptyCellsAs zero, minAxisType and maxAxisType individual, the flags false) are applied by the reader of
	/// the group.
	/// </summary>
	internal class CT_SparklineGroup
	{
		#region Member Variables
		/// <summary>
		/// Null means the attribute was absent. A value here is written back with the "R" format,
		/// so a value read from a file is written again unchanged.
		/// </summary>
		private double? manualMaxField;
		private double? manualMinField;
		private double? lineWeightField;
		/// <summary>
		/// The enum-typed fields keep the member names of the schema. GetEnumAttributeString and
		/// ParseAttributeEnumValue convert between those names and the attribute text.
		/// </summary>
		private ST_SparklineType? typeField;
		private bool? dateAxisField;
		private ST_DispBlanksAs? displayEmptyCellsAsField;
		private bool? markersField;
		private bool? highField;
		private bool? lowField;
		private bool? firstField;
		private bool? lastField;
		private bool? negativeField;
		private bool? displayXAxisField;
		private bool? displayHiddenField;
		private ST_SparklineAxisMinMax? minAxisTypeField;
		private ST_SparklineAxisMinMax? maxAxisTypeField;
		private bool? rightToLeftField;
		/// <summary>
		/// The eight colour fields mirror child elements, not attributes, so Read and Write below
		/// neither fill nor emit them.
		/// </summary>
		private ColorInfo colorSeriesField;
		private ColorInfo colorNegativeField;
		private ColorInfo colorAxisField;
		private ColorInfo colorMarkersField;
		private ColorInfo colorFirstField;
		private ColorInfo colorLastField;
		private ColorInfo colorHighField;
		private ColorInfo colorLowField;
		private string fField;
		/// <summary>
		/// Left null by the constructor, so code that enumerates Sparklines must check for null
		/// first.
		/// </summary>
		private List<CT_Sparkline> sparklinesField;

		#endregion Member Variables

		/// <summary>
		/// Every field starts null, which stands for "attribute or child not present".
		/// </summary>
		public CT_SparklineGroup()
		{
		}

		#region Properties

		/// <summary>
		/// The properties only store and return their field with no checks; for example, a
		/// ManualMin above ManualMax is kept as given.
		/// </summary>
		public double? ManualMax
		{
			get { return this.manualMaxField; }
			set { this.manualMaxField = value; }
		}

		public double? ManualMin
		{
			get { return this.manualMinField; }
			set { this.manualMinField = value; }
		}

		public double? LineWeight
		{
			get { return this.lineWeightField; }
			set { this.lineWeightField = value; }
		}

		public ST_SparklineType? Type
		{
			get { return this.typeField; }
			set { this.typeField = value; }
		}

		public bool? DateAxis
		{
			get { return this.dateAxisField; }
			set { this.dateAxisField = value; }
		}

		public ST_DispBlanksAs? DisplayEmptyCellsAs
		{
			get { return this.displayEmptyCellsAsField; }
			set { this.displayEmptyCellsAsField = value; }
		}

		public bool? Markers
		{
			get { return this.markersField; }
			set { this.markersField = value; }
		}

		public bool? High
		{
			get { return this.highField; }
			set { this.highField = value; }
		}

		public bool? Low
		{
			get { return this.lowField; }
			set { this.lowField = value; }
		}

		public bool? First
		{
			get { return this.firstField; }
			set { this.firstField = value; }
		}

		public bool? Last
		{
			get { return this.lastField; }
			set { this.lastField = value; }
		}

		public bool? Negative
		{
			get { return this.negativeField; }
			set { this.negativeField = value; }
		}

		public bool? DisplayXAxis
		{
			get { return this.displayXAxisField; }
			set { this.displayXAxisField = value; }
		}

		public bool? DisplayHidden
		{
			get { return this.displayHiddenField; }
			set { this.displayHiddenField = value; }
		}

		public ST_SparklineAxisMinMax? MinAxisType
		{
			get { return this.minAxisTypeField; }
			set { this.minAxisTypeField = value; }
		}

		public ST_SparklineAxisMinMax? MaxAxisType
		{
			get { return this.maxAxisTypeField; }
			set { this.maxAxisTypeField = value; }
		}

		public bool? RightToLeft
		{
			get { return this.rightToLeftField; }
			set { this.rightToLeftField = value; }
		}

		public ColorInfo ColorSeries
		{
			get { return this.colorSeriesField; }
			set { this.colorSeriesField = value; }
		}

		public ColorInfo ColorNegative
		{
			get { return this.colorNegativeField; }
			set { this.colorNegativeField = value; }
		}

		public ColorInfo ColorAxis
		{
			get { return this.colorAxisField; }
			set { this.colorAxisField = value; }
		}

		public ColorInfo ColorMarkers
		{
			get { return this.colorMarkersField; }
			set { this.colorMarkersField = value; }
		}

		public ColorInfo ColorFirst
		{
			get { return this.colorFirstField; }
			set { this.colorFirstField = value; }
		}

		public ColorInfo ColorLast
		{
			get { return this.colorLastField; }
			set { this.colorLastField = value; }
		}

		public ColorInfo ColorHigh
		{
			get { return this.colorHighField; }
			set { this.colorHighField = value; }
		}

		public ColorInfo ColorLow
		{
			get { return this.colorLowField; }
			set { this.colorLowField = value; }
		}

		/// <summary>
		/// The formula of the date range of the group (the xm:f child of the group), or null.
		/// </summary>
		public string F
		{
			get { return this.fField; }
			set { this.fField = value; }
		}

		/// <summary>
		/// The sparklines of the sparklines child; null until that element is read.
		/// </summary>
		public List<CT_Sparkline> Sparklines
		{
			get { return this.sparklinesField; }
			set { this.sparklinesField = value; }
		}

		#endregion Properties

		#region Read

		/// <summary>
		/// Reads the attributes of the current sparklineGroup element. Each output starts at null and is set only when its
		/// attribute is present; other attributes are ignored.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager,
			out double? manualMax,
			out double? manualMin,
			out double? lineWeight,
			out ST_SparklineType? type,
			out bool? dateAxis,
			out ST_DispBlanksAs? displayEmptyCellsAs,
			out bool? markers,
			out bool? high,
			out bool? low,
			out bool? first,
			out bool? last,
			out bool? negative,
			out bool? displayXAxis,
			out bool? displayHidden,
			out ST_SparklineAxisMinMax? minAxisType,
			out ST_SparklineAxisMinMax? maxAxisType,
			out bool? rightToLeft)
		{
			// The outputs must be assigned before the method returns. Assigning them null up front
			// is also what leaves an absent attribute null, because the loop below only sets the
			// attributes it finds.
			manualMax = null;
			manualMin = null;
			lineWeight = null;
			type = null;
			dateAxis = null;
			displayEmptyCellsAs = null;
			markers = null;
			high = null;
			low = null;
			first = null;
			last = null;
			negative = null;
			displayXAxis = null;
			displayHidden = null;
			minAxisType = null;
			maxAxisType = null;
			rightToLeft = null;

			// The part manager's reader must already be on the sparklineGroup start element. An
			// attribute that appears twice keeps the value of its last occurrence, because each
			// case simply overwrites its output.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qualifiedName = attribute.AttributeName;
				// The name is matched against bare attribute names. A name that comes back in any
				// other form matches no case and is skipped, as is any unknown attribute.
				switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "manualMax":
						// The invariant culture makes "1.5" parse as 1.5 whatever the thread's
						// culture. Text that is not a number makes double.Parse throw a
						// FormatException, and nothing in this method catches it.
						manualMax = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "manualMin":
						manualMin = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "lineWeight":
						lineWeight = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "type":
						// The schema default "line" is passed as the second argument. The result
						// is stored even when it equals that default, so the attribute is written
						// again on save.
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SparklineType>(attribute.Value, ST_SparklineType.line);
						break;
					case "dateAxis":
						// The boolean attributes go through ST_OnOff.ParseBool, the parser for the
						// schema's on/off type, rather than bool.Parse.
						dateAxis = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "displayEmptyCellsAs":
						displayEmptyCellsAs = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DispBlanksAs>(attribute.Value, ST_DispBlanksAs.zero);
						break;
					case "markers":
						markers = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "high":
						high = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "low":
						low = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "first":
						first = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "last":
						last = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "negative":
						negative = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "displayXAxis":
						displayXAxis = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "displayHidden":
						displayHidden = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "minAxisType":
						// Both axis types pass "individual" as the second argument. Min and max
						// are read independently, so one can be present while the other stays
						// null.
						minAxisType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SparklineAxisMinMax>(attribute.Value, ST_SparklineAxisMinMax.individual);
						break;
					case "maxAxisType":
						maxAxisType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SparklineAxisMinMax>(attribute.Value, ST_SparklineAxisMinMax.individual);
						break;
					case "rightToLeft":
						rightToLeft = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		#endregion Read

		#region Write

		/// <summary>
		/// Opens a sparklineGroup element and writes the attributes that are not null. The element is left open: the
		/// caller writes the colours, the date range and the sparklines and then ends it.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName,
			bool? dateAxis,
			ST_DispBlanksAs? displayEmptyCellsAs,
			bool? displayHidden,
			bool? displayXAxis,
			bool? first,
			bool? high,
			bool? last,
			double? lineWeight,
			bool? low,
			double? manualMax,
			double? manualMin,
			bool? markers,
			ST_SparklineAxisMinMax? maxAxisType,
			ST_SparklineAxisMinMax? minAxisType,
			bool? negative,
			bool? rightToLeft,
			ST_SparklineType? type)
		{
			// The caller supplies the element name, and the element is left open so that its
			// children can follow the attributes.
			partManager.XmlWriteManager.WriteStartElement(elementName);

			// Every attribute is written only when its value is non-null. Values that Read
			// returned as null are therefore omitted again, which keeps absent attributes absent
			// across a read-write round trip. The parameters are positional and many share the
			// type bool?, so callers must follow this alphabetical order. Swapping, for example,
			// first and high still compiles and writes each value under the other's name.
			if (dateAxis != null)
				partManager.XmlWriteManager.WriteAttribute("dateAxis", ST_OnOff.ToString(dateAxis.Value));
			if (displayEmptyCellsAs != null)
				partManager.XmlWriteManager.WriteAttribute("displayEmptyCellsAs", XmlNamespaceDefinitionBase.GetEnumAttributeString(displayEmptyCellsAs.Value));
			if (displayHidden != null)
				partManager.XmlWriteManager.WriteAttribute("displayHidden", ST_OnOff.ToString(displayHidden.Value));
			if (displayXAxis != null)
				partManager.XmlWriteManager.WriteAttribute("displayXAxis", ST_OnOff.ToString(displayXAxis.Value));
			if (first != null)
				partManager.XmlWriteManager.WriteAttribute("first", ST_OnOff.ToString(first.Value));
			if (high != null)
				partManager.XmlWriteManager.WriteAttribute("high", ST_OnOff.ToString(high.Value));
			if (last != null)
				partManager.XmlWriteManager.WriteAttribute("last", ST_OnOff.ToString(last.Value));
			if (lineWeight != null)
				partManager.XmlWriteManager.WriteAttribute("lineWeight", lineWeight.Value.ToString("R", CultureInfo.InvariantCulture));
			if (low != null)
				partManager.XmlWriteManager.WriteAttribute("low", ST_OnOff.ToString(low.Value));
			if (manualMax != null)
				partManager.XmlWriteManager.WriteAttribute("manualMax", manualMax.Value.ToString("R", CultureInfo.InvariantCulture));
			if (manualMin != null)
				partManager.XmlWriteManager.WriteAttribute("manualMin", manualMin.Value.ToString("R", CultureInfo.InvariantCulture));
			if (markers != null)
				partManager.XmlWriteManager.WriteAttribute("markers", ST_OnOff.ToString(markers.Value));
			if (maxAxisType != null)
				partManager.XmlWriteManager.WriteAttribute("maxAxisType", XmlNamespaceDefinitionBase.GetEnumAttributeString(maxAxisType.Value));
			if (minAxisType != null)
				partManager.XmlWriteManager.WriteAttribute("minAxisType", XmlNamespaceDefinitionBase.GetEnumAttributeString(minAxisType.Value));
			if (negative != null)
				partManager.XmlWriteManager.WriteAttribute("negative", ST_OnOff.ToString(negative.Value));
			if (rightToLeft != null)
				partManager.XmlWriteManager.WriteAttribute("rightToLeft", ST_OnOff.ToString(rightToLeft.Value));
			// The type attribute comes last only because of the alphabetical order. Like the
			// others, it is omitted when null rather than written as "line".
			if (type != null)
				partManager.XmlWriteManager.WriteAttribute("type", XmlNamespaceDefinitionBase.GetEnumAttributeString(type.Value));
		}

		#endregion Write
	}
}
