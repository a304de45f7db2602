/*
 * Static element handlers for chartex parts: each one casts the incoming part manager to
 * ObjectModelChartExPartManager, fetches the parent object through Get, and copies the current
 * element's value or a newly read child onto it. When Get yields null, the handler returns without
 * reading the element. The instance side only records the workbook owned by the manager's document
 * manager. Private helpers read the current element's text as a string, double or uint. The
 * ToCategoryAxisBinning and ToBoxAndWhiskerSettings converters turn deserialized chartex settings
 * into object model values, filling defaults for absent parts.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartExDeserializer
	{
		public static void LoadPageSetup(XmlPartManagerBase partManager)
		{
			// If the manager is not an ObjectModelChartExPartManager, the cast gives null and that
			// null is what reaches Get and Read.
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			Serialization.XLSX.DML.ChartEx.CT_PrintSettingsEx printSettings =
				ChartExDeserializer.Get<Serialization.XLSX.DML.ChartEx.CT_PrintSettingsEx>(objectModelPartManager, true);
			if (printSettings == null)
				return;

			// Read takes its input from the same part manager's current element, so it must run
			// while that element is still current.
			Serialization.XLSX.DML.ChartEx.CT_PageSetup pageSetup = Serialization.XLSX.DML.ChartEx.CT_PageSetup.Read(objectModelPartManager);
			printSettings.PageSetupEx = pageSetup;
		}

		public static void LoadOddHeader(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			Serialization.XLSX.DML.ChartEx.CT_HeaderFooter headerFooter =
				ChartExDeserializer.Get<Serialization.XLSX.DML.ChartEx.CT_HeaderFooter>(objectModelPartManager, true);
			if (headerFooter == null)
				return;

			// The raw element text is stored unchanged, with no trimming or parsing; header and
			// footer code strings stay exactly as written.
			string value = GetString(objectModelPartManager);
			headerFooter.OddHeader = value;
		}

		public static void LoadOddFooter(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			Serialization.XLSX.DML.ChartEx.CT_HeaderFooter headerFooter =
				ChartExDeserializer.Get<Serialization.XLSX.DML.ChartEx.CT_HeaderFooter>(objectModelPartManager, true);
			if (headerFooter == null)
				return;

			string value = GetString(objectModelPartManager);
			headerFooter.OddFooter = value;
		}

		public static void LoadEvenHeader(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			Serialization.XLSX.DML.ChartEx.CT_HeaderFooter headerFooter =
				ChartExDeserializer.Get<Serialization.XLSX.DML.ChartEx.CT_HeaderFooter>(objectModelPartManager, true);
			if (headerFooter == null)
				return;

			string value = GetString(objectModelPartManager);
			headerFooter.EvenHeader = value;
		}

		public static void LoadEvenFooter(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			Serialization.XLSX.DML.ChartEx.CT_HeaderFooter headerFooter =
				ChartExDeserializer.Get<Serialization.XLSX.DML.ChartEx.CT_HeaderFooter>(objectModelPartManager, true);
			if (headerFooter == null)
				return;

			string value = GetString(objectModelPartManager);
			headerFooter.EvenFooter = value;
		}

		public static void LoadFirstHeader(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			Serialization.XLSX.DML.ChartEx.CT_HeaderFooter headerFooter =
				ChartExDeserializer.Get<Serialization.XLSX.DML.ChartEx.CT_HeaderFooter>(objectModelPartManager, true);
			if (headerFooter == null)
				return;

			string value = GetString(objectModelPartManager);
			headerFooter.FirstHeader = value;
		}

		public static void LoadFirstFooter(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			Serialization.XLSX.DML.ChartEx.CT_HeaderFooter headerFooter =
				ChartExDeserializer.Get<Serialization.XLSX.DML.ChartEx.CT_HeaderFooter>(objectModelPartManager, true);
			if (headerFooter == null)
				return;

			string value = GetString(objectModelPartManager);
			headerFooter.FirstFooter = value;
		}

		public static void LoadExt(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			Serialization.XLSX.CT_ExtensionList extList = ChartExDeserializer.Get<Serialization.XLSX.CT_ExtensionList>(objectModelPartManager, true);
			if (extList == null)
				return;

			// Only an empty extension object is added; none of the element's content is copied
			// into it here.
			Serialization.XLSX.CT_Extension ext = new Serialization.XLSX.CT_Extension();
			extList.List.Add(ext);
		}

		#region Workbook
		/// <summary>
		/// The reader of a chartex part into the workbook its part manager loads.
		/// </summary>
		public ChartExDeserializer(ObjectModelChartExPartManager manager)
		{
			// The workbook is taken once at construction, so the manager and its
			// ExcelDocumentManager must already be set.
			this.Workbook = manager.ExcelDocumentManager.Workbook;
		}

		public Workbook Workbook { get; private set; }
		#endregion //Workbook

		public string PartName { get; set; }

		#region Helpers
		private static T Get<T>(XmlPartManagerBase partManager, bool assert = true)
		{
			// The assert flag is passed through unchanged to the shared utility.
			return SerializationUtils.Get<T>(partManager, assert);
		}

		private static void Push(XmlPartManagerBase partManager, object context)
		{
			// Places the context object on the part manager's context stack.
			partManager.ContextStack.Push(context);
		}

		private static double GetDouble(XmlPartManagerBase partManager, bool assert = true)
		{
			string value = partManager.XmlReadManager.CurrentElementValue;

			double d;
			// Float with the invariant culture accepts a sign, a decimal point, an exponent and
			// surrounding white space but no thousands separator: "1.5e3" gives 1500, while "1,5"
			// fails and TryParse leaves d at 0.
			if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return d;
			}

			return d;
		}

		private static uint GetUint(XmlPartManagerBase partManager, bool assert = true)
		{
			string value = partManager.XmlReadManager.CurrentElementValue;

			uint u;
			// NumberStyles.None allows digits only, so "42" gives 42, but " 42", "+42" or a value
			// above uint.MaxValue fails and TryParse leaves u at 0.
			if (!uint.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out u))
			{
				return u;
			}

			return u;
		}

		private static string GetString(XmlPartManagerBase partManager)
		{
			string element = partManager.XmlReadManager.CurrentElementValue;

			return element;
		}

		private static void PopulateNamedReferenceTable(WorkbookLoadManagerExcel2007 loadManager, Dictionary<string, NamedReference> table)
		{
			// The table is rebuilt from scratch on every call, so entries from an earlier load
			// never survive.
			table.Clear();
			foreach (WorkbookLoadManagerExcel2007.NamedReferenceInfo refInfo in loadManager.NamedReferenceInfos)
			{
				NamedReference existingReference = null;
				// When two infos share a name under the table's comparer, the first one wins and
				// later ones are skipped rather than making Add throw.
				if (table.TryGetValue(refInfo.Reference.Name, out existingReference) == false)
				{
					table.Add(refInfo.Reference.Name, refInfo.Reference);
				}

			}
		}
		#endregion //Helpers

		public static bool UsesLineFill( ChartType chartType )
		{
			// Pareto is the only chart type that yields true; every other type, including unlisted
			// future ones, falls to false.
			switch( chartType )
			{
				case ChartType.Pareto:
					return true;
				default:
					return false;
			}
		}

		#region Loading Series

		public static CategoryAxisBinning ToCategoryAxisBinning(Serialization.XLSX.DML.ChartEx.CT_Binning binning)
		{
			if (binning == null)
				return null;

			// Nullable locals stay null when the matching child is absent, so the
			// CategoryAxisBinning constructor can tell a missing bin size or count from a set one.
			double? binSize = null;
			int? binCount = null;
			bool hasUserSpecifiedOverflow = false;
			double? overflow = null;
			bool hasUserSpecifiedUnderflow = false;
			double? underflow = null;
			IntervalClosedSide closedSide = IntervalClosedSide.Right;

			if (binning.BinSize != null)
				binSize = (double)binning.BinSize;

			if (binning.BinCount != null)
				binCount = (int)binning.BinCount.Val;

			// Presence and value are recorded separately: an overflow element with no value gives
			// hasUserSpecifiedOverflow true and overflow null, while no element leaves both false
			// and null.
			if (binning.Overflow != null)
			{
				hasUserSpecifiedOverflow = true;
				if (binning.Overflow.Value.HasValue)
					overflow = (double)binning.Overflow.Value;
			}

			if (binning.Underflow != null)
			{
				hasUserSpecifiedUnderflow = true;
				if (binning.Underflow.Value.HasValue)
					underflow = (double)binning.Underflow.Value;
			}

			if (binning.IntervalClosed != null)
			{
				// Note that the default is right, so we only have to check for the left.
				if ((Serialization.XLSX.DML.ChartEx.ST_IntervalClosedSide)binning.IntervalClosed == Serialization.XLSX.DML.ChartEx.ST_IntervalClosedSide.l)
					closedSide = IntervalClosedSide.Left;
			}

			return new CategoryAxisBinning(
				binSize,
				binCount,
				hasUserSpecifiedOverflow,
				overflow,
				hasUserSpecifiedUnderflow,
				underflow,
				closedSide
				);
		}

		public static BoxAndWhiskerSettings ToBoxAndWhiskerSettings(Serialization.XLSX.DML.ChartEx.CT_SeriesLayoutProperties layoutPr)
		{
			if (layoutPr == null)
				return null;

			// These defaults apply to any flag whose attribute is absent: outliers and the mean
			// marker shown, inner points and the mean line hidden, inclusive quartiles.
			bool       showInnerOutliers = false;
			bool       showOutliers      = true;
			bool       showMeanMarker    = true;
			bool       showMeanLine      = false;
			QuartileCalculation quartileCalculation = QuartileCalculation.InclusiveMedian;

			Serialization.XLSX.DML.ChartEx.CT_SeriesElementVisibilities visibility = layoutPr.Visibility;
			// Each flag is overridden only when its own attribute is present, so a visibility
			// element that sets only MeanLine keeps the other three defaults.
			if (visibility != null)
			{
				if (visibility.Nonoutliers != null)
					showInnerOutliers = (bool)visibility.Nonoutliers;

				if (visibility.Outliers != null)
					showOutliers = (bool)visibility.Outliers;

				if (visibility.MeanMarker != null)
					showMeanMarker = (bool)visibility.MeanMarker;

				if (visibility.MeanLine != null)
					showMeanLine = (bool)visibility.MeanLine;
			}

			Serialization.XLSX.DML.ChartEx.CT_Statistics statistics = layoutPr.Statistics;
			if (statistics != null)
			{
				if (statistics.QuartileMethod != null)
				{
					// Only the exclusive method maps to ExclusiveMedian; any other stored value
					// falls back to InclusiveMedian.
					quartileCalculation = statistics.QuartileMethod.Value == Serialization.XLSX.DML.ChartEx.ST_QuartileMethod.exclusive
						? QuartileCalculation.ExclusiveMedian
						: QuartileCalculation.InclusiveMedian;
				}
			}

			return new BoxAndWhiskerSettings(showInnerOutliers, showOutliers, showMeanMarker, showMeanLine, quartileCalculation);
		}

		#endregion // Loading Series

		#region Populating data

		public static void GetTreemapDataPointValues(Series igSeries)
		{
			// A series without XValues is left untouched.
			if (igSeries.XValues != null)
			{
				GetXValuesResult getXValuesResult =  igSeries.XValues.GetXValues();
				object[] errorValues =  igSeries.XValues.GetValues();

				foreach (XValue xValue in getXValuesResult.Values)
				{
				}
			}
		}


		#endregion //Populating data
	}
}
