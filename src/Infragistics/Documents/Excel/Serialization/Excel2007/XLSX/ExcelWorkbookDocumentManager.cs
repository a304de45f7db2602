using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using System.IO;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX
{
	/// <summary>
	/// Defines a base class for managing content and elements in an OpenXML workbook.
	/// </summary>
	internal abstract class ExcelWorkbookDocumentManager : ExcelDocumentManager
	{
		#region Member Variables

		/// <summary>
		/// Set once in the constructor and never replaced afterwards.
		/// </summary>
		private readonly Workbook _workbook;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ExcelWorkbookDocumentManager"/> class.
		/// </summary>
		/// <param name="workbook">Instance of the <see cref="Workbook"/> on which this operation is acting.</param>
		/// <param name="majorFonts">Major font collection from the theme part.</param>
		/// <param name="minorFonts">Minor font collection from the theme part</param>
		/// <param name="packageFactory">Instance of the <see cref="IPackageFactory"/> used to create and read the package part.</param>
		/// <param name="stream">Stream that contains the content.</param>
		/// <param name="isLoading">Value indicating whether we are loading a workbook from a stream or indicating that the manager is being used to save to a stream.</param>
		/// <param name="conformance">Value indicating the conformance class of the document.</param>
		protected ExcelWorkbookDocumentManager(
			Workbook workbook,
			WorkbookLoadManagerExcel2007.FontCollection majorFonts,
			WorkbookLoadManagerExcel2007.FontCollection minorFonts,
			IPackageFactory packageFactory,
			Stream stream,
            bool isLoading,
            ST_ConformanceClass? conformance)
            : base(packageFactory, stream, isLoading, conformance)
		{
			_workbook = workbook;
            // A ThemePartInfo is always created here, even when both font collections are null, as
            // they are when saving. The setter can still replace it later, or set it to null.
            this.ThemePartInfo = new ThemePartInfo
            {
                MajorFonts = majorFonts,
                MinorFonts = minorFonts
            };
		}

		#endregion // Constructor	

		#region Properties



		/// <summary>
		/// Returns the major font collection from the theme part.
		/// </summary>
		public WorkbookLoadManagerExcel2007.FontCollection MajorFonts
		{
			get
			{
                // The null check matters because the ThemePartInfo setter is public and can set it
                // to null.
                return this.ThemePartInfo == null ? null : this.ThemePartInfo.MajorFonts;
            }
		}

		/// <summary>
		/// Returns the minor font collection from the theme part.
		/// </summary>
		public WorkbookLoadManagerExcel2007.FontCollection MinorFonts
		{
			get
			{
                return this.ThemePartInfo == null ? null : this.ThemePartInfo.MinorFonts;
            }
		}

        /// <summary>
		/// Returns the <see cref="Workbook"/> instance on which this operation is acting.
		/// </summary>
		public Workbook Workbook
		{
			get
			{
				return _workbook;
			}
		}

        /// <summary>
        /// Holds the theme fonts and format scheme. The constructor fills only the fonts, and
        /// FormatScheme stays null until something else sets it.
        /// </summary>
        public ThemePartInfo ThemePartInfo
        {
            get;
            set;
        }
        #endregion // Properties
    }

    /// <summary>
    /// Object to hold font informtion and formatting pased from the theme part when loading.
    /// </summary>
    internal class ThemePartInfo
    {
        /// <summary>
        /// Returns the major font collection from the theme part.
        /// </summary>
        public WorkbookLoadManagerExcel2007.FontCollection MajorFonts
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the minor font collection from the theme part.
        /// </summary>
        public WorkbookLoadManagerExcel2007.FontCollection MinorFonts
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the format scheme from the theme part
        /// </summary>
        public CT_StyleMatrix FormatScheme
        {
            get;
            set;
        }

    }
}
