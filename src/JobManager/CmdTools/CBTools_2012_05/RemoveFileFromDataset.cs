using System.Linq;
using System.Windows.Forms;

namespace JobManager.CmdTools.CBTools_2012_05
{
    /// <summary>
    /// This class holds related information to an actual dataset if requested by user to delete a 
    /// file from the dataset
    /// </summary>
    class RemoveFileFromDataset_cls
    {
        private RemoveFileFromDatasetEntry_cls _dataset;
        /// <summary>
        /// The dataset which should be changed
        /// </summary>
        public RemoveFileFromDatasetEntry_cls dataset
        {
            get { return _dataset; }
            set { _dataset = value; }
        }

        private RemoveFileFromDatasetEntry_cls _namedRef;
        /// <summary>
        /// The named reference of the requested file
        /// </summary>
        public RemoveFileFromDatasetEntry_cls namedRef
        {
            get { return _namedRef; }
            set { _namedRef = value; }
        }

        private RemoveFileFromDatasetEntry_cls _exportFile_DPNE;
        /// <summary>
        /// Path to the export file
        /// </summary>
        public RemoveFileFromDatasetEntry_cls exportFile_DPNE
        {
            get { return _exportFile_DPNE; }
            set { _exportFile_DPNE = value; }
        }

        private RemoveFileFromDatasetEntry_cls _fileExp;
        /// <summary>
        /// Indicates whether the Export File shall be exported or not
        /// </summary>
        public RemoveFileFromDatasetEntry_cls fileExp
        {
            get { return _fileExp; }
            set { _fileExp = value; }
        }

        private RemoveFileFromDatasetEntry_cls _remove;
        /// <summary>
        /// Indicates whether the file shall be removed or not
        /// </summary>
        public RemoveFileFromDatasetEntry_cls remove
        {
            get { return _remove; }
            set { _remove = value; }
        }

        /// <summary>
        /// Constructor for the RemoveFileFromDataset_cls
        /// </summary>
        public RemoveFileFromDataset_cls()
        {
            // Each key ends with a colon, which looks like the keyword form used to match settings
            // to their lines.
            dataset = new RemoveFileFromDatasetEntry_cls("DS:", "NA");
            namedRef = new RemoveFileFromDatasetEntry_cls("NamedRef:", "NA");
            exportFile_DPNE = new RemoveFileFromDatasetEntry_cls("ExportFile:", "NA");
            fileExp = new RemoveFileFromDatasetEntry_cls("FileExp:", "NA");
            remove = new RemoveFileFromDatasetEntry_cls("Remove:", "NA");
        }
    }
    /// <summary>
    /// The class is used to select the keywords for the according RemoveFileFromDataset
    /// </summary>
    class RemoveFileFromDatasetEntry_cls
    {
        private string _key;

        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        private string _value;

        public string value
        {
            get { return _value; }
            set { _value = value; }
        }

        // Constructor
        public RemoveFileFromDatasetEntry_cls(string key_p, string value_p)
        {
            this.key = key_p;
            this.value = value_p;
        }
    }
}
