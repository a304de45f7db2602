/*
 * Save options that add an optional internal filter on top of the shared package-factory handling.
 */
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel
{
    public class WorkbookSaveOptions : WorkbookOptionsBase
    {
        private WorkbookSaveFilter _filter;

        public WorkbookSaveOptions(IPackageFactory packageFactory = null)
            : base(packageFactory)
        {
        }

        internal WorkbookSaveFilter Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        /// <summary>
        /// Falls back to the default filter when either the options object or its filter is null,
        /// so callers always receive a filter.
        /// </summary>
        internal static WorkbookSaveFilter GetFilter(WorkbookSaveOptions options)
        {
            if (options == null)
                return DefaultWorkbookSaveFilter.Instance;

            return options._filter ?? DefaultWorkbookSaveFilter.Instance;
        }
    }
}
