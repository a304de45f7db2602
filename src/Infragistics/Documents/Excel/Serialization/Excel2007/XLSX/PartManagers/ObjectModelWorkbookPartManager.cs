#region Using directive

using System.Runtime.CompilerServices;

using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;

using EXCEL = Infragistics.Documents.Excel;
using XLSX = Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;

#endregion // Using directive

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    #region ObjectModelWorkbookPartManager Class

    /// <summary>
    /// Part Manager of type <see cref="ObjectModelWorkbook"/>
    /// </summary>
    // [Snippet:PartManagerClass]
    internal sealed class ObjectModelWorkbookPartManager : ObjectModelWorkbookPartManagerBase
    {
        #region Constructor

        /// <summary>
        /// The constructor is private so the only instance is Instance; every package write or read
        /// shares that one object, so it must keep no per-workbook state.
        /// </summary>
        private ObjectModelWorkbookPartManager()
        {
        } //end of method ObjectModelWorkbookPartManager()

        #endregion // Constructor

        #region ContentType [Property]

        /// <summary>
        /// Gets the part content type
        /// </summary>
        /// <value>The part content type.</value>
        public override string ContentType
        {
            // The getter returns the same value on every call and takes no input, so it cannot
            // fail on empty or missing data.
            get
            {
                // WorkbookContentTypeValue comes from the base class; changing it here alters the
                // content type recorded for the main workbook part in the package, which readers
                // use to locate that part.
                return WorkbookContentTypeValue;
            }
        } //end of property ContentType

        #endregion // ContentType [Property]

		#region Instance [Constant]

		/// <summary>
        /// the singleton instance of the manager.
        /// </summary>
        public static readonly ObjectModelWorkbookPartManager Instance = new ObjectModelWorkbookPartManager();

        #endregion // Instance [Constant]
    }

    // [/Snippet:PartManagerClass]

    #endregion // ObjectModelWorkbookPartManager Class
} //end of namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
