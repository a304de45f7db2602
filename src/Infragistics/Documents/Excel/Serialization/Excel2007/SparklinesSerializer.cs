/*
 * Writes a worksheet's sparkline groups into an extension element of the worksheet XML on save,
 * and rebuilds sparkline groups and sparklines from parsed XML objects on load.
 * SparklinesSerializer.Save opens the ext and sparklineGroups wrappers. For each group that has
 * sparklines, it then writes a sparklineGroup element with its attributes, optional color
 * children, an optional date-range formula, and each sparkline's data reference and location.
 * Attributes are passed only when they differ from the value the load side substitutes for a
 * missing attribute, so a round trip restores the same settings. The SparklineExtensions
 * InitializeFrom methods do the loading, and the ToIGValue/ToXLSX pairs translate the three enum
 * types in each direction.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.Excel.Sparklines;
	using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
	using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
	using Infragistics.Documents.Excel.Serialization.XLSX;

    /// <summary>
    /// Bound to one worksheet; Save reads that worksheet's SparklineGroups each time it runs.
    /// </summary>
    internal class SparklinesSerializer
    {
        Worksheet _worksheet;
        public SparklinesSerializer(Worksheet ws)
        {
            _worksheet = ws;
        }

        /// <summary>
        /// Elements are opened through partManager (WriteExtElement, CT_SparklineGroup.Write,
        /// WriteStartElement, WriteFElement, WriteSqrefElement) but closed through
        /// writer.WriteEndElement, so the XML balances only when writer is the writer partManager
        /// uses; every start here has a matching end in nested order.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            SparklineGroupCollection sgc = _worksheet.SparklineGroups;

            // early exit if there's nothing to write
            if (sgc.Count == 0)
                return;
            // Without this scan, a collection holding only empty groups would still produce an ext
            // element with an empty sparklineGroups element; the scan stops at the first group
            // that has a sparkline.
            bool hasSparklines = false;
            foreach (SparklineGroup sg in sgc)
            {
                if (sg.Sparklines.Count > 0)
                {
                    hasSparklines = true;
                    break;
                }
            }
            if (!hasSparklines)
                return;
            // Opens the ext element; the last WriteEndElement of Save closes it.
            SpreadsheetMLMain.WriteExtElement(partManager, "{05C60535-1F16-4fd2-B633-F4F36F0B64E0}", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");
            // Opens sparklineGroups; the second-to-last WriteEndElement of Save closes it.
            WriteSparklineGroupsElement(partManager);
            foreach (SparklineGroup group in sgc)
            {
                // Empty groups are skipped, matching the scan above; otherwise a group element
                // with no sparklines would be written.
                if (group.Sparklines.Count == 0)
                    continue;

                // Each value stays null when the group holds the default that InitializeFrom
                // substitutes for a missing attribute.
                double? manualMax = null;
                double? manualMin = null;
                double? lineWeight = null;
                ST_SparklineType? type = null;
                bool? dateAxis = null;
                ST_DispBlanksAs? displayBlanksAs = null;
                bool? displayHidden = null;
                bool? markers = null;
                bool? highPoint = null;
                bool? lowPoint = null;
                bool? firstPoint = null;
                bool? lastPoint = null;
                bool? negativePoints = null;
                bool? displayXAxis = null;
                ST_SparklineAxisMinMax? minAxisType = null;
                ST_SparklineAxisMinMax? maxAxisType = null;
                bool? rightToLeft = null;


                // Booleans are only ever set to true; false stays null and loads back as false
                // through the "?? false" defaults.
                if (group.DateAxis)
                    dateAxis = true;
                // Zero is the load default, so only Span or Gap is passed; for example, Gap
                // becomes gap.
                if (group.DisplayBlanksAs != SparklineDisplayBlanksAs.Zero)
                    displayBlanksAs = group.DisplayBlanksAs.ToXLSX();
                if (group.DisplayHidden)
                    displayHidden = true;
                if (group.DisplayXAxis)
                    displayXAxis = true;
                if (group.FirstPoint)
                    firstPoint = true;
                if (group.HighPoint)
                    highPoint = true;
                if (group.LastPoint)
                    lastPoint = true;
                // Exact comparison: 0.75 stays null and loads back as 0.75, while 1.5 is written
                // as 1.5.
                if (group.LineWeight != .75d)
                    lineWeight = group.LineWeight;
                if (group.LowPoint)
                    lowPoint = true;
                // A maximum of 0 is not written; on load, a missing manualMax leaves
                // VerticalAxisMax at whatever the group already held rather than setting it.
                if (group.VerticalAxisMax != 0)
                    manualMax = group.VerticalAxisMax;
                // Individual is the load default for both axis types, so only Group or Custom is
                // passed.
                if (group.VerticalAxisMaxType != SparklineAxisMinMax.Individual)
                    maxAxisType = group.VerticalAxisMaxType.ToXLSX();
                if (group.VerticalAxisMin != 0)
                    manualMin = group.VerticalAxisMin;
                if (group.VerticalAxisMinType != SparklineAxisMinMax.Individual)
                    minAxisType = group.VerticalAxisMinType.ToXLSX();
                if (group.Markers)
                    markers = true;
                if (group.NegativePoints)
                    negativePoints = true;
                if (group.RightToLeft)
                    rightToLeft = true;
                // Line is the load default type, so only Column or Stacked is passed.
                if (group.Type != SparklineType.Line)
                    type = group.Type.ToXLSX();

                // Opens the sparklineGroup element carrying the attributes; the WriteEndElement at
                // the end of this loop body closes it.
                CT_SparklineGroup.Write(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklineGroup",
                    dateAxis, displayBlanksAs, displayHidden, displayXAxis,
                    firstPoint, highPoint, lastPoint,
                    lineWeight, lowPoint,manualMax, manualMin,
                    markers, maxAxisType, minAxisType, negativePoints,
                    rightToLeft, type);
                // Each color child is written only when set, and the order of these calls is the
                // order the elements appear in the output.
                if (group.ColorSeries != null)
                    ColorInfoExtensions.WriteColorElement(group.ColorSeries, partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorSeries");
                if (group.ColorNegativePoints != null)
                    ColorInfoExtensions.WriteColorElement(group.ColorNegativePoints, partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorNegative");
                if (group.ColorAxis != null)
                    ColorInfoExtensions.WriteColorElement(group.ColorAxis, partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorAxis");
                if (group.ColorMarkers != null)
                    ColorInfoExtensions.WriteColorElement(group.ColorMarkers, partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorMarkers");
                if (group.ColorFirstPoint != null)
                    ColorInfoExtensions.WriteColorElement(group.ColorFirstPoint, partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorFirst");
                if (group.ColorLastPoint != null)
                    ColorInfoExtensions.WriteColorElement(group.ColorLastPoint, partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLast");
                if (group.ColorHighPoint != null)
                    ColorInfoExtensions.WriteColorElement(group.ColorHighPoint, partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorHigh");
                if (group.ColorLowPoint != null)
                    ColorInfoExtensions.WriteColorElement(group.ColorLowPoint, partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLow");

                // The formula is converted by the save manager into its serializable text, written
                // as an f element, and closed at once.
                if (group.DateRangeFormula != null)
                {
                    string g = saveManager.GetSerializableFormula(group.DateRangeFormula);
                    Excel2006Main.WriteFElement(partManager, g);
                    writer.WriteEndElement();// </xm:f>
                }
                if (group.Sparklines.Count > 0)
                {
                    WriteStartElement(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklines");
                    foreach (Sparkline s in group.Sparklines)
                    {
                        WriteStartElement(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparkline");
                        // Only the first row and first column of Location become the sqref, so
                        // each sparkline is written as sitting at a single cell.
                        WorksheetCellAddress sa = new WorksheetCellAddress(s.Location.FirstRow, s.Location.FirstColumnInternal);
                        string sas = sa.ToString();
                        WorksheetRegion sr = s.DataRegion;
                        string srs;
                        // A resolved region is written as A1 text. When there is none, the stored
                        // DataRegionName text is written unchanged, which is how text kept by the
                        // load side for an unresolved reference is written back.
                        if (sr != null)
                        {
                            srs = sr.ToString(CellReferenceMode.A1, true, true, true);
                        }
                        else
                        {
                            srs = s.DataRegionName;
                        }
                        // The f element precedes sqref inside each sparkline, and each is closed
                        // before the next starts.
                        Excel2006Main.WriteFElement(partManager, srs);
                        writer.WriteEndElement(); // </xm:f>
                        Excel2006Main.WriteSqrefElement(partManager, sas);
                        writer.WriteEndElement(); // </xm:sqref>
                        writer.WriteEndElement(); // </xm:sparkline>
                    }
                    writer.WriteEndElement(); // </xm:sparklines>
                }
                writer.WriteEndElement(); // </xm:sparklineGroup>
            }
            writer.WriteEndElement(); // </xm:sparklineGroups>
            writer.WriteEndElement(); // </ext>
        }

        /// <summary>
        /// Leaves sparklineGroups open for the caller. It declares the xm prefix on this element so
        /// the f and sqref children written beneath it can use that prefix.
        /// </summary>
        public static void WriteSparklineGroupsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklineGroups");
            partManager.XmlWriteManager.WriteAttribute(
                    "xmlns",
                    "xm",
                    null,
                    "http://schemas.microsoft.com/office/excel/2006/main");
        }

        /// <summary>
        /// Opens an element and leaves it open; the caller must close it with a matching
        /// WriteEndElement.
        /// </summary>
        public static void WriteStartElement(XmlPartManagerBase partManager, String elementName)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
        }

    }

    /// <summary>
    /// Load-side counterparts of SparklinesSerializer.Save, plus the enum mappings both directions
    /// share.
    /// </summary>
    internal static class SparklineExtensions
    {
        /// <summary>
        /// Colors are assigned only when present, so a missing color keeps the group's current
        /// value, while scalar attributes are always assigned and fall back to the defaults Save
        /// omits. The sparklines are then rebuilt in file order.
        /// </summary>
        public static void InitializeFrom(this SparklineGroup instance, CT_SparklineGroup group, Worksheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (group.ColorAxis != null)
                instance.ColorAxis = group.ColorAxis.ResolveColorInfo(loadManager);
            if (group.ColorFirst != null)
                instance.ColorFirstPoint = group.ColorFirst.ResolveColorInfo(loadManager);
            if (group.ColorHigh != null)
                instance.ColorHighPoint = group.ColorHigh.ResolveColorInfo(loadManager);
            if (group.ColorLast != null)
                instance.ColorLastPoint = group.ColorLast.ResolveColorInfo(loadManager);
            if (group.ColorLow != null)
                instance.ColorLowPoint = group.ColorLow.ResolveColorInfo(loadManager);
            if (group.ColorMarkers != null)
                instance.ColorMarkers = group.ColorMarkers.ResolveColorInfo(loadManager);
            if (group.ColorNegative != null)
                instance.ColorNegativePoints = group.ColorNegative.ResolveColorInfo(loadManager);
            if (group.ColorSeries != null)
                instance.ColorSeries = group.ColorSeries.ResolveColorInfo(loadManager);
            // These fallbacks mirror the defaults Save leaves out: false, zero, 0.75, line and
            // individual.
            instance.DateAxis = group.DateAxis ?? false;
            instance.DisplayBlanksAs = (group.DisplayEmptyCellsAs ?? ST_DispBlanksAs.zero).ToIGValue();
            instance.DisplayHidden = group.DisplayHidden ?? false;
            instance.DisplayXAxis = group.DisplayXAxis ?? false;
            instance.FirstPoint = group.First ?? false;
            instance.HighPoint = group.High ?? false;
            instance.LastPoint = group.Last ?? false;
            instance.LineWeight = group.LineWeight ?? 0.75;
            instance.LowPoint = group.Low ?? false;
            instance.Markers = group.Markers ?? false;
            instance.NegativePoints = group.Negative ?? false;
            instance.RightToLeft = group.RightToLeft ?? false;
            instance.Type = (group.Type ?? ST_SparklineType.line).ToIGValue();
            instance.VerticalAxisMaxType = (group.MaxAxisType ?? ST_SparklineAxisMinMax.individual).ToIGValue();
            instance.VerticalAxisMinType = (group.MinAxisType ?? ST_SparklineAxisMinMax.individual).ToIGValue();
            // Unlike the other attributes, missing manual bounds leave the existing values
            // untouched.
            if (group.ManualMax != null)
                instance.VerticalAxisMax = group.ManualMax.Value;
            if (group.ManualMin != null)
                instance.VerticalAxisMin = group.ManualMin.Value;
            // An empty or null formula leaves the date range unset.
            if (!string.IsNullOrEmpty(group.F))
                instance.SetDateRange(group.F);

            // Clearing first keeps sparklines already in the group from surviving alongside the
            // loaded ones.
            instance.Sparklines.Clear();
            foreach (CT_Sparkline ctS in group.Sparklines)
            {
                Sparkline s = new Sparkline();
                s.InitializeFrom(ctS, ws, loadManager.OrderedExternalReferences);
                // Inserting at the current Count appends, so sparklines keep the order they had in
                // the file.
                instance.Sparklines.AddCore((instance.Sparklines.Count), s, s.Location, s.DataRegion, s.DataRegionName, false);
            }
        }

        /// <summary>
        /// The first non-empty sqref entry gives the location, and the data formula is parsed
        /// relative to that location's top-left cell. The shared work list collects the parsed
        /// region addresses and is always emptied afterwards, even when parsing throws.
        /// </summary>
        public static void InitializeFrom(this Sparkline instance, CT_Sparkline sparkline, Worksheet ws, List<WorkbookReferenceBase> indexedReferencesDuringLoad)
        {
            string f = null;
            string sqrefString = null;
            WorksheetRegion sqref = null;
            // Only the first non-empty sqref entry is used; any later entries are ignored.
            foreach (string r in sparkline.Sqref.Text)
            {
                if (!string.IsNullOrEmpty(r))
                {
                    sqrefString = r;
                    sqref = ws.GetRegion(sqrefString, CellReferenceMode.A1);
                    break;
                }
            }
            f = sparkline.F;
            List<Tuple<Worksheet, WorksheetRegionAddress, string>> tempRegionAddresses = Worksheet.TempRegionAddressWorkList;
            try
            {
                // Parsing fills tempRegionAddresses with tuples holding the resolved worksheet (or
                // null), the region address, and the prefix text.
                Formula formula = Utilities.ParseRegionAddressAsFormula(f, ws, sqref.FirstRow, sqref.FirstColumnInternal, CellReferenceMode.A1, "dataRange", "LE_InvalidRegion", tempRegionAddresses, indexedReferencesDuringLoad, FormulaType.Formula);
                WorksheetRegion dataRegion = null;
                // If the first address resolved to a worksheet, its cached region becomes the data
                // region. If there is exactly one unresolved address whose prefix contains "[", f
                // is rebuilt from that prefix plus the address text, and dataRegion stays null so
                // the text is kept as the name.
                if (tempRegionAddresses.Count > 0 && tempRegionAddresses[0].Item1 != null)
                    dataRegion = tempRegionAddresses[0].Item1.GetCachedRegion(tempRegionAddresses[0].Item2);
                else if (tempRegionAddresses.Count == 1 &&
                        tempRegionAddresses[0].Item3 != null && tempRegionAddresses[0].Item3.Contains("["))
                {
                    WorksheetRegionAddress wa = tempRegionAddresses[0].Item2;
                    string wpr = tempRegionAddresses[0].Item3;
                    f = wpr + wa.ToString(false, false, ws.CurrentFormat, CellReferenceMode.A1);
                }
                // Receives the location, the data region (which may be null), and the original or
                // rebuilt reference text.
                instance.InitializeRegions(sqref, dataRegion, f);
            }
            finally
            {
                // The list is shared through a static member, so entries left here would appear in
                // the next parse's results.
                tempRegionAddresses.Clear();
            }
        }

        #region Serialization
        /// <summary>
        /// Each mapping pairs the three members one to one. A value outside the switch falls back
        /// to the first member: Span here, span in ToXLSX, Line/line for the type, and
        /// Individual/individual for the axis.
        /// </summary>
        public static SparklineDisplayBlanksAs ToIGValue(this ST_DispBlanksAs instance)
        {
            var igValue = SparklineDisplayBlanksAs.Span;
            switch (instance)
            {
                case ST_DispBlanksAs.span :
                    igValue = SparklineDisplayBlanksAs.Span;
                    break;
                case ST_DispBlanksAs.gap :
                    igValue = SparklineDisplayBlanksAs.Gap;
                    break;
                case ST_DispBlanksAs.zero :
                    igValue = SparklineDisplayBlanksAs.Zero;
                    break;
            }
            return igValue;
        }

        public static ST_DispBlanksAs ToXLSX(this SparklineDisplayBlanksAs instance)
        {
            var igValue = ST_DispBlanksAs.span;
            switch (instance)
            {
                case SparklineDisplayBlanksAs.Span:
                    igValue = ST_DispBlanksAs.span;
                    break;
                case SparklineDisplayBlanksAs.Gap:
                    igValue = ST_DispBlanksAs.gap;
                    break;
                case SparklineDisplayBlanksAs.Zero:
                    igValue = ST_DispBlanksAs.zero;
                    break;
            }
            return igValue;
        }

        /// <summary>
        /// Maps line, column and stacked to Line, Column and Stacked; any other value gives Line.
        /// </summary>
        public static SparklineType ToIGValue(this ST_SparklineType instance)
        {
            var igValue = SparklineType.Line;
            switch (instance)
            {
                case ST_SparklineType.line:
                    igValue = SparklineType.Line;
                    break;
                case ST_SparklineType.column:
                    igValue = SparklineType.Column;
                    break;
                case ST_SparklineType.stacked:
                    igValue = SparklineType.Stacked;
                    break;
            }
            return igValue;
        }

        public static ST_SparklineType ToXLSX(this SparklineType instance)
        {
            var igValue = ST_SparklineType.line;
            switch (instance)
            {
                case SparklineType.Line:
                    igValue = ST_SparklineType.line;
                    break;
                case SparklineType.Column:
                    igValue = ST_SparklineType.column;
                    break;
                case SparklineType.Stacked:
                    igValue = ST_SparklineType.stacked;
                    break;
            }
            return igValue;
        }

        /// <summary>
        /// Maps individual, group and custom directly; any other value gives Individual.
        /// </summary>
        public static SparklineAxisMinMax ToIGValue(this ST_SparklineAxisMinMax instance)
        {
            var igValue = SparklineAxisMinMax.Individual;
            switch (instance)
            {
                case ST_SparklineAxisMinMax.individual:
                    igValue = SparklineAxisMinMax.Individual;
                    break;
                case ST_SparklineAxisMinMax.group:
                    igValue = SparklineAxisMinMax.Group;
                    break;
                case ST_SparklineAxisMinMax.custom:
                    igValue = SparklineAxisMinMax.Custom;
                    break;
            }
            return igValue;
        }

        public static ST_SparklineAxisMinMax ToXLSX(this SparklineAxisMinMax instance)
        {
            var igValue = ST_SparklineAxisMinMax.individual;
            switch (instance)
            {
                case SparklineAxisMinMax.Individual:
                    igValue = ST_SparklineAxisMinMax.individual;
                    break;
                case SparklineAxisMinMax.Group:
                    igValue = ST_SparklineAxisMinMax.group;
                    break;
                case SparklineAxisMinMax.Custom:
                    igValue = ST_SparklineAxisMinMax.custom;
                    break;
            }
            return igValue;
        }

        #endregion Serialization
    }
}
