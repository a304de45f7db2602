using System.IO;
using JobManager.CmdTools.Contracts;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;

namespace JobManager.CmdTools.CBTools_2012_05
{
    public partial class Main_cls
    {
        /// <summary>
        /// The version of the CheckBox configuration (-CBMgrConfigXml_usesCBVer): CB1/VER1 archives
        /// under the first extraction suffix, the others under the second.
        /// </summary>
        public enum CBVer_enum
        {
            UnKown = 0,
            CB1 = 1,
            CB2 = 2,
            VER1 = 3,
            VER2 = 4
        }

        /// <summary>
        /// Where the CheckBox data of an object is kept in the JobMgrData archive:
        /// the object's folder (-JobMgrDataOrg_Root_DP\site\item chars\item\rev, see
        /// Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP) and the names of its files,
        /// "base name_extension.ext", the base name following -JobMgrDataOrg_FileNameSchema.
        /// </summary>
        public class CBDataArchivOrg_cls
        {
            private ICLAGlobal _CLAGlobal_Obj;

            public CBDataArchivOrg_cls()
            {
            }

            public CBDataArchivOrg_cls(ICLAGlobal CLAGlobal_Obj_p)
            {
                _CLAGlobal_Obj = CLAGlobal_Obj_p;
            }

            private ICLAGlobal Globals
            {
                get { return _CLAGlobal_Obj ?? CLAGlobal.Instance; }
            }

            /// <summary>
            /// The archive folder of the object, for the revision of its CLI name (CBGeomComp_Custom02 points that
            /// at the revision of the other site it compares with).
            /// </summary>
            public string this[ObjectData_cls ObjectData_p]
            {
                get
                {
                    string dir_l = Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectData_p, Globals.JobMgrDataOrg_Root_DP);
                    string irRev_l = ObjectData_p.ObjectIr.Rev;
                    string rev_l = ObjectData_p.ObjectCliNameParse_Obj.Rev;
                    if (!string.IsNullOrEmpty(irRev_l) && !string.IsNullOrEmpty(rev_l) && rev_l != irRev_l)
                    {
                        dir_l = Path.Combine(Path.GetDirectoryName(dir_l), rev_l);
                    }
                    return dir_l;
                }
            }

            /// <summary>
            /// The base name of the object's files: the file-system form of its CLI name (FromObject, TC),
            /// or the name of its part file without extension (NATIV, SAP).
            /// </summary>
            public string get_CBDataOrg_BaseName(ObjectData_cls ObjectData_p)
            {
                switch (Globals.JobMgrDataOrg_FileNameSchema)
                {
                    case IntegrationType_enum.NATIV:
                    case IntegrationType_enum.SAP:
                        if (!string.IsNullOrEmpty(ObjectData_p.ObjectFs_NE))
                        {
                            return JF_ToolsFile.ParsePath_N(ObjectData_p.ObjectFs_NE);
                        }
                        break;
                }
                string name_l = ObjectData_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys;
                if (string.IsNullOrEmpty(name_l))
                {
                    name_l = ObjectData_p.ObjectIr.ItemName + "_" + ObjectData_p.ObjectIr.Rev;
                }
                return name_l;
            }

            /// <summary>
            /// The base name of an NX master part's files, which carry no revision: the item id.
            /// </summary>
            public string get_CBDataOrg_BaseNameForNxMaster(ObjectData_cls ObjectData_p)
            {
                string item_l = ObjectData_p.ObjectCliNameParse_Obj.Item;
                if (string.IsNullOrEmpty(item_l))
                {
                    item_l = ObjectData_p.ObjectIr.ItemName ?? "";
                }
                return JF_ToolsFile.FileNameRemoveForbiddenChars(item_l, "_");
            }

            /// <summary>
            /// The archive file of the object: folder\base name_NameExt_p + FileExt_p.
            /// </summary>
            public string CBDataOrg_DPNE(ObjectData_cls ObjectData_p, string NameExt_p, string FileExt_p)
            {
                return Path.Combine(this[ObjectData_p], get_CBDataOrg_BaseName(ObjectData_p) + "_" + NameExt_p + FileExt_p);
            }

            /// <summary>
            /// The archive name of a file made for the object: folder\file name_NameExt_p.file extension.
            /// </summary>
            public string CBDataOrgGenforArchivFile_DPNE(ObjectData_cls ObjectData_p, string NameExt_p, string File_DPNE_p)
            {
                return Path.Combine(this[ObjectData_p], Path.GetFileNameWithoutExtension(File_DPNE_p) + "_" + NameExt_p + Path.GetExtension(File_DPNE_p));
            }
        }
    }
}
