/*
 * Reads the Excel 2010 sparkline extension of a worksheet part and rebuilds the worksheet's
 * sparkline groups from it. Static callbacks registered with the worksheet part manager run as XML
 * elements are read. The sparklineGroups element pushes a fresh deserializer onto the part
 * manager's context stack. Each sparklineGroup, color, sparklines and sparkline element then adds
 * to the deserializer's intermediate CT_ objects, which later callbacks find again through that
 * stack. When the children of sparklineGroups have finished loading, Commit turns the collected
 * groups into SparklineGroup objects on the worksheet.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
    using Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;
    using Infragistics.Documents.Excel.Sparklines;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Collects sparkline data for one worksheet while its sparklineGroups element is read, then
    /// commits it to that worksheet.
    /// </summary>
    internal class SparklinesDeserializer
    {
        /// <summary>
        /// Worksheet given at construction; Commit writes the finished groups into it.
        /// </summary>
        private Worksheet _worksheet;
        /// <summary>
        /// Groups in document order; created lazily by the Groups property.
        /// </summary>
        private List<CT_SparklineGroup> _groups;
        /// <summary>
        /// Tracks whether reading is inside a sparklines element; LoadF uses it to choose where a
        /// formula goes.
        /// </summary>
        private ContextFlags _contextFlags;

        public SparklinesDeserializer(Worksheet worksheet)
        {
            this._worksheet = worksheet;
        }

        /// <summary>
        /// True between the sparklines start callback, which sets the flag, and its children-loaded
        /// callback, which clears it.
        /// </summary>
        private bool IsDeserializingSparklines { get { return (this._contextFlags & ContextFlags.Sparklines) == ContextFlags.Sparklines; } }

        /// <summary>
        /// Never returns null: the list is created on first access, so Commit works even when no
        /// sparklineGroup element was read and then yields zero groups.
        /// </summary>
        public List<CT_SparklineGroup> Groups
        {
            get
            {
                if (this._groups == null)
                {
                    this._groups = new List<CT_SparklineGroup>();
                }

                return this._groups;
            }
        }

        /// <summary>
        /// Looks up the deserializer pushed by LoadSparklineGroups; null means the current element
        /// is not inside a sparklineGroups element, and every caller then returns without doing
        /// anything.
        /// </summary>
        static SparklinesDeserializer GetDeserializer(ObjectModelWorksheetPartManager partManager, bool assert = true)
        {
            SparklinesDeserializer ret = partManager.ContextStack.Get<SparklinesDeserializer>();

            if (ret == null)
                return null;
            return ret;
        }

        /// <summary>
        /// Generic form of the lookup, used for the CT_SparklineGroup and CT_Sparkline objects
        /// pushed by the element callbacks; yields default(T) when nothing of that type is found.
        /// </summary>
        static T Get<T>(ObjectModelWorksheetPartManager partManager, bool assert = true)
        {
            T ret = partManager.ContextStack.Get<T>();

            if (ret == null)
                return default(T);
            return ret;
        }

        /// <summary>
        /// Maps each SML 2009 element name to its handler. sparklineGroups and sparklines get both
        /// a start callback and a children-loaded callback, because work must be done when they
        /// open and again when they close; the other elements only need a start callback.
        /// </summary>
        public static void RegisterElementCallbacks(ObjectModelWorksheetPartManager wsPartManager)
        {
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklineGroups", LoadSparklineGroups, true);
            wsPartManager.RegisterOnChildrenLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklineGroups", LoadSparklineGroupsEnd, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklineGroup", LoadSparklineGroup, true);

            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorAxis", LoadColorAxis, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorFirst", LoadColorFirst, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorHigh", LoadColorHigh, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLast", LoadColorLast, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLow", LoadColorLow, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorMarkers", LoadColorMarkers, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorNegative", LoadColorNegative, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorSeries", LoadColorSeries, true);

            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklines", LoadSparklines, true);
            wsPartManager.RegisterOnChildrenLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklines", LoadSparklinesEnd, true);
            wsPartManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparkline", LoadSparkline, true);
        }

        /// <summary>
        /// Start of the block: every later callback depends on this deserializer being on the
        /// context stack, so it has to be pushed before any child element is handled.
        /// </summary>
        public static void LoadSparklineGroups(XmlPartManagerBase partManager)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            SparklinesDeserializer deserializer = new SparklinesDeserializer(worksheetPartManager.Worksheet);
            worksheetPartManager.ContextStack.Push(deserializer);
        }

        /// <summary>
        /// Runs once all sparklineGroup children are read, so Commit sees the complete set of
        /// groups with their colors and sparklines.
        /// </summary>
        public static void LoadSparklineGroupsEnd(XmlPartManagerBase partManager)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;

            SparklinesDeserializer deserializer = GetDeserializer(worksheetPartManager);
            if (deserializer == null)
                return;

            deserializer.Commit(deserializer._worksheet, worksheetPartManager.ExcelDocumentManager.LoadManager);
        }

        /// <summary>
        /// Builds one group from the element's attributes. Every setting stays nullable, so an
        /// attribute absent from the XML stays null instead of taking a default here.
        /// </summary>
        public static void LoadSparklineGroup(XmlPartManagerBase partManager)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            SparklinesDeserializer deserializer = GetDeserializer(worksheetPartManager);
            if (deserializer == null)
                return;

            CT_SparklineGroup.Read(partManager, 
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
                out bool? rightToLeft);

            var group = new CT_SparklineGroup
            {
                DateAxis = dateAxis,
                DisplayEmptyCellsAs = displayEmptyCellsAs,
                DisplayHidden = displayHidden,
                DisplayXAxis = displayXAxis,
                First = first,
                High = high,
                Last = last,
                LineWeight = lineWeight,
                Low = low,
                ManualMax = manualMax,
                ManualMin = manualMin,
                Markers = markers,
                MaxAxisType = maxAxisType,
                MinAxisType = minAxisType,
                Negative = negative,
                RightToLeft = rightToLeft,
                Type = type,
            };
            

            // The group is added to the list and also pushed, so color, formula and sparkline
            // callbacks for its children can find it as the current group.
            deserializer.Groups.Add(group);
            worksheetPartManager.ContextStack.Push(group);
        }

        /// <summary>
        /// Shared body of the eight color callbacks: reads auto, indexed, rgb, theme and tint from
        /// the element into a ColorInfo and stores it in the matching property of the current
        /// group. Nothing is read when there is no deserializer or no current group.
        /// </summary>
        public static void LoadColorHelper(XmlPartManagerBase partManager, string elementName)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            SparklinesDeserializer deserializer = GetDeserializer(worksheetPartManager);
            if (deserializer == null)
                return;

            CT_SparklineGroup group = Get<CT_SparklineGroup>(worksheetPartManager);
            if (group == null)
                return;

            SpreadsheetMLMain.ReadCT_ColorElement(partManager, elementName,
                out bool? auto,
                out uint? indexed,
                out ST_UnsignedIntHex? rgb,
                out uint? theme,
                out double tint);

            var color = new ColorInfo
            {
                Auto = auto,
                Indexed = indexed,
                RGB = rgb,
                Theme = theme,
                Tint = tint,
            };

            // Element name chooses the property; for example the colorHigh name sets ColorHigh. A
            // name with no case leaves the group unchanged.
            switch (elementName)
            {
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorMarkers": group.ColorMarkers = color; break;
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorNegative": group.ColorNegative = color; break;
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorSeries": group.ColorSeries = color; break;
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLast": group.ColorLast = color; break;
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorFirst": group.ColorFirst = color; break;
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorHigh": group.ColorHigh = color; break;
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLow": group.ColorLow = color; break;
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorAxis": group.ColorAxis = color; break;
            }
        }

        /// <summary>
        /// Each of these wrappers only passes its own element name to LoadColorHelper, because a
        /// registered callback receives just the part manager.
        /// </summary>
        public static void LoadColorAxis(XmlPartManagerBase partManager)
        {
            LoadColorHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorAxis");
        }

        public static void LoadColorFirst(XmlPartManagerBase partManager)
        {
            LoadColorHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorFirst");
        }

        public static void LoadColorHigh(XmlPartManagerBase partManager)
        {
            LoadColorHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorHigh");
        }
        public static void LoadColorLast(XmlPartManagerBase partManager)
        {
            LoadColorHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLast");
        }

        public static void LoadColorLow(XmlPartManagerBase partManager)
        {
            LoadColorHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLow");
        }

        public static void LoadColorMarkers(XmlPartManagerBase partManager)
        {
            LoadColorHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorMarkers");
        }

        public static void LoadColorNegative(XmlPartManagerBase partManager)
        {
            LoadColorHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorNegative");
        }

        public static void LoadColorSeries(XmlPartManagerBase partManager)
        {
            LoadColorHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorSeries");
        }

        /// <summary>
        /// Opens a group's sparkline list. Each sparklines element assigns a new list, so a second
        /// sparklines element in the same group would start that list again.
        /// </summary>
        public static void LoadSparklines(XmlPartManagerBase partManager)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            SparklinesDeserializer deserializer = GetDeserializer(worksheetPartManager);
            if (deserializer == null)
                return;

            CT_SparklineGroup group = Get<CT_SparklineGroup>(worksheetPartManager);
            if (group == null)
                return;

            group.Sparklines = new List<CT_Sparkline>();

            // Sets the flag so that an f element read from here on is stored on a sparkline rather
            // than on the group.
            deserializer._contextFlags |= ContextFlags.Sparklines;
        }

        /// <summary>
        /// Clearing the flag sends any later f element in the same group back to the group.
        /// </summary>
        public static void LoadSparklinesEnd(XmlPartManagerBase partManager)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            SparklinesDeserializer deserializer = GetDeserializer(worksheetPartManager);
            if (deserializer == null)
                return;

            deserializer._contextFlags &= ~ContextFlags.Sparklines;
        }

        /// <summary>
        /// Adds an empty sparkline and pushes it so LoadF and LoadSqref can fill in its formula and
        /// range. It relies on LoadSparklines having created the group's list first.
        /// </summary>
        public static void LoadSparkline(XmlPartManagerBase partManager)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            SparklinesDeserializer deserializer = GetDeserializer(worksheetPartManager);
            if (deserializer == null)
                return;

            CT_SparklineGroup group = Get<CT_SparklineGroup>(worksheetPartManager);
            if (group == null)
                return;

            var sparkline = new CT_Sparkline();
            worksheetPartManager.ContextStack.Push(sparkline);
            group.Sparklines.Add(sparkline);
        }

        /// <summary>
        /// Stores an f element's formula text and returns true only when it was stored; false when
        /// no deserializer or target object is found. For example, an f inside sparkline goes to
        /// that sparkline's F, while an f directly under sparklineGroup goes to the group's F.
        /// </summary>
        public static bool LoadF(XmlPartManagerBase partManager)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            var deserializer = GetDeserializer(worksheetPartManager, false);
            if (deserializer == null)
                return false;

            string f;
            Excel2006Main.ReadFElement(partManager, out f);

            // Same check as IsDeserializingSparklines, written inline.
            if ((deserializer._contextFlags & ContextFlags.Sparklines) == ContextFlags.Sparklines)
            {
                CT_Sparkline sparkline = Get<CT_Sparkline>(worksheetPartManager);
                if (sparkline == null)
                    return false;

                sparkline.F = f;
            }
            else
            {
                CT_SparklineGroup group = Get<CT_SparklineGroup>(worksheetPartManager);
                if (group == null)
                    return false;

                group.F = f;
            }

            return true;
        }

        /// <summary>
        /// Stores an sqref element's range on the current sparkline, returning false when no
        /// deserializer or sparkline is found.
        /// </summary>
        public static bool LoadSqref(XmlPartManagerBase partManager)
        {
            var worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            var deserializer = GetDeserializer(worksheetPartManager, false);
            if (deserializer == null)
                return false;

            CT_Sparkline sparkline = Get<CT_Sparkline>(worksheetPartManager);
            if (sparkline == null)
                return false;

            Excel2006Main.ReadSqrefElement(partManager, out string sqref);
            // The range text is split with ParseList using an identity conversion, so each item
            // remains the plain string read from the XML.
            sparkline.Sqref = new CT_Sqref { Text = XmlNamespaceDefinitionBase.ParseList(sqref, s => s) };
            return true;
        }

        /// <summary>
        /// Turns each collected CT_SparklineGroup into a SparklineGroup bound to the worksheet,
        /// keeping document order, then hands the whole list to the worksheet's collection in one
        /// call.
        /// </summary>
        private void Commit(Worksheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            // Groups already on the worksheet are cleared first, so afterwards it holds only the
            // groups read from this element.
            ws.SparklineGroups.Clear();

            SparklineGroup sparklineGroup = null;
            // Capacity is set to the number of groups because exactly one SparklineGroup is
            // created for each.
            var targetList = new List<SparklineGroup>(this.Groups.Count);
            foreach (var item in this.Groups)
            {
                sparklineGroup = new SparklineGroup(ws);
                sparklineGroup.InitializeFrom(item, ws, loadManager);
                targetList.Add(sparklineGroup);
            }

            ws.SparklineGroups.InitializeFrom(targetList);
        }

        /// <summary>
        /// Flags to determine the contexts of the sparklines we are deserializing
        /// </summary>
        [Flags]
        enum ContextFlags
        {
            /// <summary>
            /// Value when no context flag is set.
            /// </summary>
            None = 0,
            /// <summary>
            /// Sparklines
            /// </summary>
            Sparklines = 1 << 0, 
        }
    }
}
