/*
 * Routes cell-format edits made through a proxy into the conditional format that owns the format
 * data. The data lives on the owner, not in the proxy. The constructor seeds the base with the
 * owner's CellFormatData, and BeforeSet writes the base's element back to the owner. Element reads
 * the data from the owner, and AfterSet tells the workbook that the conditional format changed.
 */
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel
{
    internal sealed class ConditionalFormatOwnedFormatProxy: WorksheetCellFormatProxy
    {
        #region Constructor
        public ConditionalFormatOwnedFormatProxy(GenericCachedCollectionEx<WorksheetCellFormatData> collection, ConditionalFormatBase conditionalFormat)
            : base(conditionalFormat.CellFormatData, collection, conditionalFormat)
        { }
        #endregion Constructor

            #region Public overrides

        public override void  AfterSet(GenericCachedCollection<WorksheetCellFormatData> collection)
        {
        	// The base's post-set work runs first, and only then is the workbook told that the
        	// conditional format changed.
        	base.AfterSet(collection);
            ((ConditionalFormatBase)Owner).NotifyWorkbookOnConditonalFormatChanged();
        }

        public override GenericCachedCollection<WorksheetCellFormatData> BeforeSet(bool willModifyElement)
        {
            ConditionalFormatBase conditionalFormat = Owner as ConditionalFormatBase;

            // The collection the base reports is returned unchanged to the caller.
            GenericCachedCollection<WorksheetCellFormatData> oldOwningCollection = base.BeforeSet(willModifyElement);

            // Stores whatever element the base left in this proxy onto the owner, so the Element
            // getter, which reads from the owner, agrees with the proxy.
            conditionalFormat.CellFormatData = this.element;
            return oldOwningCollection;
            
        }
            #endregion Public overrides

            #region Protected properties
        protected override ChangeInfo[] ChangeInfos
        {
            get
            {
                return ConditionalFormatOwnedFormatProxy._ChangeInfos;
            }
        }

        /// <summary>
        /// Built once and shared by every instance: edits through this proxy count as
        /// conditional-format changes that need the FormatCells worksheet permission.
        /// </summary>
        static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos(ExcelChangeAction.ConditionalFormat, WorksheetPermissions.FormatCells);

        protected internal override ExcelChangeAction ChangeType
        {
            get
            {
                return ExcelChangeAction.ConditionalFormat;
            }
        }

        #region Element

        /// <summary>
        /// Reads through to the owner on each access rather than using a cached field, so it shows
        /// what BeforeSet last stored there.
        /// </summary>
        public override WorksheetCellFormatData Element
        {
            get 
            {
                ConditionalFormatBase conditionalFormat = this.Owner as ConditionalFormatBase;
                return conditionalFormat.CellFormatData;
            }
            
        }

        
        #endregion Element
            #endregion Protected properties

            #region Protected internal properties
        protected internal override Worksheet Worksheet
        {
            get 
            {
                ConditionalFormatBase conditionalFormat = Owner as ConditionalFormatBase;

                // Gives null rather than throwing when the owner is not a conditional format.
                if (conditionalFormat == null)
                    return null;
                return conditionalFormat.Worksheet;
            }
        }

        #endregion      
    }
}
