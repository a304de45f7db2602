using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Infragistics.Documents.Core;
using Ig = Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Turns a shape fill into its DrawingML fill element. The visitor holds no state, so the
    /// single shared Instance is used.
    /// </summary>
    internal class IEG_ShapeFillVisitor : IShapeFillVisitor<ObjectModelExcelDocumentManager, Ig.IEG_FillProperties>
    {
        #region Instance

        internal static readonly IEG_ShapeFillVisitor Instance = new IEG_ShapeFillVisitor();

        #endregion // Instance

        #region IShapeFillVisitor<ObjectModelExcelDocumentManager,IEG_FillProperties> Members

        Ig.IEG_FillProperties IShapeFillVisitor<ObjectModelExcelDocumentManager, Ig.IEG_FillProperties>.VisitImage(ShapeFillImage fill, ObjectModelExcelDocumentManager argument)
        {
            // Writing an image fill adds an image part to the package. The blip refers to that
            // part through the relationship id in Item2.
            Tuple<Uri, string> rel = argument.CreateImagePart(fill.Image, null).GetResult();
            Ig.CT_BlipFillProperties retVal = new Ig.CT_BlipFillProperties();
            retVal.Blip = new Ig.CT_Blip() { Embed = rel.Item2 };

            return retVal;
        }

        Ig.IEG_FillProperties IShapeFillVisitor<ObjectModelExcelDocumentManager, Ig.IEG_FillProperties>.VisitNoFill(ShapeFillNoFill fill, ObjectModelExcelDocumentManager argument)
        {
            return new Ig.CT_NoFillProperties();
        }

        Ig.IEG_FillProperties IShapeFillVisitor<ObjectModelExcelDocumentManager, Ig.IEG_FillProperties>.VisitSolid(ShapeFillSolid fill, ObjectModelExcelDocumentManager argument)
        {
            return ObjectModelDrawingPartManager.CreateCT_SolidFillProperties(fill.ColorInfo);
        }

        #endregion
    }

    /// <summary>
    /// Turns a shape outline into DrawingML line properties. It holds no state, so the shared
    /// Instance is used.
    /// </summary>
    internal class CT_ShapeOutlineVisitor : IShapeOutlineVisitor<ObjectModelExcelDocumentManager, Ig.CT_LineProperties>
    {
        #region Instance

        internal static readonly CT_ShapeOutlineVisitor Instance = new CT_ShapeOutlineVisitor();

        #endregion // Instance

        /// <summary>
        /// Head and tail line ends are copied only when set. When they are absent, the ends are
        /// left out of the line properties.
        /// </summary>
        private static void PopulateLineEndProperties2007(ShapeOutline outline, Ig.CT_LineProperties lineProperties)
        {
            if (outline.HeadEndProperties != null)
                lineProperties.HeadEnd = (Ig.CT_LineEndProperties)outline.HeadEndProperties;

            if (outline.TailEndProperties != null)
                lineProperties.TailEnd = (Ig.CT_LineEndProperties)outline.TailEndProperties;
        }

        #region IShapeOutlineVisitor<ObjectModelExcelDocumentManager,CT_LineProperties> Members

        public Ig.CT_LineProperties VisitNoOutline(ShapeOutlineNoOutline outline, ObjectModelExcelDocumentManager argument)
        {
            Ig.CT_LineProperties retVal = new Ig.CT_LineProperties();
            // Even when the outline is hidden, the line ends are still written so they survive a
            // save.
            retVal.Fill = new Ig.CT_NoFillProperties();
            PopulateLineEndProperties2007(outline, retVal);
            return retVal;
        }

        public Ig.CT_LineProperties VisitSolid(ShapeOutlineSolid outline, ObjectModelExcelDocumentManager argument)
        {
            Ig.CT_LineProperties retVal = new Ig.CT_LineProperties();
            retVal.Fill = ObjectModelDrawingPartManager.CreateCT_SolidFillProperties(outline.ColorInfo);

            // A width of 0 leaves out the W attribute, so the width is taken from the default
            // instead of being written as zero.
            if (outline.WidthInternal != 0)
                retVal.W = new Ig.ST_LineWidth(outline.WidthInternal);

            PopulateLineEndProperties2007(outline, retVal);
            return retVal;
        }

        #endregion
    }

    /// <summary>
    /// Fills in unset values of a chart text font from the given default run properties, then hands
    /// off to UltimateFontDefaultsResolver for anything still unset.
    /// </summary>
    internal class DefRprFontResolver : IWorkbookFontDefaultsResolver
    {
        private Workbook _workbook;
        private Ig.CT_TextCharacterProperties _defRPr;
        private WorkbookFontData _font;

        internal DefRprFontResolver(Ig.CT_TextCharacterProperties defRPr, Workbook wb)
        {
            _defRPr = defRPr;
            _workbook = wb;
        }

        #region IWorkbookFontDefaultsResolver members

        void IWorkbookFontDefaultsResolver.ResolveDefaults(WorkbookFontData font)
        {
            if (font == null)
                return;

            // The default font is built on the first call and cached, so one resolver serves many
            // fonts without rebuilding it from the run properties.
            if (_font == null)
                _font = CreateFont(_defRPr, _workbook);

            // A value is copied only while the target still holds its "unset" marker. For most
            // properties that is Default; for ColorInfo it is null, for Height a negative value,
            // and for Name null or empty. Values already set are never overwritten.
            if (font.Bold == ExcelDefaultableBoolean.Default)
                font.Bold = _font.Bold;

            if (font.ColorInfo == null)
                font.ColorInfo = _font.ColorInfo;

            if (font.Height < 0)
                font.Height = _font.Height;

            if (font.Italic == ExcelDefaultableBoolean.Default)
                font.Italic = _font.Italic;

            if (string.IsNullOrEmpty(font.Name))
                font.Name = _font.Name;

            if (font.Strikeout == ExcelDefaultableBoolean.Default)
                font.Strikeout = _font.Strikeout;

            if (font.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default)
                font.SuperscriptSubscriptStyle = _font.SuperscriptSubscriptStyle;

            if (font.UnderlineStyle == FontUnderlineStyle.Default)
                font.UnderlineStyle = _font.UnderlineStyle;

            // This runs last so that the run properties take precedence and the final resolver
            // supplies only what they left unset.
            UltimateFontDefaultsResolver.Instance.ResolveDefaults(font);
        }

        #endregion

        /// <summary>
        /// Maps DrawingML run properties onto a WorkbookFontData. An attribute missing from rPr
        /// leaves the matching font value at its unset marker. Null rPr gives null.
        /// </summary>
        private static WorkbookFontData CreateFont(Ig.CT_TextCharacterProperties rPr, Workbook wb)
        {
            if (rPr == null)
                return null;

            WorkbookFontData font = new WorkbookFontData(wb);
            font.Bold = rPr.B.ToExcelDefaultableBoolean();
            font.Italic = rPr.I.ToExcelDefaultableBoolean();
            font.UnderlineStyle = rPr.U == null ? FontUnderlineStyle.Default : rPr.U.Value.ToFontUnderlineStyle();
            
            // A missing strike attribute stays Default. noStrike maps to False, and every other
            // strike type, single or double, maps to True, because the font holds only an on/off
            // strikeout.
            switch (rPr.Strike)
            {
                case null:
                    font.Strikeout = ExcelDefaultableBoolean.Default;
                    break;
                case ST_TextStrikeType.noStrike:
                    font.Strikeout = ExcelDefaultableBoolean.False;
                    break;
                default:
                    font.Strikeout = ExcelDefaultableBoolean.True;
                    break;
            }
            font.Name = global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.DMLChartUtils.TextCharacterPropertiesToTypeface(rPr);

            // Color is converted only when a fill is present, which leaves ColorInfo null so that
            // ResolveDefaults can still fill it in.
            if (rPr.Fill != null)
                font.ColorInfo = rPr.Fill.ToWorkbookColorInfo(wb);
            
            // Size is converted to twips because WorkbookFontData.Height is kept in that unit.
            // When Sz is missing, Height keeps its initial value.
            if (rPr.Sz != null)
                font.Height = global::Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.ToTwips(rPr.Sz.Value);

            return font;
        }
    }

    internal sealed class ObjectModelExtendedPropertiesPartManager : Ig.PartManagers.ExtendedPropertiesPartManager
    {
        #region Constant Variables
        private const string DefaultApplicationValue = "Microsoft Excel";
        private const string DefaultAppVersionValue = "12.0000";
        private const int DefaultDocSecurityValue = 0;
        private const bool DefaultHyperlinksChangedValue = false;
        private const bool DefaultLinksUpToDateValue = false;
        private const bool DefaultScaleCropValue = false;
        private const bool DefaultSharedDocValue = false;
        #endregion // Constant Variables

        #region Static

        /// <summary>
        /// Only one instance exists because the constructor is private. All callbacks are static,
        /// and the per-load state lives on the part manager's context stack.
        /// </summary>
        public static readonly ObjectModelExtendedPropertiesPartManager Instance = new ObjectModelExtendedPropertiesPartManager();

        #endregion

        #region Constructor

        /// <summary>
        /// The Load* handlers are tied to element names in the extended properties namespace.
        /// Properties must load before Company and Manager, because only its handler pushes the
        /// DocumentProperties those two read from the context stack.
        /// </summary>
        private ObjectModelExtendedPropertiesPartManager()
        {
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/AppVersion", LoadAppVersionElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Application", LoadApplicationElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Company", LoadCompanyElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/DocSecurity", LoadDocSecurityElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/HeadingPairs", LoadHeadingPairsElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/HyperlinksChanged", LoadHyperlinksChangedElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/LinksUpToDate", LoadLinksUpToDateElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Manager", LoadManagerElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Properties", LoadPropertiesElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/ScaleCrop", LoadScaleCropElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/SharedDoc", LoadSharedDocElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/TitlesOfParts", LoadTitlesOfPartsElement, true);
            // The variant element callbacks let the vectors inside HeadingPairs and TitlesOfParts
            // be parsed. The vector end callback runs once the children of each vector have been
            // read.
            Ig.NamespaceDefinitions.OfficeDocumentDocPropsVTypes.RegisterVariantElementCallbacks(this);
            this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/vector", LoadVectorEndElement, true);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Writes the extended properties part in a fixed element order. Each Write*Element call
        /// opens an element, and the WriteEndElement right after it closes that element. The final
        /// WriteEndElement closes the Properties root. Moving or dropping one of these calls would
        /// nest the later elements wrongly.
        /// </summary>
        protected override global::Infragistics.Documents.Core.WorkItem SaveCore(object context)
        {
            Workbook workbook = this.ExcelDocumentManager.Workbook;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WritePropertiesElement(this);
            //
            //<Application>
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteApplicationElement(this, DefaultApplicationValue);
            //</Application>
            this.XmlWriteManager.WriteEndElement();
            //
            //<DocSecurity>
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteDocSecurityElement(this, DefaultDocSecurityValue);
            //</DocSecurity>
            this.XmlWriteManager.WriteEndElement();
            //
            //<ScaleCrop>
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteScaleCropElement(this, DefaultScaleCropValue);
            //</ScaleCrop>
            this.XmlWriteManager.WriteEndElement();
            //
            //<HeadingPairs>
            IList<Sheet> sheets = this.ExcelDocumentManager.SaveManager.Sheets;
            // Both counters start at zero so that a workbook with no sheets of either kind adds no
            // pair for it.
            int worksheetCount = 0;
            int chartSheetCount = 0;

            // Only worksheets and chart sheets are counted here. A sheet of any other type is in
            // neither count but is still listed by name under TitlesOfParts.
            for (int i = 0; i < sheets.Count; i++)
            {
                Sheet sheet = sheets[i];
				if (sheet.Type == SheetType.Worksheet)
                    worksheetCount++;
				else if (sheet.Type == SheetType.Chartsheet)
                    chartSheetCount++;
            }

            // The list alternates a group label with its count. For example, 3 worksheets, 1 chart
            // sheet and 2 named references give ["Worksheets", 3, "Charts", 1, "Named Ranges", 2].
            // A group whose count is zero is left out entirely, so no pair ever carries a count of
            // 0.
            List<object> headingPairs = new List<object>();

            if (worksheetCount > 0)
            {
                headingPairs.Add("Worksheets");
                headingPairs.Add(worksheetCount);
            }

            if (chartSheetCount > 0)
            {
                headingPairs.Add("Charts");
                headingPairs.Add(chartSheetCount);
            }

            // Named references count toward HeadingPairs only. Their names are not added to
            // TitlesOfParts, which holds sheet names alone.
            if (workbook.NamedReferences.Count != 0)
            {
                headingPairs.Add("Named Ranges");
                headingPairs.Add(workbook.NamedReferences.Count);
            }

            // The pairs mix strings and integers, so the vector is written with the variant base
            // type rather than a single scalar type.
            Ig.NamespaceDefinitions.CT_Vector headingPairsVector = new Ig.NamespaceDefinitions.CT_Vector(headingPairs, Ig.ST_VectorBaseType.variant);
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteHeadingPairsElement(this);
            Ig.NamespaceDefinitions.OfficeDocumentDocPropsVTypes.SaveVector(this, headingPairsVector);
            this.XmlWriteManager.WriteEndElement();
            //</HeadingPairs>
            //
            //<TitlesOfParts>
            headingPairsVector = new Ig.NamespaceDefinitions.CT_Vector(sheets.Count, Ig.ST_VectorBaseType.lpstr);
            // The loop bound is the vector length, which was created from sheets.Count, so the
            // index stays within the sheet list.
            for (int i = 0; i < headingPairsVector.Elements.Length; i++)
                headingPairsVector.Elements[i] = sheets[i].Name;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteTitlesOfPartsElement(this);
            Ig.NamespaceDefinitions.OfficeDocumentDocPropsVTypes.SaveVector(this, headingPairsVector);
            this.XmlWriteManager.WriteEndElement();
            //</TitlesOfParts>
            //
            if (!string.IsNullOrWhiteSpace(workbook.DocumentProperties.Manager))
            {
                //<Manager>
                Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteManagerElement(this, workbook.DocumentProperties.Manager.Trim());
                //</Manager>
                this.XmlWriteManager.WriteEndElement();
            }
            //
            if (!string.IsNullOrEmpty(workbook.DocumentProperties.Company))
            {
                //<Company>
                Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteCompanyElement(this, workbook.DocumentProperties.Company);
                //</Company>
                this.XmlWriteManager.WriteEndElement();
            }
            //
            //<LinksUpToDate>
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteLinksUpToDateElement(this, DefaultLinksUpToDateValue);
            //</LinksUpToDate>
            this.XmlWriteManager.WriteEndElement();
            //
            //<SharedDoc>
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteSharedDocElement(this, DefaultSharedDocValue);
            //</SharedDoc>
            this.XmlWriteManager.WriteEndElement();
            //
            //<HyperlinksChanged>
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteHyperlinksChangedElement(this, DefaultHyperlinksChangedValue);
            //</HyperlinksChanged>
            this.XmlWriteManager.WriteEndElement();
            //
            //<AppVersion>
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.WriteAppVersionElement(this, DefaultAppVersionValue);
            //</AppVersion>
            this.XmlWriteManager.WriteEndElement();

            this.XmlWriteManager.WriteEndElement();
            // No further work item is returned, so the save ends with this part.
            return null;
        }

        #endregion // Overrides

        #region Methods

        #region OnElementLoaded

        // <summary>
        // Called when the AppVersion element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'AppVersion' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadAppVersionElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            string apppVersionElement;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadAppVersionElement(partManager, out apppVersionElement);
        }

        // <summary>
        // Called when the Application element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'Application' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadApplicationElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            string application;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadApplicationElement(partManager, out application);
        }

        // <summary>
        // Called when the Company element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'Company' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadCompanyElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            // Without a DocumentProperties on the context stack, for example when no Properties
            // element was handled first, the Company value is not read and nothing is set.
            DocumentProperties documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;

            string company;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadCompanyElement(partManager, out company);
            documentProperties.Company = company;
        }

        // <summary>
        // Called when the DocSecurity element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'DocSecurity' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadDocSecurityElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            int docSecurity;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadDocSecurityElement(partManager, out docSecurity);
        }

        // <summary>
        // Called when the HeadingPairs element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'HeadingPairs' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Required by framework")]
        private static void LoadHeadingPairsElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {

        }

        // <summary>
        // Called when the HyperlinksChanged element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'HyperlinksChanged' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadHyperlinksChangedElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            bool hyperlinksChanged;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadHyperlinksChangedElement(partManager, out hyperlinksChanged);
        }

        // <summary>
        // Called when the LinksUpToDate element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'LinksUpToDate' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadLinksUpToDateElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            bool linksUpToDate;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadLinksUpToDateElement(partManager, out linksUpToDate);
        }

        // <summary>
        // Called when the Manager element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'Manager' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadManagerElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            // Same rule as for Company: the handler does nothing unless a DocumentProperties is on
            // the context stack.
            DocumentProperties documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;

            string manager;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadManagerElement(partManager, out manager);
            // The value is stored as read. On save, though, Manager is trimmed, and it is skipped
            // when it is null, empty or whitespace only.
            documentProperties.Manager = manager;
        }

        // <summary>
        // Called when the Properties element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'Properties' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded. The workbook's document properties are pushed onto the context stack.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadPropertiesElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            // The workbook's DocumentProperties is pushed here so that the Company and Manager
            // handlers can find it with ContextStack.Get.
            ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);
            partManager.ContextStack.Push(documentManager.Workbook.DocumentProperties);
        }

        // <summary>
        // Called when the ScaleCrop element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'ScaleCrop' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]

        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadScaleCropElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            bool scaleCrop;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadScaleCropElement(partManager, out scaleCrop);
        }

        // <summary>
        // Called when the SharedDoc element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'SharedDoc' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadSharedDocElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            bool sharedDoc;
            Ig.NamespaceDefinitions.OfficeDocumentExtendedProperties.ReadSharedDocElement(partManager, out sharedDoc);
        }

        // <summary>
        // Called when the TitlesOfParts element has been loaded.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'TitlesOfParts' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/extendedProperties' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Required by framework")]
        private static void LoadTitlesOfPartsElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {

        }

        // <summary>
        // Called when the a Vector element has been loaded and the context is made available.
        // </summary>
        // <param name="partManager">The part manager which was used to load the element.</param>
        // <remarks>
        // <para class="body">
        // This will be called when the 'vector' element from the
        // 'http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes' namespace
        // is loaded.
        // </para>
        // </remarks>
        [Pure]
        [SuppressMessage("Microsoft.Contracts", "PurityAnalyzer : Method marked with Pure attribute, but it calls another method which is not marked pure")]
        private static void LoadVectorEndElement(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            Ig.NamespaceDefinitions.CT_Vector vector = partManager.ContextStack.Get<Ig.NamespaceDefinitions.CT_Vector>();
        }

        #endregion // OnElementLoaded

        #endregion // Methods

        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return GetExcelDocumentManager(this); }
        }

        #region Private Helpers

        /// <summary>
        /// This cast assumes that this part manager is always driven by an
        /// ObjectModelExcelDocumentManager; any other document manager type throws
        /// InvalidCastException.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(Ig.PartManagers.XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        #endregion // Private Helpers
    }
}
