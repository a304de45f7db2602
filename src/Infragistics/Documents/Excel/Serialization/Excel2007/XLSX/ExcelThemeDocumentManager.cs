namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX
{
	using System.IO;
	using Infragistics.Documents.Core.Packaging;
	using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Document manage for the document that defines the workbook theme.
    /// </summary>
    internal class ExcelThemeDocumentManager : ExcelWorkbookDocumentManager
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelThemeDocumentManager"/> class.
        /// </summary>
        /// <param name="packageFactory">The factory used to create the package.</param>
        /// <param name="stream">The <see cref="Stream"/> holding the document.</param>
        /// <param name="isLoading">
        /// true: when the workbook is being loaded, false: when the workbook is being saved.
        /// </param>
        /// <param name="conformance">The conformance class of the document.</param>
        public ExcelThemeDocumentManager(Workbook workbook, WorkbookLoadManagerExcel2007.FontCollection majorFonts, WorkbookLoadManagerExcel2007.FontCollection minorFonts, IPackageFactory packageFactory, Stream stream, bool isLoading, ST_ConformanceClass? conformance)
            : base(workbook, majorFonts, minorFonts, packageFactory, stream, isLoading, conformance)
        {
        }
        #endregion //Constructor

        #region Methods

        #region Initialize
        /// <summary>
        /// Initializes the part managers for the current document.
        /// </summary>
        public override void Initialize()
        {
            // The base workbook part managers are registered first. The theme-manager and theme
            // part prototypes are added on top of them, so this document can read and write the
            // workbook's color and font theme.
            base.Initialize();
            this.RegisterPartManagerPrototype(ObjectModelThemeManagerPartManager.Instance, true);
            this.RegisterPartManagerPrototype(ObjectModelThemePartManager.ThemeManagerInstance, true);
        }
        #endregion //Initialize

        #endregion //Methods
    }
}
