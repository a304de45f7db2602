/*
 * Collects the per-item result entries of a rename run and stores the whole list as one XML file
 * through JF_ObjectSerialization_cls. SaveAsXml writes and ReadFromXml reads the same file format.
 */
using System.Collections.Generic;

namespace JobManager.CmdTools.N11NcTo12NcRename_2014_10
{
    public class ResultLog_cls
    {

        private List<ResultLogEntry_cls> _ItemIDs;
        

        public ResultLog_cls()
        {
            // A new log starts with an empty entry list, not null.
            this.ItemIDs = new List<ResultLogEntry_cls>();
        }

        public List<ResultLogEntry_cls> ItemIDs
        {
            get { return _ItemIDs; }
            set { _ItemIDs = value; }
        }

        public void SaveAsXml(string resultFile_DPNE_p)
        {
            VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls(); 
            JF_ObjectSerialization_Obj.WriteToXML_DPNE(this, resultFile_DPNE_p);
        }

        public static ResultLog_cls ReadFromXml(string resultFile_DPNE_p)
        {
            VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            return JF_ObjectSerialization_Obj.ReadFromXML_DPNE<ResultLog_cls>(resultFile_DPNE_p);
        }
    }
}
