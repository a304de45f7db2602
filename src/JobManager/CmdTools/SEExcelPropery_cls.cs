/*
 * Carries one spreadsheet row as raw strings and adds two computed read-only views: Project, which
 * is the product group, and OwningGroup, which is the group text with a fixed suffix.
 * SEExcelProperies_cls fills the raw setters while loading and reads the computed getters when
 * copying values onto an object.
 */
namespace JobManager.CmdTools
{
    public class SEExcelPropery_cls
    {
        private string _CADFilesystem_DPNE;
        private string _OwningUser;
        private string _ProductGroup;
        private string _OwningGroupExcel;

        /// <summary>
        /// Everything starts as an empty string, so the computed getters give "" or just the suffix
        /// instead of failing on null.
        /// </summary>
        public SEExcelPropery_cls()
        {
            CADFilesystem_DPNE = "";
            OwningUser = "";
            ProductGroup = "";
            OwningGroupExcel = "";
        }

        public string CADFilesystem_DPNE
        {
            get { return _CADFilesystem_DPNE; }
            set { _CADFilesystem_DPNE = value; }
        }

        public string OwningUser
        {
            get { return _OwningUser; }
            set { _OwningUser = value; }
        }

        public string ProductGroup
        {
            get { return _ProductGroup; }
            set { _ProductGroup = value; }
        }

        public string OwningGroupExcel
        {
            get { return _OwningGroupExcel; }
            set { _OwningGroupExcel = value; }
        }

        /// <summary>
        /// Project stores nothing of its own. It always mirrors ProductGroup.
        /// </summary>
        public string Project
        {
            get
            {
                return ProductGroup;
            }
        }

        public string OwningGroup
        {
            get
            {
                // The group is suffixed with ".Backend.QUATATEC"; for example "Eng" becomes
                // "Eng.Backend.QUATATEC", and an empty cell gives ".Backend.QUATATEC".
                return string.Format("{0}.Backend.QUATATEC", OwningGroupExcel);
            }
        }

    }



}
