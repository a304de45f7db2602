using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	// Written from its callers (SparklinesDeserializer, SparklinesSerializer, SparklineExtensions.InitializeFrom): a
	// sparkline group as the file has it (x14:sparklineGroup, [MS-XLSX] 2.6.48 CT_SparklineGroup) - its attributes (null
	// when absent: the defaults are the model's), its colours, its date range (xm:f) and its sparklines.
	internal class CT_SparklineGroup
	{
		#region Attribute names

		private const string manualMax_Attribute = "manualMax";
		private const string manualMin_Attribute = "manualMin";
		private const string lineWeight_Attribute = "lineWeight";
		private const string type_Attribute = "type";
		private const string dateAxis_Attribute = "dateAxis";
		private const string displayEmptyCellsAs_Attribute = "displayEmptyCellsAs";
		private const string markers_Attribute = "markers";
		private const string high_Attribute = "high";
		private const string low_Attribute = "low";
		private const string first_Attribute = "first";
		private const string last_Attribute = "last";
		private const string negative_Attribute = "negative";
		private const string displayXAxis_Attribute = "displayXAxis";
		private const string displayHidden_Attribute = "displayHidden";
		private const string minAxisType_Attribute = "minAxisType";
		private const string maxAxisType_Attribute = "maxAxisType";
		private const string rightToLeft_Attribute = "rightToLeft";

		#endregion // Attribute names

		#region Properties

		public double? ManualMax { get; set; }
		public double? ManualMin { get; set; }
		public double? LineWeight { get; set; }
		public ST_SparklineType? Type { get; set; }
		public bool? DateAxis { get; set; }
		public ST_DispBlanksAs? DisplayEmptyCellsAs { get; set; }
		public bool? Markers { get; set; }
		public bool? High { get; set; }
		public bool? Low { get; set; }
		public bool? First { get; set; }
		public bool? Last { get; set; }
		public bool? Negative { get; set; }
		public bool? DisplayXAxis { get; set; }
		public bool? DisplayHidden { get; set; }
		public ST_SparklineAxisMinMax? MinAxisType { get; set; }
		public ST_SparklineAxisMinMax? MaxAxisType { get; set; }
		public bool? RightToLeft { get; set; }

		public ColorInfo ColorSeries { get; set; }
		public ColorInfo ColorNegative { get; set; }
		public ColorInfo ColorAxis { get; set; }
		public ColorInfo ColorMarkers { get; set; }
		public ColorInfo ColorFirst { get; set; }
		public ColorInfo ColorLast { get; set; }
		public ColorInfo ColorHigh { get; set; }
		public ColorInfo ColorLow { get; set; }

		/// <summary>
		/// The formula text of the date range (xm:f); null when the group has none.
		/// </summary>
		public string F { get; set; }

		/// <summary>
		/// The sparklines of the group (set when its sparklines element is read).
		/// </summary>
		public List<CT_Sparkline> Sparklines { get; set; }

		#endregion // Properties

		#region Read

		/// <summary>
		/// The attributes of the current sparklineGroup element; an absent attribute is null.
		/// </summary>
		public static void Read(XmlPartManagerBase partManager,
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
			manualMax = manualMin = lineWeight = null;
			type = null;
			dateAxis = markers = high = low = first = last = negative = displayXAxis = displayHidden = rightToLeft = null;
			displayEmptyCellsAs = null;
			minAxisType = maxAxisType = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string value = attribute.Value;
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case manualMax_Attribute: manualMax = ParseDouble(value); break;
					case manualMin_Attribute: manualMin = ParseDouble(value); break;
					case lineWeight_Attribute: lineWeight = ParseDouble(value); break;
					case type_Attribute: type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(value, ST_SparklineType.line); break;
					case dateAxis_Attribute: dateAxis = ST_OnOff.ParseBool(value); break;
					case displayEmptyCellsAs_Attribute: displayEmptyCellsAs = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(value, ST_DispBlanksAs.zero); break;
					case markers_Attribute: markers = ST_OnOff.ParseBool(value); break;
					case high_Attribute: high = ST_OnOff.ParseBool(value); break;
					case low_Attribute: low = ST_OnOff.ParseBool(value); break;
					case first_Attribute: first = ST_OnOff.ParseBool(value); break;
					case last_Attribute: last = ST_OnOff.ParseBool(value); break;
					case negative_Attribute: negative = ST_OnOff.ParseBool(value); break;
					case displayXAxis_Attribute: displayXAxis = ST_OnOff.ParseBool(value); break;
					case displayHidden_Attribute: displayHidden = ST_OnOff.ParseBool(value); break;
					case minAxisType_Attribute: minAxisType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(value, ST_SparklineAxisMinMax.individual); break;
					case maxAxisType_Attribute: maxAxisType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(value, ST_SparklineAxisMinMax.individual); break;
					case rightToLeft_Attribute: rightToLeft = ST_OnOff.ParseBool(value); break;
				}
			}
		}

		#endregion // Read

		#region Write

		/// <summary>
		/// Opens the element with the attributes that are set (the caller writes its children and its end).
		/// </summary>
		public static void Write(XmlPartManagerBase partManager, string strictElementName,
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
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(strictElementName);

			// The attributes in the order of the schema.
			WriteDouble(writeManager, manualMax_Attribute, manualMax);
			WriteDouble(writeManager, manualMin_Attribute, manualMin);
			WriteDouble(writeManager, lineWeight_Attribute, lineWeight);
			if (type != null)
				writeManager.WriteAttribute(type_Attribute, XmlNamespaceDefinitionBase.GetEnumAttributeString(type.Value));
			WriteBool(writeManager, dateAxis_Attribute, dateAxis);
			if (displayEmptyCellsAs != null)
				writeManager.WriteAttribute(displayEmptyCellsAs_Attribute, XmlNamespaceDefinitionBase.GetEnumAttributeString(displayEmptyCellsAs.Value));
			WriteBool(writeManager, markers_Attribute, markers);
			WriteBool(writeManager, high_Attribute, high);
			WriteBool(writeManager, low_Attribute, low);
			WriteBool(writeManager, first_Attribute, first);
			WriteBool(writeManager, last_Attribute, last);
			WriteBool(writeManager, negative_Attribute, negative);
			WriteBool(writeManager, displayXAxis_Attribute, displayXAxis);
			WriteBool(writeManager, displayHidden_Attribute, displayHidden);
			if (minAxisType != null)
				writeManager.WriteAttribute(minAxisType_Attribute, XmlNamespaceDefinitionBase.GetEnumAttributeString(minAxisType.Value));
			if (maxAxisType != null)
				writeManager.WriteAttribute(maxAxisType_Attribute, XmlNamespaceDefinitionBase.GetEnumAttributeString(maxAxisType.Value));
			WriteBool(writeManager, rightToLeft_Attribute, rightToLeft);
		}

		#endregion // Write

		#region Helpers

		private static double ParseDouble(string value)
		{
			return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		private static void WriteDouble(XmlWriteManager writeManager, string attributeName, double? value)
		{
			if (value != null)
				writeManager.WriteAttribute(attributeName, value.Value.ToString("R", CultureInfo.InvariantCulture));
		}

		private static void WriteBool(XmlWriteManager writeManager, string attributeName, bool? value)
		{
			if (value != null)
				writeManager.WriteAttribute(attributeName, ST_OnOff.ToString(value.Value));
		}

		#endregion // Helpers
	}
}
