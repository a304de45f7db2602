/*
 * Two serializable data classes describe a PLM item. I_IR_BOM_DS_Info_cls holds item-level
 * metadata and a list of ItemRev_Info_cls. Each revision holds its own metadata, a BOMData_cls and
 * a list of Dataset_Info_cls. Constructors give the strings "", the dates 1 January 1900 and the
 * lists empty instances, so most members of a fresh object are not null. The item class writes
 * itself to an XML file, and reads one back, through one static serializer object.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using static VALSALOR.Tools.JF_ToolsFile;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class I_IR_BOM_DS_Info_cls
    {
        /// <summary>
        /// Both dates default to 1 January 1900, the same value ItemRev_Info_cls uses for its
        /// revision dates.
        /// </summary>
        public I_IR_BOM_DS_Info_cls()
        {
            ItemPUID = "";
            ItemID = "";
            ItemName = "";
            ItemCreationDate = new DateTime(1900, 1, 1);
            ItemCreationUser = "";
            ItemLastModDate = new DateTime(1900, 1, 1);
            ItemLastModUser = "";
            ItemGroup = "";
            ItemOwningSite = "";
            // Starts empty rather than null, so callers can Add revisions at once. The public
            // setter can still replace it with null.
            ItemRevInfos = new List<ItemRev_Info_cls>();
        }

        string _ItemPUID;
        string _ItemID;
        string _ItemName;
        DateTime _ItemCreationDate;
        string _ItemCreationUser;
        DateTime _ItemLastModDate;
        string _ItemLastModUser;
        System.String _ItemGroup;
        System.String _ItemOwningSite;
        List<ItemRev_Info_cls> _ItemRevInfos;

        /// <summary>
        /// Static, so every instance and the static ReadFromXml share one serializer object.
        /// </summary>
        static VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();

        public string ItemPUID
        {
            get { return _ItemPUID; }
            set { _ItemPUID = value; }
        }
        public string ItemID
        {
            get { return _ItemID; }
            set { _ItemID = value; }
        }

        public string ItemName
        {
            get { return _ItemName; }
            set { _ItemName = value; }
        }

        public DateTime ItemCreationDate
        {
            get { return _ItemCreationDate; }
            set { _ItemCreationDate = value; }
        }

        public string ItemCreationUser
        {
            get { return _ItemCreationUser; }
            set { _ItemCreationUser = value; }
        }

        public DateTime ItemLastModDate
        {
            get { return _ItemLastModDate; }
            set { _ItemLastModDate = value; }
        }

        public string ItemLastModUser
        {
            get { return _ItemLastModUser; }
            set { _ItemLastModUser = value; }
        }

        public String ItemGroup
        {
            get { return _ItemGroup; }
            set { _ItemGroup = value; }
        }

        public String ItemOwningSite
        {
            get { return _ItemOwningSite; }
            set { _ItemOwningSite = value; }
        }

        /// <summary>
        /// The setter replaces the whole list. Revisions added to the old list do not carry over.
        /// </summary>
        public List<ItemRev_Info_cls> ItemRevInfos
        {
            get { return _ItemRevInfos; }
            set { _ItemRevInfos = value; }
        }

        /// <summary>
        /// Hands this instance and the target file path to the shared serializer. The file format
        /// and what happens to an existing file depend on that serializer.
        /// </summary>
        public void SaveAsXml(string WriteToFile_DPNE_p)
        {
            JF_ObjectSerialization_Obj.WriteToXML_DPNE(this, WriteToFile_DPNE_p);
        }

        /// <summary>
        /// Static, so a saved file can be loaded without an instance. The type argument fixes the
        /// returned type to match what SaveAsXml wrote.
        /// </summary>
        public static I_IR_BOM_DS_Info_cls ReadFromXml(string ReadFromFile_DPNE_p)
        {
            return JF_ObjectSerialization_Obj.ReadFromXML_DPNE<I_IR_BOM_DS_Info_cls>(ReadFromFile_DPNE_p);
        }

    }


    /// <summary>
    /// One revision of an item: metadata, its BOM data and its datasets, linked to its item only
    /// through the ItemID string.
    /// </summary>
    [Serializable()]
    public class ItemRev_Info_cls
    {
        /// <summary>
        /// Unlike every other string, ItemID is left null here. ItemRevID on a fresh instance is
        /// then "/", since null concatenates as empty.
        /// </summary>
        public ItemRev_Info_cls() { this.ItemRevPUID = ""; this.ItemRevCreationDate = new DateTime(1900, 1, 1); this.ItemRevCreationUser = ""; this.ItemRevLastModDate = new DateTime(1900, 1, 1); this.ItemRevLastModUser = ""; this.ItemRevGroup = ""; this.ItemRevOwningSite = ""; this.RevId = ""; this.ItemRevName = ""; this.ItemRevBOMData = new BOMData_cls(); this.DatasetInfos = new List<Dataset_Info_cls>(); }
        /// <summary>
        /// Same defaults plus ItemID. Example: ItemID "A100" and later RevId "B" give ItemRevID
        /// "A100/B".
        /// </summary>
        public ItemRev_Info_cls(string ItemID_p) { this.ItemRevPUID = ""; this.ItemRevCreationDate = new DateTime(1900, 1, 1); this.ItemRevCreationUser = ""; this.ItemRevLastModDate = new DateTime(1900, 1, 1); this.ItemRevLastModUser = ""; this.ItemRevGroup = ""; this.ItemRevOwningSite = ""; this.RevId = ""; this.ItemRevName = ""; this.ItemRevBOMData = new BOMData_cls(); this.DatasetInfos = new List<Dataset_Info_cls>(); ItemID = ItemID_p; }

        string _ItemID;
        string _ItemRevPUID;
        DateTime _ItemRevCreationDate;
        string _ItemRevCreationUser;
        DateTime _ItemRevLastModDate;
        string _ItemRevLastModUser;
        string _ItemRevGroup;
        string _ItemRevOwningSite;
        string _RevId;
        string _ItemRevName;
        BOMData_cls _ItemRevBOMData;
        List<Dataset_Info_cls> _DatasetInfos;


        public string ItemID
        {
            get { return _ItemID; }
            set { _ItemID = value; }
        }
        public string ItemRevPUID
        {
            get { return _ItemRevPUID; }
            set { _ItemRevPUID = value; }
        }
        /// <summary>
        /// Computed on each read from ItemID and RevId. It has no field or setter, so it always
        /// follows the current values of both.
        /// </summary>
        public string ItemRevID
        {
            get { return ItemID + "/" + RevId; }
        }
        public DateTime ItemRevCreationDate
        {
            get { return _ItemRevCreationDate; }
            set { _ItemRevCreationDate = value; }
        }
        public string ItemRevCreationUser
        {
            get { return _ItemRevCreationUser; }
            set { _ItemRevCreationUser = value; }
        }
        public DateTime ItemRevLastModDate
        {
            get { return _ItemRevLastModDate; }
            set { _ItemRevLastModDate = value; }
        }
        public string ItemRevLastModUser
        {
            get { return _ItemRevLastModUser; }
            set { _ItemRevLastModUser = value; }
        }
        public string ItemRevGroup
        {
            get { return _ItemRevGroup; }
            set { _ItemRevGroup = value; }
        }
        public string ItemRevOwningSite
        {
            get { return _ItemRevOwningSite; }
            set { _ItemRevOwningSite = value; }
        }
        public string RevId
        {
            get { return _RevId; }
            set { _RevId = value; }
        }
        public string ItemRevName
        {
            get { return _ItemRevName; }
            set { _ItemRevName = value; }
        }
        /// <summary>
        /// Starts as a new BOMData_cls rather than null.
        /// </summary>
        public BOMData_cls ItemRevBOMData
        {
            get { return _ItemRevBOMData; }
            set { _ItemRevBOMData = value; }
        }
        /// <summary>
        /// Starts empty, so dataset entries can be added without a null check.
        /// </summary>
        public List<Dataset_Info_cls> DatasetInfos
        {
            get { return _DatasetInfos; }
            set { _DatasetInfos = value; }
        }
    }
}
