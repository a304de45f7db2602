/*
 * Holds descriptive data for one dataset and the files it references, as [Serializable] records
 * with public get/set properties and parameterless constructors. Dataset_Info_cls owns a list of
 * NamedRef_Info_cls entries and can be reset in place for reuse, keeping only its item revision
 * ID. Text fields start as empty strings and dates start at 1 January 1900.
 * JobDataObjectsPackage_cls.WriteToXml treats that same date as an unset job end time.
 */
using System;
using System.Collections.Generic;
using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable]
    public class Dataset_Info_cls
    {
        private string _DatasetItemRevID = null;

        private string _DatasetName = null;
        private string _DatasetDescription = null;
        private string _DatasetPUID = null;
        private string _DatasetCLIName = null;

        /// <summary>
        /// default(DateTime) is only the initial field value: the constructor replaces both dates
        /// with 1900-01-01 through ResetToDefaultValue.
        /// </summary>
        private DateTime _DatasetCreationDate = default(DateTime);
        private string _DatasetCreationUser = null;
        private DateTime _DatasetLastModDate = default(DateTime);
        private string _DatasetLastModUser = null;
        private string _DatasetGroup = null;
        private string _DatasetOwningSite = null;
        private List<NamedRef_Info_cls> _NamedRefInfos = null;
        private string _DatasetRelation = null;
        private string _DatasetType = null;

        /// <summary>
        /// The list must exist before ResetToDefaultValue runs, because that method calls
        /// NamedRefInfos.Clear() and would throw on a null list. DatasetItemRevID is the one string
        /// this constructor leaves null.
        /// </summary>
        public Dataset_Info_cls()
        {
            DatasetPUID = "";
            DatasetCLIName = "";
            NamedRefInfos = new List<NamedRef_Info_cls>();
            ResetToDefaultValue();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so all defaults and the empty list are in
        /// place before the revision ID is stored.
        /// </summary>
        public Dataset_Info_cls(string ItemRevID_p) : this()
        {
            DatasetItemRevID = ItemRevID_p;
        }

        /// <summary>
        /// Clears the existing list in place rather than replacing it, so a caller holding the same
        /// list object sees it emptied. DatasetItemRevID is not touched, so a reset object keeps
        /// its item revision. Every other field goes back to an empty string or the 1900-01-01
        /// date.
        /// </summary>
        public void ResetToDefaultValue()
        {
            NamedRefInfos.Clear();

            DatasetPUID = "";
            DatasetCLIName = "";
            DatasetCreationDate = new DateTime(1900, 1, 1);
            DatasetCreationUser = "";
            DatasetLastModDate = new DateTime(1900, 1, 1);
            DatasetLastModUser = "";
            DatasetLastModDate = new DateTime(1900, 1, 1);
            DatasetGroup = "";
            DatasetOwningSite = "";
            DatasetRelation = "";
            DatasetType = "";

            DatasetName = "";
            DatasetDescription = "";
        }

        public string DatasetItemRevID
        {
            get { return _DatasetItemRevID; }
            set { _DatasetItemRevID = value; }
        }

        public string DatasetName
        {
            get { return this._DatasetName; }
            set { this._DatasetName = value; }
        }

        public string DatasetDescription
        {
            get { return this._DatasetDescription; }
            set { this._DatasetDescription = value; }

        }

        public string DatasetPUID
        {
            get { return this._DatasetPUID; }
            set { this._DatasetPUID = value; }
        }

        public string DatasetCLIName
        {
            get { return this._DatasetCLIName; }
            set { this._DatasetCLIName = value; }
        }

        public DateTime DatasetCreationDate
        {
            get { return this._DatasetCreationDate; }
            set { this._DatasetCreationDate = value; }
        }

        public string DatasetCreationUser
        {
            get { return this._DatasetCreationUser; }
            set { this._DatasetCreationUser = value; }
        }

        public DateTime DatasetLastModDate
        {
            get { return this._DatasetLastModDate; }
            set { this._DatasetLastModDate = value; }
        }

        public string DatasetLastModUser
        {
            get { return this._DatasetLastModUser; }
            set { this._DatasetLastModUser = value; }
        }

        public string DatasetGroup
        {
            get { return this._DatasetGroup; }
            set { this._DatasetGroup = value; }
        }

        public string DatasetOwningSite
        {
            get { return this._DatasetOwningSite; }
            set { this._DatasetOwningSite = value; }
        }

        /// <summary>
        /// The setter accepts any list, including null. Setting null makes a later
        /// ResetToDefaultValue throw, since that method clears whatever list is stored here.
        /// </summary>
        public List<NamedRef_Info_cls> NamedRefInfos
        {
            get { return this._NamedRefInfos; }
            set { this._NamedRefInfos = value; }
        }

        public string DatasetRelation
        {
            get { return this._DatasetRelation; }
            set { this._DatasetRelation = value; }
        }

        public string DatasetType
        {
            get { return this._DatasetType; }
            set { this._DatasetType = value; }
        }
    }

    /// <summary>
    /// One file-reference entry as held in Dataset_Info_cls.NamedRefInfos. It stores its own copy
    /// of a dataset CLI name, supplied through the one-argument constructor.
    /// </summary>
    [Serializable]
    public class NamedRef_Info_cls
    {
        private string _NamedRefDatasetCLIName = null;
        private string _NamedRefPUID = null;
        private string _NamedRefFileName_NE = null;
        private string _NamedRefVolume = null;
        private string _NamedRefFileName_DPNE = null;
        private string _NamedRefFileHashCode = null;

        private DateTime _NamedRefLastModDate = default(DateTime);
        private string _NamedReference = null;

        /// <summary>
        /// Leaves NamedRefDatasetCLIName null while the other strings start empty, so
        /// NamedRefCLIAndId then yields a leading space followed by the file name.
        /// </summary>
        public NamedRef_Info_cls()
        {
            NamedRefPUID = "";
            NamedRefFileName_NE = "";
            NamedRefVolume = "";
            NamedRefFileName_DPNE = "";
            NamedRefFileHashCode = "";

            NamedRefLastModDate = new DateTime(1900, 1, 1);
            NamedReference = "";
        }

        /// <summary>
        /// Sets the same defaults as the parameterless constructor without chaining to it, so any
        /// default added there must also be added here.
        /// </summary>
        public NamedRef_Info_cls(string DatasetCLIName_p)
        {
            NamedRefPUID = "";
            NamedRefFileName_NE = "";
            NamedRefVolume = "";
            NamedRefFileName_DPNE = "";
            NamedRefFileHashCode = "";

            NamedRefLastModDate = new DateTime(1900, 1, 1);
            NamedReference = "";
            NamedRefDatasetCLIName = DatasetCLIName_p;
        }

        public string NamedRefDatasetCLIName
        {
            get { return this._NamedRefDatasetCLIName; }
            set { this._NamedRefDatasetCLIName = value; }
        }

        /// <summary>
        /// Computed on each read from the CLI name and NamedRefFileName_NE, joined by one space.
        /// For example, "ABC" and "part.txt" give "ABC part.txt". A null part concatenates as empty
        /// text. It has no setter and stores nothing.
        /// </summary>
        public string NamedRefCLIAndId
        {
            get
            {
                return (NamedRefDatasetCLIName + " " + NamedRefFileName_NE);
            }
        }

        public string NamedRefPUID
        {
            get { return this._NamedRefPUID; }
            set { this._NamedRefPUID = value; }
        }

        public string NamedRefFileName_NE
        {
            get { return this._NamedRefFileName_NE; }
            set { this._NamedRefFileName_NE = value; }
        }

        public string NamedRefVolume
        {
            get { return this._NamedRefVolume; }
            set { this._NamedRefVolume = value; }
        }

        public string NamedRefFileName_DPNE
        {
            get { return this._NamedRefFileName_DPNE; }
            set { this._NamedRefFileName_DPNE = value; }
        }

        public string NamedRefFileHashCode
        {
            get { return this._NamedRefFileHashCode; }
            set { this._NamedRefFileHashCode = value; }
        }

        public DateTime NamedRefLastModDate
        {
            get { return this._NamedRefLastModDate; }
            set { this._NamedRefLastModDate = value; }
        }

        public string NamedReference
        {
            get { return this._NamedReference; }
            set { this._NamedReference = value; }
        }
    }
}
