/*
 * Deserializes the print settings, external-data auto-update flag and 2012 data-label extension
 * elements of a chart part into CT_ objects. Each handler casts the part manager to
 * ObjectModelChartPartManager and uses Get to fetch the parent object it expects from the context
 * stack. If that parent is not found, the handler returns without changing anything. Handlers for
 * elements that have children create an object, attach it to the parent and Push it, so the
 * handlers of the child elements can find it through Get. Leaf handlers read a boolean, an
 * attribute set or the element text and store it on the parent.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// A class used to Deserialize ChartSheets
    /// </summary>
    internal partial class ChartDeserializer
    {           
        #region AutoUpdate
        /// <summary>
        /// Reads the current element as a boolean in the Chart namespace and stores it on the
        /// enclosing CT_ExternalData. Nothing is pushed because this element is a leaf.
        /// </summary>
        public static void LoadAutoUpdate(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var data = Get<CT_ExternalData>(p, false);
            if (null == data)
                return;

            var autoUpdate = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(p, ElementNamespaceContext.Chart);
            data.AutoUpdate = autoUpdate;
        }
        #endregion

        #region HeaderFooter
        public static void LoadHeaderFooter(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var printSettings = Get<CT_PrintSettings>(p, false);
            if (null == printSettings)
                return;

            // Read fills the three flags through out parameters, so they need no initial values.
            // The local is spelled alighWithMargins, but it is assigned to AlignWithMargins.
            bool alighWithMargins, differentOddEven, differentFirst;
            CT_HeaderFooter_Chart.Read(partManager, out alighWithMargins, out differentOddEven, out differentFirst);
            var value = new CT_HeaderFooter_Chart() { AlignWithMargins = alighWithMargins, DifferentOddEven = differentOddEven, DifferentFirst = differentFirst };
            printSettings.HeaderFooter = value;
            // Pushing the header/footer object is what lets the six text handlers below (odd, even
            // and first headers and footers) find a parent. If this push is skipped, they all
            // return early and the text is dropped.
            Push(p, value);
        }
        #endregion HeaderFooter

        #region PageMargins
        public static void LoadPageMargins(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var printSettings = Get<CT_PrintSettings>(p, false);
            if (null == printSettings)
                return;

            double bottom, footer, header, left, right, top;
            // Read takes the margins in the order left, right, top, bottom, header, footer, which
            // is not the order they are declared in. The initializer below maps each one by name,
            // so the order of arguments in this call is the part that must stay correct.
            CT_PageMargins_Chart.Read(partManager, out left, out right, out top, out bottom, out header, out footer);
            var value = new CT_PageMargins_Chart() { L = left, R = right, T = top, B = bottom, Header = header, Footer = footer };
            printSettings.PageMargins = value;
        }
        #endregion PageMargins

        #region PageSetup
        public static void LoadPageSetup(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var printSettings = Get<CT_PrintSettings>(p, false);
            if (null == printSettings)
                return;

            // These are out parameters, so Read must assign every one of them before it returns,
            // and the null initializers never reach the object.
            uint? paperSize = null, firstPageNumber = null, copies = null;
            ST_PageSetupOrientation? orientation = null;
            bool? blackAndWhite = null, draft = null, useFirstPageNumber = null;
            int? horizontalDpi = null, verticalDpi = null;

            CT_PageSetup_Chart.Read(partManager, out paperSize, out firstPageNumber, out orientation, out blackAndWhite, out draft, out useFirstPageNumber, out horizontalDpi, out verticalDpi, out copies);
            var value = new CT_PageSetup_Chart() { BlackAndWhite = blackAndWhite, Copies = copies, Draft = draft, FirstPageNumber = firstPageNumber, HorizontalDpi = horizontalDpi, Orientation = orientation, PaperSize = paperSize, UseFirstPageNumber = useFirstPageNumber, VerticalDpi = verticalDpi };
            // Page setup is not pushed because none of the handlers here take it as a parent.
            printSettings.PageSetup = value;
        }
        #endregion PageSetup

        #region LegacyDrawingHF
        public static void LoadLegacyDrawingHF(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var printSettings = Get<CT_PrintSettings>(p, false);
            if (null == printSettings)
                return;

            // Only the relationship id is stored here. Following the relationship to the drawing
            // it names is not done in this method.
            CT_RelId value = DMLChartUtils.Read_CT_RelId(p);

            printSettings.LegacyDrawingHF = value;
        }
        #endregion LegacyDrawingHF

        #region OddHeader
        public static void LoadOddHeader(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var headerFooter = Get<CT_HeaderFooter_Chart>(p, false);
            if (null == headerFooter)
                return;

            // The element's text content is taken as it is, with no parsing, and becomes the
            // odd-page header string.
            string value = p.XmlReadManager.CurrentElementValue;

            headerFooter.OddHeader = value;
        }
        #endregion OddHeader

        #region OddFooter
        /// <summary>
        /// Works like LoadOddHeader, but stores the text as the odd-page footer. It depends on
        /// LoadHeaderFooter having pushed the parent.
        /// </summary>
        public static void LoadOddFooter(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var headerFooter = Get<CT_HeaderFooter_Chart>(p, false);
            if (null == headerFooter)
                return;

            string value = p.XmlReadManager.CurrentElementValue;

            headerFooter.OddFooter = value;
        }
        #endregion OddFooter

        #region EvenHeader
        /// <summary>
        /// Works like LoadOddHeader, but stores the text as the even-page header.
        /// </summary>
        public static void LoadEvenHeader(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var headerFooter = Get<CT_HeaderFooter_Chart>(p, false);
            if (null == headerFooter)
                return;

            string value = p.XmlReadManager.CurrentElementValue;

            headerFooter.EvenHeader = value;
        }
        #endregion EvenHeader

        #region EvenFooter
        /// <summary>
        /// Works like LoadOddHeader, but stores the text as the even-page footer.
        /// </summary>
        public static void LoadEvenFooter(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var headerFooter = Get<CT_HeaderFooter_Chart>(p, false);
            if (null == headerFooter)
                return;

            string value = p.XmlReadManager.CurrentElementValue;

            headerFooter.EvenFooter = value;
        }
        #endregion EvenFooter

        #region FirstHeader
        /// <summary>
        /// Works like LoadOddHeader, but stores the text as the first-page header.
        /// </summary>
        public static void LoadFirstHeader(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var headerFooter = Get<CT_HeaderFooter_Chart>(p, false);
            if (null == headerFooter)
                return;

            string value = p.XmlReadManager.CurrentElementValue;

            headerFooter.FirstHeader = value;
        }
        #endregion FirstHeader

        #region FirstFooter
        /// <summary>
        /// Works like LoadOddHeader, but stores the text as the first-page footer.
        /// </summary>
        public static void LoadFirstFooter(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var headerFooter = Get<CT_HeaderFooter_Chart>(p, false);
            if (null == headerFooter)
                return;

            string value = p.XmlReadManager.CurrentElementValue;

            headerFooter.FirstFooter = value;
        }
        #endregion FirstFooter

        #region Ext_Chart
        /// <summary>
        /// Chooses an extension type from the uri attribute. The data-labels type is tried first,
        /// then the data-labels-range type, and the first TryCreate that returns non-null is used.
        /// Any other uri becomes a plain CT_Extension. The local named shapeProperties holds the
        /// CT_ExtensionList parent.
        /// </summary>
        public static void LoadExt_Chart(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var shapeProperties = Get<CT_ExtensionList>(p, false);
            if (null == shapeProperties)
                return;

            string uri;
            CT_Extension.Read(p, out uri);

            var dataLabels = CT_Extension_DataLabels.TryCreate(uri);
            if (dataLabels != null)
            {
                shapeProperties.List.Add(dataLabels);
                // The typed extension is pushed so that the *_Chart2012 handlers below can Get it
                // as their parent, and the early return keeps it from also being added as a plain
                // CT_Extension.
                Push(p, dataLabels);
                return;
            }

            var dataLabelsRange = CT_Extension_DataLabelsRange.TryCreate(uri);
            if (dataLabelsRange != null)
            {
                shapeProperties.List.Add(dataLabelsRange);
                // Pushing this object is what lets LoadDataLabelsRange find its parent.
                Push(p, dataLabelsRange);
                return;
            }

            // An unrecognized uri keeps only its Uri. It is not pushed, so it does not become the
            // parent of any later element.
            var value = new CT_Extension() { Uri = uri };
            shapeProperties.List.Add(value);
        }
        #endregion Ext_Chart

        #region ShowLeaderLines_Chart2012
        /// <summary>
        /// Only takes effect while a data-labels extension pushed by LoadExt_Chart is on the stack.
        /// The value is read as a Chart-namespace boolean.
        /// </summary>
        public static void LoadShowLeaderLines_Chart2012(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var dataLabels = Get<CT_Extension_DataLabels>(p, false);
            if (null == dataLabels)
                return;

            var showLeaderLines = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(p, ElementNamespaceContext.Chart);
            dataLabels.ShowLeaderLines = showLeaderLines;
        }
        #endregion ShowLeaderLines_Chart2012

        #region ShowDataLabelsRange_Chart2012
        /// <summary>
        /// Same pattern as LoadShowLeaderLines_Chart2012, but the value is stored in
        /// ShowDataLabelsRange.
        /// </summary>
        public static void LoadShowDataLabelsRange_Chart2012(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var dataLabels = Get<CT_Extension_DataLabels>(p, false);
            if (null == dataLabels)
                return;

            var showDataLabelsRange = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(p, ElementNamespaceContext.Chart);
            dataLabels.ShowDataLabelsRange = showDataLabelsRange;
        }
        #endregion ShowDataLabelsRange_Chart2012

        #region LeaderLines_Chart2012
        /// <summary>
        /// Creates an empty lines object and pushes it, so the handlers for its child elements can
        /// fill it in after it is already attached to the data labels.
        /// </summary>
        public static void LoadLeaderLines_Chart2012(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var dataLabels = Get<CT_Extension_DataLabels>(p, false);
            if (null == dataLabels)
                return;

            var leaderLines = new CT_ChartLines();
            dataLabels.LeaderLines = leaderLines;
            Push(p, leaderLines);
        }
        #endregion LeaderLines_Chart2012

        #region Layout_Chart2012
        /// <summary>
        /// Like LoadLeaderLines_Chart2012, an empty layout is attached first and then pushed, so
        /// that its child elements are read into it.
        /// </summary>
        public static void LoadLayout_Chart2012(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var dataLabels = Get<CT_Extension_DataLabels>(p, false);
            if (null == dataLabels)
                return;

            var layout = new CT_Layout();
            dataLabels.Layout = layout;
            Push(p, layout);
        }
        #endregion Layout_Chart2012

        #region DataLabelsRange
        /// <summary>
        /// Needs the data-labels-range extension that LoadExt_Chart pushed. The new range object is
        /// pushed so that LoadF_Chart2012 can set its F.
        /// </summary>
        public static void LoadDataLabelsRange(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var dataLabelsRange = Get<CT_Extension_DataLabelsRange>(p, false);
            if (null == dataLabelsRange)
                return;

            var value = new CT_SeriesDataLabelsRange();
            dataLabelsRange.DataLabelsRange = value;
            Push(p, value);
        }
        #endregion DataLabelsRange

        #region F_Chart2012
        /// <summary>
        /// Stores the element text in F as a raw string. If LoadDataLabelsRange did not run first,
        /// no parent is found and the text is ignored.
        /// </summary>
        public static void LoadF_Chart2012(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var series = Get<CT_SeriesDataLabelsRange>(p, false);
            if (null == series)
                return;

            var value = p.XmlReadManager.CurrentElementValue;
            series.F = value;
        }
        #endregion F_Chart2012


        /// <summary>
        /// None of the static handlers above read these instance properties.
        /// </summary>
        public Workbook Workbook { get; set; }

        public string PartName { get; set; }

        /// <summary>
        /// Gets the parent CT_ from the context stack
        /// </summary>
        static T Get<T>(XmlPartManagerBase partManager, bool assert = false)
        {
            // Passes the assert flag straight through. Every caller in this class passes false and
            // then handles a null result by returning.
            return SerializationUtils.Get<T>(partManager, assert);
        }

        /// <summary>
        /// Push (context to the context stack)
        /// </summary>
        static void Push(XmlPartManagerBase partManager, object context)
        {
            // The pushed object becomes the parent that later Get calls, made for its child
            // elements, will find.
            partManager.ContextStack.Push(context);
        }

        #region CT_TextParagraphProperties_DML
        /// <summary>
        /// The propId parameter lets one method serve several level-paragraph-property elements.
        /// The parsed properties are stored on the list style under that id and then pushed, so
        /// that their child elements are read into them.
        /// </summary>
        public static void LoadLvlpPrHelper(XmlPartManagerBase partManager, Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            ObjectModelChartPartManager p = partManager as ObjectModelChartPartManager;

            var ts = Get<CT_TextListStyle_DML>(p, false);
            if (null == ts)
                return;

            var lvlp = CT_TextParagraphProperties_DML.Read(partManager);
            ts.SetProperty(propId, lvlp);
            Push(p, lvlp);
        }
        #endregion CT_TextParagraphProperties_DML
    }
}
