/*
 * Plain data holder with settable string and integer properties and no logic of its own; each
 * property only reads or writes its backing field.
 */
namespace VALSALOR.PlmJobManager.JobServer
{
    public class SAPObjectForCI_cls
    {
        private string _SAPKey;
        private string _Filepath;
        private string _App_Version;
        private string _App_Version_Ext;
        private string _ObjectType;
        private int _APLevel;
        private int _Components;

        /// <summary>
        /// Starts every string as an empty string and both numbers at zero, so a fresh instance
        /// reads no nulls until a caller assigns one.
        /// </summary>
        public SAPObjectForCI_cls()
        {
            SAPKey = "";
            Filepath = "";
            App_Version = "";
            App_Version_Ext = "";
            ObjectType = "";
            APLevel = 0;
            Components = 0;
        }

        public string SAPKey
        {
            get
            {
                return _SAPKey;
            }
            set
            {
                _SAPKey = value;
            }
        }

        public string Filepath
        {
            get
            {
                return _Filepath;
            }
            set
            {
                _Filepath = value;
            }
        }

        public string App_Version
        {
            get
            {
                return _App_Version;
            }
            set
            {
                _App_Version = value;
            }
        }

        public string App_Version_Ext
        {
            get
            {
                return _App_Version_Ext;
            }
            set
            {
                _App_Version_Ext = value;
            }
        }

        public string ObjectType
        {
            get
            {
                return _ObjectType;
            }
            set
            {
                _ObjectType = value;
            }
        }

        public int APLevel
        {
            get
            {
                return _APLevel;
            }
            set
            {
                _APLevel = value;
            }
        }

        public int Components
        {
            get
            {
                return _Components;
            }
            set
            {
                _Components = value;
            }
        }
    }
}
