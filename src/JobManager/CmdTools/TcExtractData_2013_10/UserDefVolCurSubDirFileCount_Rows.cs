/*
 * Wraps the list of file count rows. The constructor creates an empty list so Data starts
 * non-null, and XmlElement makes XmlSerializer write each row as a repeated element with no
 * enclosing list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace JobManager.CmdTools.TcExtractData_2013_10
{
    public class UserDefVolCurSubDirFileCount_Rows
    {
        #region Public Fields

        private List<UserDefVolCurSubDirFileCount_Row> _Data = default;
        [XmlElement()]
        public List<UserDefVolCurSubDirFileCount_Row> Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        #endregion
        #region Constructors
        public UserDefVolCurSubDirFileCount_Rows() { _Data = new List<UserDefVolCurSubDirFileCount_Row>(); }
        #endregion
    }
}
