/*
 * Holds one result row of the per-user file count query: user ID, default volume, volume root,
 * current subdirectory and file count, each serialized as an XML attribute. The string fields
 * start as null, while the reader fills them with empty strings when a column yields nothing.
 * NFiles starts at -1 rather than 0, matching the reader's fallback. ToString formats the row for
 * the report, e.g. TcUserID:[u1] defVol:[v1] defVol\SubDir:[r\s] contains:[12] files.
 */
using System.Xml.Serialization;
namespace JobManager.CmdTools.TcExtractData_2013_10
{
    public class UserDefVolCurSubDirFileCount_Row
    {
        #region Public Fields

        private string _TcUserID = default;

        [XmlAttribute()]
        public string TcUserID
        {
            get { return _TcUserID; }
            set { _TcUserID = value; }
        }

        private string _UserDefVol = default;

        [XmlAttribute()]
        public string UserDefVol
        {
            get { return _UserDefVol; }
            set { _UserDefVol = value; }
        }


        private string _VolRoot_DP = default;

        [XmlAttribute()]
        public string VolRoot_DP
        {
            get { return _VolRoot_DP; }
            set { _VolRoot_DP = value; }
        }


        private string _UsersVolCurSubDir = default;

        [XmlAttribute()]
        public string UsersVolCurSubDir
        {
            get { return _UsersVolCurSubDir; }
            set { _UsersVolCurSubDir = value; }
        }


        private long _NFiles = -1;

        [XmlAttribute()]
        public long NFiles
        {
            get { return _NFiles; }
            set { _NFiles = value; }
        }
        #endregion
        #region Constructors
        public UserDefVolCurSubDirFileCount_Row() { }
        #endregion
        #region ToString
        public override string ToString()
        {
            return string.Format("TcUserID:[{0}] defVol:[{1}] defVol\\SubDir:[{2}\\{3}] contains:[{4}] files", TcUserID, UserDefVol, VolRoot_DP, UsersVolCurSubDir, NFiles);
        }
        #endregion
    }
}
