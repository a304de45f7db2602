using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

using VALSALOR.Tools;

using VALSALOR.Tools.OrderedPropertyGrid;

using JobManagerCSLib;
using JobManagerCSLib.HostDrive;
using JobManagerCSLib.HostSystemUsage;

namespace VALSALOR.PlmJobManager.JobServer.SettingsManager
{
    [TypeConverter(typeof(PropertySorter))]
    public class MyAppl_ServerSettings_cls
    {

        #region "Instance stuff"

        long _InstanceNumber;
        private static long sharedInstanceNumber;
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public long InstanceNumber
        {
            get
            {
                return _InstanceNumber;
            }
            set
            {
                _InstanceNumber = value;
            }
        }

        public MyAppl_ServerSettings_cls()
        {
            Licence_Customer_NameShort = "";
            Licence_Customer_NameFull = "";
            Licence_ConCurrentJobClients = 0;
            Licence_validUntil_Date = DateTime.MinValue;
            Customer_Notes = new string[0];
            this.OpenFileRules = new OpenFileRules();
            sharedInstanceNumber = checked(sharedInstanceNumber + 1);
            InstanceNumber = sharedInstanceNumber;
        }

        public MyAppl_ServerSettings_cls(bool InitDefaults) : this()
        {
        }

        #endregion

        #region "01 Customer Settings"

        string _Licence_Customer_NameShort;

        string _Licence_Customer_NameFull;
        int _Licence_ConCurrentJobClients;
        DateTime _Licence_validUntil_Date;
        string _Licence_Key;

        private string[] _Customer_Notes;

        public const string Cat01_CustomerSettings = "01 Customer Settings";

        [DisplayName("01 Licence Customer NameShort")]
        [Description("Field for Customer Notes")]
        [Category(Cat01_CustomerSettings)]
        [PropertyOrder(80)]
        public string Licence_Customer_NameShort
        {
            get
            {
                return _Licence_Customer_NameShort;
            }
            set
            {
                _Licence_Customer_NameShort = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public string Licence_Customer_NameFull
        {
            get
            {
                return _Licence_Customer_NameFull;
            }
            set
            {
                _Licence_Customer_NameFull = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public int Licence_ConCurrentJobClients
        {
            get
            {
                return _Licence_ConCurrentJobClients;
            }
            set
            {
                _Licence_ConCurrentJobClients = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public DateTime Licence_validUntil_Date
        {
            get
            {
                return _Licence_validUntil_Date;
            }
            set
            {
                _Licence_validUntil_Date = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public string Licence_Key
        {
            get
            {
                return _Licence_Key;
            }
            set
            {
                _Licence_Key = value;
            }
        }

        [DisplayName("02 Customer Notes")]
        [Description("Field for Customer Notes")]
        [Category(Cat01_CustomerSettings)]
        [PropertyOrder(90)]
        public string[] Customer_Notes
        {
            get
            {
                return _Customer_Notes;
            }
            set
            {
                _Customer_Notes = value;
            }
        }

        #endregion

        #region "03 JobManager DB instance"

        public const string Cat03_JobManagerDbWorkInstance = "03 JobManager DB instance";

        string JobServer_WorkInstanceNameCurr_lp;
        [Description("work instance (use only 'a..Z' '0..9' chars) [Examples: 'TestSystem' 'ProdSystem']")]
        [Category(Cat03_JobManagerDbWorkInstance)]
        [PropertyOrder(10)]
        public string JobServer_WorkInstanceNameCurr
        {
            get
            {
                if (string.IsNullOrEmpty(JobServer_WorkInstanceNameCurr_lp))
                {
                    JobServer_WorkInstanceNameCurr_lp = "TestSystem";
                }
                return JobServer_WorkInstanceNameCurr_lp;
            }
            set
            {
                JobServer_WorkInstanceNameCurr_lp = value;
            }
        }

        string JobServer_WorkInstanceTitelNameRule_lp;
        [Description(
@"alterativ work instance titel [Example[s]: TestSystem ProdSystem]
Doc:Use '.' for Standard Titel")]
        [Category(Cat03_JobManagerDbWorkInstance)]
        [PropertyOrder(11)]
        public string JobServer_WorkInstanceTitelNameRule
        {
            get
            {
                if (string.IsNullOrEmpty(JobServer_WorkInstanceTitelNameRule_lp))
                {
                    JobServer_WorkInstanceTitelNameRule_lp = ".";
                }
                return JobServer_WorkInstanceTitelNameRule_lp;
            }
            set
            {
                JobServer_WorkInstanceTitelNameRule_lp = value;
                NotificationService.Instance().TitelMainFormChanged();
            }
        }

        string JobServer_WorkInstanceTitelName_lp = "";
        [Description(
@"Evaluated workinstance titel.
#Doc: Please see value of:JobServer_WorkInstanceTitelNameRule")]
        [Category(Cat03_JobManagerDbWorkInstance)]
        [PropertyOrder(12)]
        public string JobServer_WorkInstanceTitelName
        {
            get
            {
                if (JobServer_WorkInstanceTitelNameRule == ".")
                {
                    JobServer_WorkInstanceTitelName_lp = (JobServer_WorkInstanceNameCurr + " " + Licence_Customer_NameShort).Trim();
                }
                else
                {
                    JobServer_WorkInstanceTitelName_lp = JobServer_WorkInstanceTitelNameRule;
                }

                return JobServer_WorkInstanceTitelName_lp;
            }
        }

        System.Drawing.Color JobServer_WorkInstanceForeColor_lp = System.Drawing.ColorTranslator.FromHtml("buttontext");
        [Description(
        @"Defines JobServer Text for Color for this JobServer WorkInstance
#Doc: To use default Color just clear this value. #New: 2.1194;18.02.2013;B.Baker")]
        [Category(Cat03_JobManagerDbWorkInstance)]
        [PropertyOrder(13)]
        [Editor(typeof(System.Drawing.Color), typeof(System.Drawing.Color))]
        [System.Xml.Serialization.XmlIgnore]
        public System.Drawing.Color JobServer_WorkInstanceForeColor
        {
            get
            {
                if (JobServer_WorkInstanceForeColor_lp.Name.Equals("0"))
                {
                    JobServer_WorkInstanceForeColor_lp = System.Drawing.ColorTranslator.FromHtml("buttontext");
                }
                return JobServer_WorkInstanceForeColor_lp;
            }
            set
            {
                JobServer_WorkInstanceForeColor_lp = value;
                NotificationService.Instance().ForeColorOfMainFormChanged(value);
            }
        }

        [Browsable(false)]
        public string JobServer_WorkInstanceForeColorHtml
        {
            get
            {
                return System.Drawing.ColorTranslator.ToHtml(JobServer_WorkInstanceForeColor);
            }
            set
            {
                JobServer_WorkInstanceForeColor = System.Drawing.ColorTranslator.FromHtml(value);
            }
        }
        #endregion

        #region "04 SqlServer Database settings"

        public const string Cat04_SqlServerDatabaseSettings = "04 SqlServer Database settings";

        string MSSQL_DB_Server_lp;

        [Description(
@"SqlServer HostName
#Info: If other then standard port (1433) is used then set: SqlServerHostName,PortNumber #Example: sqlhost.example,1233")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [PropertyOrder(10)]
        public string MSSQL_DB_Server
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(MSSQL_DB_Server_lp))
                {
                    MSSQL_DB_Server = My.jv.Computer.Name;
                }
                return MSSQL_DB_Server_lp;
            }
            set
            {
                MSSQL_DB_Server_lp = value;
            }
        }

        string MSSQL_DB_Instance_lp;
        [Description(
@"SqlServer database instance default=JobManagerV3
#Info: Use '.' if you want to use no InstanceName")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [PropertyOrder(20)]
        public string MSSQL_DB_Instance
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(MSSQL_DB_Instance_lp))
                {
                    MSSQL_DB_Instance = "JobManagerV3";
                }
                return MSSQL_DB_Instance_lp;
            }
            set
            {
                MSSQL_DB_Instance_lp = value;
            }
        }

        // -- SQLServer Database Dir
        string MSSQL_DB_Dir_lp;
        [Description("SqlServer database directory ()")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [PropertyOrder(30)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string MSSQL_DB_Dir
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(MSSQL_DB_Dir_lp))
                {
                    DriveInfo diD = My.jv.Computer.FileSystem.GetDriveInfo(@"C:\");
                    DriveInfo diIfxDB = My.jv.Computer.FileSystem.GetDriveInfo(@"D:\");
                    if (diIfxDB.DriveType == DriveType.Fixed)
                    {
                        if (diIfxDB.TotalFreeSpace < diD.TotalFreeSpace)
                        {
                            diIfxDB = diD;
                        }
                    }
                    else
                    {
                        diIfxDB = diD;
                    }
                    MSSQL_DB_Dir = Path.Combine(diIfxDB.Name, MSSQL_DB_Instance + ".DatabaseFiles");
                }
                return MSSQL_DB_Dir_lp;
            }
            set
            {
                MSSQL_DB_Dir_lp = value;
            }
        }

        string MSSQL_DB_BackupDir_lp;
        [Description("SQLServer database backup directory")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [PropertyOrder(31)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string MSSQL_DB_Backup_DP
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(MSSQL_DB_BackupDir_lp))
                {
                    MSSQL_DB_BackupDir_lp = MSSQL_DB_Dir + ".Backup";
                }
                return MSSQL_DB_BackupDir_lp;
            }
            set
            {
                MSSQL_DB_BackupDir_lp = value;
            }
        }


        string MSSQL_DB_User_lp = "sa";
        [Description(
@"SqlServer database username (Default=sa)
#Doc: for use windows account authentication please leave user name empty (#New: 3.1317;10.04.2017;A.Miller)")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [PropertyOrder(40)]
        public string MSSQL_DB_User
        {
            get
            {
                return MSSQL_DB_User_lp;
            }
            set
            {
                MSSQL_DB_User_lp = value;
            }
        }

        string MSSQL_DB_Password_lp = "YOUR_PASSWORD";
        [Description(
@"SqlServer database password (default=YOUR_PASSWORD)
#Doc: !!!---- if you change the password please remove current value and input the full password new ----!!!")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [PropertyOrder(50)]
        [PasswordPropertyText(true)]
        [DisplayName("MSSQL_DB_Password")]
        public string MSSQL_DB_Password
        {
            get
            {
                return JF_Encryption.EncryptAuto(ref MSSQL_DB_Password_lp, null);
            }
            set
            {
                MSSQL_DB_Password_lp = value;
            }
        }
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public string MSSQL_DB_Password_Plaintext
        {
            get
            {
                return JF_Encryption.DecryptIfEncrypted(MSSQL_DB_Password, null);
            }
        }

        int MSSQL_DB_ConnectionTimeout_lp = 0;
        [Description(
@"SqlServer database ConnectionTimeout (default=30)")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [PropertyOrder(60)]
        public int MSSQL_DB_ConnectionTimeout
        {
            get
            {
                if (MSSQL_DB_ConnectionTimeout_lp == 0)
                {
                    MSSQL_DB_ConnectionTimeout_lp = 30;
                }
                return MSSQL_DB_ConnectionTimeout_lp;
            }
            set
            {
                MSSQL_DB_ConnectionTimeout_lp = value;
            }
        }

        int MSSQL_DB_CommandTimeout_lp = 0;
        [Description(
@"SqlServer database CommandTimeout (default=60)")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [PropertyOrder(70)]
        public int MSSQL_DB_CommandTimeout
        {
            get
            {
                if (MSSQL_DB_CommandTimeout_lp == 0)
                {
                    MSSQL_DB_CommandTimeout_lp = 60;
                }
                return MSSQL_DB_CommandTimeout_lp;
            }
            set
            {
                MSSQL_DB_CommandTimeout_lp = value;
            }
        }

        [Description(
@"SqlServer  Database Provider (Standard=System.Data.SqlClient)")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        public string MSSQL_DB_DataSource
        {
            get
            {
                if (MSSQL_DB_Instance == "." | string.IsNullOrEmpty(MSSQL_DB_Instance))
                {
                    return MSSQL_DB_Server;
                }
                else
                {
                    return MSSQL_DB_Server + @"\" + MSSQL_DB_Instance;
                }
            }
        }


        [Category(Cat04_SqlServerDatabaseSettings)]
        public string MSSQL_DB_DataSourceFull
        {
            get
            {
                return "Server/Inst:[" + MSSQL_DB_Server + "/" + MSSQL_DB_Instance + "] DB:[" + MSSQL_DB_Name + "]";
            }
        }

        string MyAppl_DBProvider_lp = "System.Data.SqlClient";
        [Description(
@"Database Provider: the invariant name of a provider registered with DbProviderFactories (default System.Data.SqlClient)")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [Browsable(false)]
        public string MyAppl_DBProvider
        {
            get
            {
                return MyAppl_DBProvider_lp;
            }
            set
            {
                MyAppl_DBProvider_lp = string.IsNullOrEmpty(value) ? "System.Data.SqlClient" : value;
            }
        }

        [Browsable(false)]
        public string MyAppl_DBConnectionString
        {
            get
            {

                string MSSQL_DB_DataSource = this.MSSQL_DB_DataSource;
                string MSSQL_DB_Name = this.MSSQL_DB_Name;
                string MSSQL_DB_User = this.MSSQL_DB_User;
                string MSSQL_DB_Password = this.MSSQL_DB_Password;
                int MSSQL_DB_ConnectionTimeout = this.MSSQL_DB_ConnectionTimeout;
                return JF_ToolsSql.SqlServerDBConnectionStringGetFromTemplate(MSSQL_DB_DataSource, MSSQL_DB_Name, MSSQL_DB_User, MSSQL_DB_Password, MSSQL_DB_ConnectionTimeout.ToString(), true);
            }
        }

        [Description(
@"SqlServer Connection String")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [DisplayName("MyAppl_DBConnectionString")]
        public string MyAppl_DBConnectionString_PasswordMask
        {
            get
            {

                string MyAppl_DBConnectionStringCurr = PasswordMaskGet(MSSQL_DB_Password_Plaintext);
                string MSSQL_DB_DataSource = this.MSSQL_DB_DataSource;
                string MSSQL_DB_Name = this.MSSQL_DB_Name;
                string MSSQL_DB_User = this.MSSQL_DB_User;
                string MSSQL_DB_Password = MyAppl_DBConnectionStringCurr;
                int MSSQL_DB_ConnectionTimeout = this.MSSQL_DB_ConnectionTimeout;
                return JF_ToolsSql.SqlServerDBConnectionStringGetFromTemplate(MSSQL_DB_DataSource, MSSQL_DB_Name, MSSQL_DB_User, MSSQL_DB_Password, MSSQL_DB_ConnectionTimeout.ToString(), true);

            }
        }


        [Description(
@"SqlServer CMD Connection String (used for T-SQL Scripts)")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [Browsable(false)]
        public string MSSQL_CMDSQL_DBConnectionString
        {
            get
            {
                string conStr = string.Format(" -S {0}", MSSQL_DB_DataSource);
                if (!string.IsNullOrEmpty(MSSQL_DB_User))
                {
                    conStr += string.Format(" -U {0} -P \"{1}\"", MSSQL_DB_User, MSSQL_DB_Password_Plaintext.Replace("%", "%%%%"));
                }
                return conStr;
            }
        }

        string MSSQL_DB_Name_lp = "";
        [Description(
@"SqlServer database name Default:MSSQL_DB_Instance_MyAppl_WorkInstanceNameFull
#Doc: clear this input field to get the default DB_NAME")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        public string MSSQL_DB_Name
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(MSSQL_DB_Name_lp))
                {
                    if (MSSQL_DB_Instance == ".")
                    {
                        return "JobManagerV3_" + MyAppl_WorkInstanceNameFull;
                    }
                    else
                    {
                        return MSSQL_DB_Instance + "_" + MyAppl_WorkInstanceNameFull;
                    }
                }
                else
                {
                    return MSSQL_DB_Name_lp;
                }
            }
            set
            {
                MSSQL_DB_Name_lp = value;
            }
        }

        [Description(
@"SqlServer database datafile")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [Browsable(false)]
        public string MSSQL_DB_DataMdf_DPNE
        {
            get
            {
                return Path.Combine(MSSQL_DB_Dir, MSSQL_DB_Name + "_Data.mdf");
            }
        }

        [Description(
@"SqlServer Database logfile")]
        [Category(Cat04_SqlServerDatabaseSettings)]
        [Browsable(false)]
        public string MSSQL_DB_DataLdf_DPNE
        {
            get
            {
                return Path.Combine(MSSQL_DB_Dir, MSSQL_DB_Name + "_Log.ldf");
            }
        }
        #endregion

        #region "05 JobServer Tcp settings"

        public const string Cat05_JobServerTcpSettings = "05 JobServer Tcp settings";


        const string JobServerTcpsettings_Doc_on_localhost = @"#Doc: For use 'only on localhost' please set value of 'JobServer Name' and 'JobServer IP' to:127.0.0.1";
        string JobServer_ServerName_lp;
        [Description(
@"set JobServer Name (Example: jobserver.example)
" + JobServerTcpsettings_Doc_on_localhost)]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(11)]
        [DisplayName("JobServer Name")]
        public string JobServer_ComputerName
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(JobServer_ServerName_lp))
                {
                    JobServer_ServerName_lp = My.jv.Computer.Name.Trim().ToUpper();
                }
                return JobServer_ServerName_lp;
            }
            set
            {
                JobServer_ServerName_lp = value;
            }
        }

        string JobServer_TcpPeerAddr_lp;
        [Description(
@"JobServer TcpServer PeerAddress (Network LAN Adapter IP Address Example: 192.168.3.51) (cmd -> ipconfig)
" + JobServerTcpsettings_Doc_on_localhost)]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(12)]
        [DisplayName("JobServer IP")]
        public string JobServer_TcpPeerAddr
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(VALSALOR.Tools.JF_NullValues_NZ.NullValues.Nz<string>(JobServer_TcpPeerAddr_lp, "").ToString()))
                {
                    JobServer_TcpPeerAddr_lp = "";
                    string[] ArAd = VALSALOR.Tools.JF_Tools_OS.GetLocalIPs();
                    foreach (string Add_i in ArAd)
                    {
                        JobServer_TcpPeerAddr_lp = JobServer_TcpPeerAddr_lp + @" # " + Add_i;
                    }
                    JobServer_TcpPeerAddr_lp = JobServer_TcpPeerAddr_lp.Trim(new char[] { '#', ' ' });

                }
                return JobServer_TcpPeerAddr_lp;
            }
            set
            {
                JobServer_TcpPeerAddr_lp = value;
            }
        }
        int JobServer_TcpPeerPort_lp = 0;
        [Description(
@"JobServer Tcp:PeerPort (Standard=13000)")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(13)]
        [DisplayName("JobServer IP port")]
        public int JobServer_TcpPeerPort
        {
            get
            {
                //-- automaic cloning
                if (JobServer_TcpPeerPort_lp == 0)
                {
                    JobServer_TcpPeerPort_lp = 13000;
                }
                return JobServer_TcpPeerPort_lp;
            }
            set
            {
                JobServer_TcpPeerPort_lp = value;
            }
        }
        int JobClient_TWR_TimeReConnectWait_ForNextServerConnection_lp = 0;
        [Description(
@"JobClient TWR TimeWaitRun Time [sec] (Default=30 [sec])")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(21)]
        public int JobClient_WaitTimeForNextServerConnection
        {
            get
            {
                //-- automaic cloning
                if (JobClient_TWR_TimeReConnectWait_ForNextServerConnection_lp <= 0)
                {
                    JobClient_WaitTimeForNextServerConnection = 30;
                }
                return JobClient_TWR_TimeReConnectWait_ForNextServerConnection_lp;
            }
            set
            {
                JobClient_TWR_TimeReConnectWait_ForNextServerConnection_lp = value;
            }
        }

        int JobClient_TWW_WaitWaitTime_lp;
        [Description(
@"JobClient TWW TimeWaitWait [sec] (Default=60 [sec])")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(22)]
        public int JobClient_TWW_WaitWaitTime
        {
            get
            {
                //-- automaic cloning
                if (JobClient_TWW_WaitWaitTime_lp <= 0)
                {
                    JobClient_TWW_WaitWaitTime = 60;
                }
                return JobClient_TWW_WaitWaitTime_lp;
            }
            set
            {
                JobClient_TWW_WaitWaitTime_lp = value;
            }
        }

        int JobServer_TcpServerFileTrans_1MBTimeOut_lp = 0;
        [Description(
@"JobServer FileTransfer timout transfering 1 MB/[sec](Default=20)")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(31)]
        public int JobServer_TcpServerFileTrans_1MBTimeOut
        {
            get
            {
                //-- automaic cloning
                if (JobServer_TcpServerFileTrans_1MBTimeOut_lp == 0)
                {
                    JobServer_TcpServerFileTrans_1MBTimeOut_lp = 20;
                }
                return JobServer_TcpServerFileTrans_1MBTimeOut_lp;
            }
            set
            {
                JobServer_TcpServerFileTrans_1MBTimeOut_lp = value;
            }
        }

        int JobServer_TcpServer_BaseComTimeOut_lp = 0;
        [Description(
@"JobServer TcpServer base comunication timout [sec](Default=2)")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(32)]
        public int JobServer_TcpServer_BaseComTimeOut
        {
            get
            {
                //-- automaic cloning
                if (JobServer_TcpServer_BaseComTimeOut_lp <= 0)
                {
                    JobServer_TcpServer_BaseComTimeOut_lp = 2;
                }
                return JobServer_TcpServer_BaseComTimeOut_lp;
            }
            set
            {
                JobServer_TcpServer_BaseComTimeOut_lp = value;
            }
        }

        int JobClient_ServerResponseTimeout_lp = 0;
        [Description(
@"JobClient timeout for receiving first Data after successful connected to JobServer (Default=240 sec)
Info: JobServer lets connect multiple JobClients at the same time, but they will be served serialized, so after connection is established, a Client may not receive Data until all previos connected Clients are gone.")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(33)]
        public int JobClient_ServerResponseTimeout
        {
            get
            {
                //-- automaic cloning
                if (JobClient_ServerResponseTimeout_lp <= 0)
                {
                    JobClient_ServerResponseTimeout_lp = 240;
                }
                return JobClient_ServerResponseTimeout_lp;
            }
            set
            {
                JobClient_ServerResponseTimeout_lp = value;
            }
        }

        int JobClient_ReceiveCmdTimeOut_lp = 0;
        [Description(
@"JobClient StreambeginMarker receive timout (Default=10 sec)")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(34)]
        public int JobClient_ReceiveCmdTimeOut
        {
            get
            {
                //-- automaic cloning
                if (JobClient_ReceiveCmdTimeOut_lp <= 0)
                {
                    JobClient_ReceiveCmdTimeOut_lp = 10;
                }
                return JobClient_ReceiveCmdTimeOut_lp;
            }
            set
            {
                JobClient_ReceiveCmdTimeOut_lp = value;
            }
        }

        int JobServer_GenNewJobTimeOut_lp = 0;
        [Description(
@"JobServer gen new job timout [sec/per job] (Default=120 sec)")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(35)]
        public int JobServer_GenNewJobTimeOut
        {
            get
            {
                //-- automaic cloning
                if (JobServer_GenNewJobTimeOut_lp <= 0)
                {
                    JobServer_GenNewJobTimeOut_lp = 120;
                }
                return JobServer_GenNewJobTimeOut_lp;
            }
            set
            {
                JobServer_GenNewJobTimeOut_lp = value;
            }
        }

        string JobServer_zzTcpInfoNote_lp;
        [Description(
@"JobServer TcpServer (Field for Notes)")]
        [Category(Cat05_JobServerTcpSettings)]
        [PropertyOrder(90)]
        public string JobServer_zzTcpInfoNote
        {
            get
            {
                return JobServer_zzTcpInfoNote_lp;
            }
            set
            {
                JobServer_zzTcpInfoNote_lp = value;
            }
        }

        #endregion

        #region "06 Application default settings (TcLogin, Tasksheduler)"
        public const string Cat06_DefaultSettings = "06 Application default settings (USER/Tasksheduler)";

        string JobServer_TCUserDefault_lp;
        [DisplayName("TC default user")]
        [Description(
@"TC default user (Example: tc_account)")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(121)]
        public string JobServer_TCUserDefault
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(JobServer_TCUserDefault_lp))
                {
                    JobServer_TCUserDefault_lp = "tc_account";
                }
                return JobServer_TCUserDefault_lp;
            }
            set
            {
                JobServer_TCUserDefault_lp = value;
            }
        }

        string JobServer_TCUserPasswordDefault_lp = "YOUR_PASSWORD";
        [DisplayName("TC User default password")]
        [Description(
@"TC User default password [Example: YOUR_PASSWORD]
#Doc: Password is Encrypt saved. [#New: 3.1400;14.04.2017;A.Miller]")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(122)]
        [PasswordPropertyText(true)]
        public string JobServer_TCUserPasswordDefault
        {
            get
            {
                return JF_Encryption.EncryptAuto(ref JobServer_TCUserPasswordDefault_lp, null);
            }
            set
            {
                JobServer_TCUserPasswordDefault_lp = value;
            }
        }

        [DisplayName("TC User default password as plaintext ")]
        [Description("Shows TC User default password as plaintext")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(123)]
        [PasswordPropertyText(false)]
        public string JobServer_TCUserPasswordDefault_Plaintext
        {
            get
            {
                return JF_Encryption.DecryptIfEncrypted(JobServer_TCUserPasswordDefault, null);
            }
        }

        int JobServer_TaskShedulerCheckforNextEventInterval_lp = 0;
        [Description(
@"TaskSheduler check next event interval time (Default: 45 [sec])")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(131)]
        public int JobServer_TaskShedulerCheckforNextEventInterval
        {
            get
            {
                if (JobServer_TaskShedulerCheckforNextEventInterval_lp < 0)
                {
                    JobServer_TaskShedulerCheckforNextEventInterval_lp = 45;
                }

                if (JobServer_TaskShedulerCheckforNextEventInterval_lp == 0)
                {
                    JobServer_TaskShedulerCheckforNextEventInterval_lp = 1; // let it immediatly run again if set to 0  
                }

                return JobServer_TaskShedulerCheckforNextEventInterval_lp;
            }
            set
            {
                JobServer_TaskShedulerCheckforNextEventInterval_lp = value;
            }
        }

        int JobServer_TaskShedulerStartTaskTimeSpannMinutes_lp = 0;
        [Description(
@"TaskSheduler max timespan to start a Job. This timespan defines the max time a task will bee startet after the normal Starttime [Default: 5 = 5 min]")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(132)]
        public int JobServer_TaskShedulerStartTaskTimeSpannMinutes
        {
            get
            {
                if (JobServer_TaskShedulerStartTaskTimeSpannMinutes_lp < 0)
                {
                    JobServer_TaskShedulerStartTaskTimeSpannMinutes_lp = 30;
                }

                if (JobServer_TaskShedulerStartTaskTimeSpannMinutes_lp == 0)
                {
                    JobServer_TaskShedulerStartTaskTimeSpannMinutes_lp = 1;
                }

                return JobServer_TaskShedulerStartTaskTimeSpannMinutes_lp;
            }
            set
            {
                JobServer_TaskShedulerStartTaskTimeSpannMinutes_lp = value;
            }
        }

        [Description(
@"TaskSheduler max timespan to start a Job")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(133)]
        public TimeSpan JobServer_TaskShedulerStartTaskTimeSpann
        {
            get
            {
                return new TimeSpan(0, JobServer_TaskShedulerStartTaskTimeSpannMinutes, 0);
            }
        }

        TimeSpan JobServer_TaskShedulerJobPlanerDefaultStartTime_lp;
        [Description(
@"JobPlaner-Task Default Starttime")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(134)]
        public TimeSpan JobServer_TaskShedulerJobPlanerDefaultStartTime
        {
            get
            {
                if (JobServer_TaskShedulerJobPlanerDefaultStartTime_lp == default(TimeSpan))
                {
                    JobServer_TaskShedulerJobPlanerDefaultStartTime_lp = new TimeSpan(19, 0, 0);
                }
                return JobServer_TaskShedulerJobPlanerDefaultStartTime_lp;
            }
            set
            {
                JobServer_TaskShedulerJobPlanerDefaultStartTime_lp = value;
            }
        }

        string JobServer_DocuCustomer_DPNE_lp;
        [Description(
@"JobServer Customer Documentation file (type:'.' to set default document) ")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(141)]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string JobServer_DocuCustomer_DPNE
        {
            get
            {
                //-- autoset value with default
                if (JobServer_DocuCustomer_DPNE_lp == ".")
                {
                    JobServer_DocuCustomer_DPNE_lp = System.IO.Path.Combine(Dir_11_DocumentationCustom_DP, "91-PLMJobManagerV3_Docu_Customer.ppt");
                }
                return JobServer_DocuCustomer_DPNE_lp;
            }
            set
            {
                JobServer_DocuCustomer_DPNE_lp = value;
            }
        }

        string JobPlaner_CustomerDocuFileForAdmin_DPNE_lp;
        [Description(
@"JobPlaner Customer Documentation file for 'Admin' ['..\93-PLMJobManagerV3_JobPlaner_Docu_Customer.pptx']")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(142)]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string JobPlaner_CustomerDocuFileForAdmin_DPNE
        {
            get
            {
                //-- autoset value with default
                if (string.IsNullOrEmpty(JobPlaner_CustomerDocuFileForAdmin_DPNE_lp))
                {
                    JobPlaner_CustomerDocuFileForAdmin_DPNE_lp = Path.Combine(Dir_11_DocumentationCustom_DP, "93-PLMJobManagerV3_JobPlaner_Docu_Customer.pptx");
                }
                return JobPlaner_CustomerDocuFileForAdmin_DPNE_lp;
            }
            set
            {
                JobPlaner_CustomerDocuFileForAdmin_DPNE_lp = value;
            }
        }

        string JobPlaner_CustomerDocuFileForUser_DPNE_lp;
        [Description(
@"JobPlaner Customer Documentation file for 'User' ['..\93-PLMJobManagerV3_JobPlaner_Docu_Customer.pdf']")]
        [Category(Cat06_DefaultSettings)]
        [PropertyOrder(143)]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string JobPlaner_CustomerDocuFileForUser_DPNE
        {
            get
            {
                //-- autoset value with default
                if (string.IsNullOrEmpty(JobPlaner_CustomerDocuFileForUser_DPNE_lp))
                {
                    JobPlaner_CustomerDocuFileForUser_DPNE_lp = JF_ToolsFile.ParsePath_E_Replace(JobPlaner_CustomerDocuFileForAdmin_DPNE, "pdf");
                }
                return JobPlaner_CustomerDocuFileForUser_DPNE_lp;
            }
            set
            {
                JobPlaner_CustomerDocuFileForUser_DPNE_lp = value;
            }
        }

        #endregion

        #region "10 Directory settings"

        public const string Cat10_DirectorySettings = "10 Directory settings";


        string Dir_Base_DP_lp;
        bool Dir_Base_DPsearched_lp = false;


        string Dir_Root1_DP_lp;
        string Dir_Root2_DP_lp;
        string Dir_RootMirror1_DP_lp;
        string _Dir_RootMirror2_DP;
        string Dir_RootMirrorUsed_DP_lp;
        bool Dir_RootMirrorUsed_DP_done = false;
        string Dir_DataRoot_DP_10JobLogArchivAlternative_lp;
        string Dir_LocalWorkspace_DP_lp = null;


        [Description(
@"Root 1 dir (Example: S:\JobManagerV3) (readonly)")]
        [Category(Cat10_DirectorySettings)]
        [Browsable(false)]
        public string Dir_RootUsed_DP
        {
            get
            {
                if (Dir_Base_DPsearched_lp == false)
                {
                    Dir_Base_DPsearched_lp = true;
                    Dir_Base_DP_lp = GetApplRootUsed_DP(Dir_Root1_Evaluated_DP, Dir_Root2_DP, true);
                }

                return Dir_Base_DP_lp;
            }
        }

        [Description(
@"Appl local Root dir (Example: D:\JobMgrV3_L\JobManagerV3) (readonly)")]
        [Category(Cat10_DirectorySettings)]
        [Browsable(false)]
        public string Dir_RootL_DP
        {
            get
            {
                return System.IO.Path.Combine(Dir_JobServerLocal_DP, "JobManagerV3");
            }
        }

        [Description(
@"Appl local WorkSpace dir (Example: D:\JobMgrV3_L\JobManagerV3\LocalWorkSpace) (readonly)")]
        [Category(Cat10_DirectorySettings)]
        [Browsable(false)]
        public string Dir_LocalWorkspace_DP
        {
            get
            {
                return JF_ToolsFile.DirCheckCreate_DP(Path.Combine(Dir_RootL_DP, "LocalWorkSpace"), ref Dir_LocalWorkspace_DP_lp);
            }
        }


        private string GetApplRootUsed_DP(string Dir1_DP, string Dir2_DP, bool CheckPathExist)
        {
            string ReturnDP = Dir1_DP;

            if (Directory.Exists(System.IO.Path.Combine(System.IO.Path.Combine(Dir1_DP, "90-Data"), MyAppl_WorkInstanceNameFull)))
            {
                ReturnDP = Dir1_DP;
            }
            else
            {
                if (!string.IsNullOrEmpty(Dir2_DP) && Directory.Exists(Dir2_DP))
                {
                    ReturnDP = Dir2_DP;
                }
            }


            if (CheckPathExist)
            {
                if (!Directory.Exists(Path.Combine(ReturnDP, BinServer_N)))
                {
                    JF_ErrHandler_cls.MyAppl_ErrorMsgbox_Show("can not find application root dir:" + "\r\n" + Dir_Base_DP_lp + "\r\n" + "Dir1_DP: " + Dir1_DP + " Dir2_DP: " + Dir2_DP + " ReturnDP: " + ReturnDP + " BinServerN: 01-BinServer" + "\r\n\r\n" + "cannot create ..\\JobManagerV3\\90-Data\\.. directory structure\r\n\r\nPlease check setup -> MyAppl_Root1_DP", JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0102_DirNotFound, "");
                }

            }

            return ReturnDP;

        }

        [Description("Root 1 dir (Shows the evaluated DIR_Roo1_DP")]
        [Category(Cat10_DirectorySettings)]
        [PropertyOrder(11)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Dir_Root1_Evaluated_DP
        {
            get
            {
                string ReturnDP;

                if (Dir_Root1_DP == ".")
                {
                    ReturnDP = JF_ToolsFile.ParsePath_DPMinus1(GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE, false);
                }
                else if (Dir_Root1_DP == "..")
                {
                    ReturnDP = System.Environment.GetEnvironmentVariable("JobMgr_Root_DP");
                }
                else if (Dir_Root1_DP == "...")
                {
                    ReturnDP = System.IO.Path.Combine(JF_ToolsFile.ParsePath_DPMinus1(My.jv.Application.Info.DirectoryPath, false), "JobManagerV3");
                }
                else
                {
                    ReturnDP = Dir_Root1_DP;
                }

                return ReturnDP;
            }
        }

        [Description(
@"Root 1 dir (Example: S:\JobManagerV3)
['.' RootDir 1 is set by ServerSettingsXML_DPNE]['..' RootDir 1 is set by GetEnvironmentVariable('JobMgr_ROOT_DP')]['...' RootDir 1 is set by My.Application.Info.DirectoryPath (for Developer)]")]
        [Category(Cat10_DirectorySettings)]
        [PropertyOrder(10)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Dir_Root1_DP
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(Dir_Root1_DP_lp) && string.IsNullOrEmpty(Dir_Root1_DP_lp))
                {
                    Dir_Root1_DP_lp = ".";
                }

                return Dir_Root1_DP_lp;
            }
            set
            {
                Dir_Root1_DP_lp = value;
            }
        }

        [Description(@"root 2 dir (Example: \\ServerName\ugsshare\JobManagerV3) (Optional)")]
        [Category(Cat10_DirectorySettings)]
        [PropertyOrder(20)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Dir_Root2_DP
        {
            get
            {
                return Dir_Root2_DP_lp;
            }
            set
            {
                Dir_Root2_DP_lp = value;
            }
        }

        [Description(@"root 1 dir mirror (Example: Q:\Backup\JobManagerV3) (Optional)")]
        [Category(Cat10_DirectorySettings)]
        [PropertyOrder(30)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Dir_RootMirror1_DP
        {
            get
            {
                return Dir_RootMirror1_DP_lp;
            }
            set
            {
                Dir_RootMirror1_DP_lp = value;
            }
        }

        [Description(@"root 2 dir mirror (Example: \\ServerName\Backup\JobManagerV3) (Optional)")]
        [Category(Cat10_DirectorySettings)]
        [PropertyOrder(40)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        public string Dir_RootMirror2_DP
        {
            get
            {
                return _Dir_RootMirror2_DP;
            }
            set
            {
                _Dir_RootMirror2_DP = value;
            }
        }

        [Description(@"Root 2 mirror used dir (Optional)")]
        [Category(Cat10_DirectorySettings)]
        [Browsable(false)]
        public string Dir_RootMirrorUsed_DP
        {
            get
            {
                if (Dir_RootMirrorUsed_DP_done == false)
                {
                    Dir_RootMirrorUsed_DP_done = true;
                    if (!string.IsNullOrEmpty(Dir_RootMirror1_DP) & !string.IsNullOrEmpty(Dir_RootMirror2_DP))
                    {
                        Dir_RootMirrorUsed_DP_lp = GetApplRootUsed_DP(Dir_RootMirror1_DP, Dir_RootMirror2_DP, false);
                    }
                    else
                    {
                        Dir_RootMirrorUsed_DP_lp = "";
                    }

                }

                return Dir_RootMirrorUsed_DP_lp;
            }
        }

        [Description(@"root 2 mirror used true=yes in use false=no not in use (readonly) ")]
        [Category(Cat10_DirectorySettings)]
        [Browsable(false)]
        public bool Dir_RootMirrorUsed
        {
            get
            {
                return false;
            }
        }

        [Description("Alternative root dir for JobLogArchivFiles\r\n#Doc: Please check settings because of change on: 3.1230;22.01.2016;A.Miller")]
        [Category(Cat10_DirectorySettings)]
        [PropertyOrder(50)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Dir_Root3_10JobLogArchivAlternative_DP
        {
            get
            {
                if (Dir_Root3_10JobLogArchivAlternative_DP_update_31230 == false)
                {
                    if (!string.IsNullOrEmpty(Dir_DataRoot_DP_10JobLogArchivAlternative_lp) && Dir_DataRoot_DP_10JobLogArchivAlternative_lp.EndsWith("JobManagerV2") == false)
                    {
                        if (My.jv.Computer.FileSystem.DirectoryExists(System.IO.Path.Combine(Dir_DataRoot_DP_10JobLogArchivAlternative_lp, "JobManagerV2")))
                        {
                            Dir_DataRoot_DP_10JobLogArchivAlternative_lp = System.IO.Path.Combine(Dir_DataRoot_DP_10JobLogArchivAlternative_lp, "JobManagerV2");
                        }
                    }

                    Dir_Root3_10JobLogArchivAlternative_DP_update_31230 = true;
                }

                return Dir_DataRoot_DP_10JobLogArchivAlternative_lp;
            }
            set
            {
                Dir_DataRoot_DP_10JobLogArchivAlternative_lp = value;
            }
        }

        bool _Dir_Root3_10JobLogArchivAlternative_DP_update_31230 = false;
        [Browsable(false)]
        [Category(Cat10_DirectorySettings)]
        [PropertyOrder(50)]
        public bool Dir_Root3_10JobLogArchivAlternative_DP_update_31230
        {
            get
            {
                return _Dir_Root3_10JobLogArchivAlternative_DP_update_31230;
            }
            set
            {
                _Dir_Root3_10JobLogArchivAlternative_DP_update_31230 = value;
            }
        }

        string Dir_DataRoot_DP_12Data_lp;
        [Description(@"Root DIR ..\90-DATA\#Customer#\12-Data")]
        [Category(Cat10_DirectorySettings)]
        [PropertyOrder(60)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Dir_DataRoot_DP_12Data
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(Dir_DataRoot_DP_12Data_lp) && !string.IsNullOrEmpty(Licence_Customer_NameShort) & !string.IsNullOrEmpty(JobServer_WorkInstanceNameCurr))
                {
                    Dir_DataRoot_DP_12Data_lp = Path.Combine(JF_ToolsFile.ParsePath_DPMinus1(Dir_DataRoot_DP_10JobLogArchiv + System.IO.Path.DirectorySeparatorChar, false), "12-Data");
                }
                return Dir_DataRoot_DP_12Data_lp;
            }
            set
            {
                Dir_DataRoot_DP_12Data_lp = value;
            }
        }

        #endregion

        #region "11 Application Directory settings (Readonly)"

        public const string Cat11_DirectorySettingsReadOnly = "11 Application Directory settings (readonly)";

        public const string BinServer_N = "01-BinServer";
        string Dir_01_BinServer_DP_lp = "";
        [Description(@"..\01-BinServer")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(true)]
        public string Dir_01_BinServer_DP
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(Dir_01_BinServer_DP_lp))
                {
                    Dir_01_BinServer_DP_lp = System.Environment.GetEnvironmentVariable("JobMgr_01-BinServer_DP");
                    if (string.IsNullOrEmpty(Dir_01_BinServer_DP_lp))
                    {
                        Dir_01_BinServer_DP_lp = Path.Combine(Dir_RootUsed_DP, BinServer_N);
                    }

                }
                return Dir_01_BinServer_DP_lp;
            }
        }

        [Description(@"..\01-BinServer.Custom")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_01_BinServer_Custom_DP
        {
            get
            {
                return Dir_01_BinServer_DP + ".Custom";
            }
        }

        string Dir_01_BinServer_CustomL_DP_lp = "";
        string Dir_01_BinServer_CustomL_DPChk = "";
        [Description(@"Resources local: 01-BinServerL.Custom Directory")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_01_BinServer_CustomL_DP
        {
            get
            {
                return DirChkCreate(Path.Combine(Dir_RootL_DP, "01-BinServerL.Custom"), ref Dir_01_BinServer_CustomL_DP_lp, ref Dir_01_BinServer_CustomL_DPChk);
            }
        }

        string Dir_40_JobServerScriptsCustomerL_DP_lp = "";
        string Dir_40_JobServerScriptsCustomerL_DPChk = "";
        [Description(@"Resources local: 40-JobServerScripts Customer Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string Dir_40_JobServerScriptsCustomerL_DP
        {
            get
            {

                //-- path default
                if (string.IsNullOrEmpty(Dir_40_JobServerScriptsCustomerL_DP_lp))
                {
                    Dir_40_JobServerScriptsCustomerL_DP_lp = Path.Combine(Dir_01_BinServer_CustomL_DP, "40-JobServerScripts");
                }
                return DirChkCreate(Dir_40_JobServerScriptsCustomerL_DP_lp, ref Dir_40_JobServerScriptsCustomerL_DP_lp, ref Dir_40_JobServerScriptsCustomerL_DPChk);
            }
        }

        public string DirChkCreate(string DirToCreate_DP_p, ref string Dir_DP_p, ref string DirChk_DP_p)
        {
            Dir_DP_p = DirToCreate_DP_p;

            if (DirChk_DP_p != Dir_DP_p)
            {
                JF_ToolsFile.DirCreate(Dir_DP_p);
                DirChk_DP_p = Dir_DP_p;
                return (Dir_DP_p);
            }
            else
            {
                return (Dir_DP_p);
            }
        }

        [Description(@"..\01-BinServer.Custom")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_01_BinServer_Custom_Resources_DP
        {
            get
            {
                return Path.Combine(Dir_01_BinServer_Custom_DP, "Resources");
            }
        }



        bool Dir_01_BinServer_Custom_Ws_DP_checked_bol = false;
        [Browsable(true)]
        [Description(@"Root DIR\01-BinServer.Custom\Computers\ComputerName")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        public string Dir_01_BinServer_Custom_Ws_DP
        {
            get
            {
                string TheDir_DP = Path.Combine(Path.Combine(Dir_01_BinServer_Custom_DP, "Computers"), My.jv.Computer.Name);
                if (Dir_01_BinServer_Custom_Ws_DP_checked_bol == false)
                {
                    JF_Return_cls TheReturn = new JF_Return_cls();
                    TheReturn = JF_ToolsFile.DirCreate(TheDir_DP);

                    if (TheReturn.ResultCode != 0)
                    {
                        TheDir_DP = Dir_01_BinServer_Custom_DP;
                    }

                    Dir_01_BinServer_Custom_Ws_DP_checked_bol = true;
                }
                return TheDir_DP;
            }
        }

        bool Dir_01_BinServer_Custom_WsUser_DP_checked_bol = false;
        [Browsable(true)]
        [Description(@"Root DIR\01-BinServer.Custom\Computers\ComputerName\UserName")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        public string Dir_01_BinServer_Custom_WsUser_DP
        {
            get
            {
                string TheDir_DP = Path.Combine(Dir_01_BinServer_Custom_Ws_DP, JF_Tools_OS.UserNameGet());
                if (Dir_01_BinServer_Custom_WsUser_DP_checked_bol == false)
                {
                    JF_Return_cls TheReturn = new JF_Return_cls();
                    TheReturn = JF_ToolsFile.DirCreate(TheDir_DP);

                    if (TheReturn.ResultCode != 0)
                    {
                        TheDir_DP = Dir_01_BinServer_Custom_DP;
                    }

                    Dir_01_BinServer_Custom_WsUser_DP_checked_bol = true;
                }
                return TheDir_DP;
            }
        }

        bool Dir_01_BinServer_Custom_User_DP_checked_bol = false;
        [Browsable(true)]
        [Description(@"Root DIR\01-BinServer.Custom\Users\UserName")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        public string Dir_01_BinServer_Custom_User_DP
        {
            get
            {
                string TheDir_DP = Path.Combine(Path.Combine(Dir_01_BinServer_Custom_DP, "Users"), JF_Tools_OS.UserNameGet());
                if (Dir_01_BinServer_Custom_User_DP_checked_bol == false)
                {
                    JF_Return_cls TheReturn = new JF_Return_cls();
                    TheReturn = JF_ToolsFile.DirCreate(TheDir_DP);

                    if (TheReturn.ResultCode != 0)
                    {
                        TheDir_DP = Dir_01_BinServer_Custom_DP;
                    }

                    Dir_01_BinServer_Custom_User_DP_checked_bol = true;
                }
                return TheDir_DP;
            }
        }

        [Browsable(true)]
        [Description(@"Root DIR\02-BinClient")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        public string Dir_02_BinClient_DP
        {
            get
            {
                return Strings.Replace(Dir_01_BinServer_DP, BinServer_N, "02-BinClient", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
            }
        }

        [Description("Root DIR\\02-BinClient.Custom")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(true)]
        public string Dir_02_BinClientCustom_DP
        {
            get
            {
                return Strings.Replace(Dir_01_BinServer_Custom_DP, BinServer_N, "02-BinClient", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
            }
        }

        [Description(@"Root DIR\03-BinPublic\OraClient\32Bit")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_05_OracBin32Bit_DP
        {
            get
            {
                return System.IO.Path.Combine(System.IO.Path.Combine(Dir_03_BinPublic_DP, "OraClient"), "32Bit");
            }
        }

        [Description(@"Root DIR\02-BinClient\OraClient\64Bit")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_05_OracBin64Bit_DP
        {
            get
            {
                return Dir_05_OracBin32Bit_DP.Replace("32", "64");
            }
        }

        [Description(@"Root DIR\03-BinPublic")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_03_BinPublic_DP
        {
            get
            {
                return System.IO.Path.Combine(Dir_RootUsed_DP, "03-BinPublic");
            }
        }

        [Description(@"#Root_DP#\03-BinPublic.ClientServer")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_03_BinPublic_ClientServer_DP
        {
            get
            {
                return System.IO.Path.Combine(Dir_RootUsed_DP, @"03-BinPublic.ClientServer");
            }
        }

        [Description(@"#Root_DP#\03-BinPublic.ClientServer\JobManagerCmdTools_Resources")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_03_BinPublic_ClientServerResources_DP
        {
            get
            {
                return System.IO.Path.Combine(Dir_03_BinPublic_ClientServer_DP, @"JobManagerCmdTools_Resources");
            }
        }


        [Description(@"Root DIR\03-BinPublic.Custom")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_03_BinPublic_Custom_DP
        {
            get
            {
                return Dir_03_BinPublic_DP + ".Custom";
            }
        }

        [Description(@"..\01-BinServer\Resources\MsSQL\Binn32")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string BinServer_MsSQLToolsBinn32or64_DP
        {
            get
            {
                if (JF_Tools_OS.OsInfo.Is64BitOperatingSystem())
                {
                    return System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(BinServer_Resources_DP, "MsSQL"), "Tools"), "Binn64");
                }
                else
                {
                    return System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(BinServer_Resources_DP, "MsSQL"), "Tools"), "Binn32");
                }
            }
        }

        [Description(@"Root ..\04-Templates")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_04_Templates_DP
        {
            get
            {
                return System.IO.Path.Combine(Dir_RootUsed_DP, "04-Templates");
            }
        }

        [Description("JobManagerV3_Docu_DE.pdf")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Doc_10_DocumentationApplication_DE_NE
        {
            get
            {
                return "JobManagerV3_Docu_DE.pdf";
            }
        }

        [Description(@"Root DIR\10-Documentation.Application")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_10_DocumentationApplication_DP
        {
            get
            {
                return System.IO.Path.Combine(Dir_RootUsed_DP, "10-Documentation.Application");
            }
        }

        [Description(@"Root DIR\01-BinServer\Resources\Documents\JobManagerV3_Docu_DE.pdf")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Doc_10_DocumentationApplication_DPNE
        {
            get
            {
                return System.IO.Path.Combine(BinServer_Resources_Documents_DP, Doc_10_DocumentationApplication_DE_NE);
            }
        }
        [Description("JobManagerV3_Docu_Setup_DE.pdf")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Doc_10_DocumentationSetup_DE_NE
        {
            get
            {
                return "JobManagerV3_Docu_Setup_DE.pdf";
            }
        }

        [Description(@"Root DIR\01-BinServer\Resources\Documents\JobManagerV3_Docu_Setup_DE.pdf")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Doc_10_DocumentationSetup_DE_DPNE
        {
            get
            {
                return System.IO.Path.Combine(BinServer_Resources_Documents_DP, Doc_10_DocumentationSetup_DE_NE);
            }
        }

        [Description(@"Root DIR\11-Documentation.Custom")]
        [Category(Cat11_DirectorySettingsReadOnly)]
        [Browsable(false)]
        public string Dir_11_DocumentationCustom_DP
        {
            get
            {
                return System.IO.Path.Combine(Dir_RootUsed_DP, "11-Documentation.Custom");
            }
        }

        #endregion

        #region "12 DataRoot Directory settings (Readonly)"

        public const string Cat12_DataRootDirectorySettings = "12 DataRoot Directory settings (readonly)";

        [Description(@"Root DIR ..\90-DATA")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_DATA
        {
            get
            {
                return System.IO.Path.Combine(Dir_RootUsed_DP, "90-DATA");
            }
        }

        [Description(@"Root DIR ..\91-DATA.TempTransfer")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_DATA_TempTransfer
        {
            get
            {
                return System.IO.Path.Combine(Dir_RootUsed_DP, "91-DATA.TempTransfer");
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_CustomWorkInst
        {
            get
            {
                return Path.Combine(Dir_DataRoot_DP_DATA, MyAppl_WorkInstanceNameFull);
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\10-JobLogArchiv")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_10JobLogArchiv
        {
            get
            {
                if (string.IsNullOrEmpty(Dir_Root3_10JobLogArchivAlternative_DP) == true)
                {
                    return Path.Combine(Dir_DataRoot_DP_CustomWorkInst, "10-JobLogArchiv").ToString();
                }
                else
                {
                    return Path.Combine(Dir_Root3_10JobLogArchivAlternative_DP, "90-DATA" + System.IO.Path.DirectorySeparatorChar + MyAppl_WorkInstanceNameFull + System.IO.Path.DirectorySeparatorChar + "10-JobLogArchiv");
                }
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\10-JobLogArchiv.ImportError")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_10JobLogArchivImportError
        {
            get
            {
                return System.IO.Path.Combine(Dir_DataRoot_DP_CustomWorkInst, "10-JobLogArchiv.ImportError");
            }
        }


        string Dir_DataRoot_DP_11ServerSysLog_lp = "", Dir_DataRoot_DP_11ServerSysLog2_lp = "";

        private static string Dir_DataRoot_DP_11ServerSysLog_PP = JF_ToolsFile.DateTimeCompact(DateAndTime.Now, JF_ToolsFile.DateTimeFormat_enum.Format_YYYY_MM_DD_H_M_S);
        [Description(@"Root DIR ..\90-DATA\#Customer#\11-ServerSysLog")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_11ServerSysLogRoot
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(Dir_DataRoot_DP_11ServerSysLog_lp))
                {
                    Dir_DataRoot_DP_11ServerSysLog_lp = Path.Combine(Dir_DataRoot_DP_CustomWorkInst, "11-ServerSysLog");
                    if (MyAppl_DirCreate(Dir_DataRoot_DP_11ServerSysLog_lp).ResultIsEverythingOk == false)
                    {
                        Dir_DataRoot_DP_11ServerSysLog_lp = "";
                    }
                }

                return Dir_DataRoot_DP_11ServerSysLog_lp;
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\11-ServerSysLog\#Computername#")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_11ServerSysLog
        {
            get
            {
                //-- automaic cloning
                if (string.IsNullOrEmpty(Dir_DataRoot_DP_11ServerSysLog2_lp))
                {
                    Dir_DataRoot_DP_11ServerSysLog2_lp = Path.Combine(Dir_DataRoot_DP_CustomWorkInst, "11-ServerSysLog");
                    Dir_DataRoot_DP_11ServerSysLog2_lp = Path.Combine(Dir_DataRoot_DP_11ServerSysLog2_lp, My.jv.Computer.Name);
                    Dir_DataRoot_DP_11ServerSysLog2_lp = Path.Combine(Dir_DataRoot_DP_11ServerSysLog2_lp, Dir_DataRoot_DP_11ServerSysLog_PP);
                    if (MyAppl_DirCreate(Dir_DataRoot_DP_11ServerSysLog2_lp).ResultIsEverythingOk == false)
                    {
                        Dir_DataRoot_DP_11ServerSysLog2_lp = "";
                    }
                }

                return Dir_DataRoot_DP_11ServerSysLog2_lp;
            }
        }

        public string ServerSysLog_DPNE(string SysLog_N_p)
        {
            return Path.Combine(Dir_DataRoot_DP_11ServerSysLog, SysLog_N_p + ".log");
        }

        public string ServerSysLog_DP()
        {
            return Dir_DataRoot_DP_11ServerSysLog;
        }


        [Description(@"Root DIR ..\90-DATA\#Customer#\20-DataBase")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_20DataBase
        {
            get
            {
                return Path.Combine(Dir_DataRoot_DP_CustomWorkInst, "20-DataBase");
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\30-DataBase\21-ExecutedTSQLScripts")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_30DataBase_21ExecutedTSQLScripts
        {
            get
            {
                return Path.Combine(Dir_DataRoot_DP_20DataBase, "21-ExecutedTSQLScripts");
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\30-DataBase\22-ItemInfoLists")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_30DataBase_22ItemInfoLists
        {
            get
            {
                return System.IO.Path.Combine(Dir_DataRoot_DP_20DataBase, "22-ItemInfoLists");
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\30-DataBase\23-ImanFsLogFiles")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_30DataBase_23ImanFsLogFiles
        {
            get
            {
                return System.IO.Path.Combine(Dir_DataRoot_DP_20DataBase, "23-ImanFsLogFiles");
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\30-DataBase\23-ImanFsLogFiles.Imported")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_30DataBase_23ImanFsLogFilesImported
        {
            get
            {
                return Dir_DataRoot_DP_30DataBase_23ImanFsLogFiles + ".Imported";
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\30-DataBase\24-JobServerDbBackup")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_30DataBase_24JobServerDbBackup
        {
            get
            {
                return System.IO.Path.Combine(Dir_DataRoot_DP_20DataBase, "24-JobServerDbBackup");
            }
        }

        string Dir_DataRoot_DP_90JobTempBackFromClient_lp = "";
        [IndexerName("Dir_DataRoot_DP_90JobTempBackFromClient")]
        [Description(@"Root DIR ..\90-DATA\#Customer#\90-JobTemp.BackFromClient\#ComputerName#_P#TcPeerPort#")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string this[int TcPeerPort_p]
        {
            get
            {
                string PortDefault = "";
                string Dir_DataRoot_DP_90JobTempBackFromClientCurr = Path.Combine(Dir_DataRoot_DP_CustomWorkInst, "90-JobTemp.BackFromClient", My.jv.Computer.Name + "_P" + VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(TcPeerPort_p != 0 ? TcPeerPort_p : JobServer_TcpPeerPort, ref PortDefault));
                if (Dir_DataRoot_DP_90JobTempBackFromClient_lp != Dir_DataRoot_DP_90JobTempBackFromClientCurr)
                {
                    JF_ToolsFile.DirCreate(Dir_DataRoot_DP_90JobTempBackFromClientCurr);
                }

                Dir_DataRoot_DP_90JobTempBackFromClient_lp = Dir_DataRoot_DP_90JobTempBackFromClientCurr;

                return Dir_DataRoot_DP_90JobTempBackFromClientCurr;
            }
        }

        string Dir_DataRoot_DP_90JobTempChk = "";
        string Dir_DataRoot_DP_90JobTempCurr;
        public string get_Dir_DataRoot_DP_90JobTempImportExecute(int TcPeerPort_p)
        {
            string PortDefault = "";
            Dir_DataRoot_DP_90JobTempCurr = System.IO.Path.Combine(Dir_DataRoot_DP_CustomWorkInst, "90-JobTemp.ImportExecute", My.jv.Computer.Name + "_P" + VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(TcPeerPort_p != 0 ? TcPeerPort_p : JobServer_TcpPeerPort, ref PortDefault));
            if (Dir_DataRoot_DP_90JobTempChk != Dir_DataRoot_DP_90JobTempCurr)
            {
                JF_ToolsFile.DirCreate(Dir_DataRoot_DP_90JobTempCurr);
            }
            Dir_DataRoot_DP_90JobTempChk = Dir_DataRoot_DP_90JobTempCurr;

            return Dir_DataRoot_DP_90JobTempCurr;
        }


        string Dir_JobServerLocal_DP_lp = "", Dir_JobServerLocal_DPChk = "";
        string Dir_JobClientLocal_DP_lp = "", Dir_JobClientLocal_DPChk = "";
        string Dir_JobMgr_RootL_DP_lp = "";
        string Dir_DataRoot_JobServerLocalTemp_DP_lp = "";
        string AppData_Local_DP_lp = null;
        string Dir_DataRoot_DP_90JobTempOutChk = "";

        #endregion


        public string get_Dir_DataRoot_DP_90JobTempOut(int TcPeerPort_p)
        {
            string Dir_DataRoot_DP_90JobTempOutCurr = System.IO.Path.Combine(get_Dir_DataRoot_JobServerLocalTemp_DP(TcPeerPort_p), "90-JobTemp.Out");
            if (!Dir_DataRoot_DP_90JobTempOutChk.Equals(Dir_DataRoot_DP_90JobTempOutCurr))
            {
                JF_ToolsFile.DirCreate(Dir_DataRoot_DP_90JobTempOutCurr);
                Dir_DataRoot_DP_90JobTempOutChk = Dir_DataRoot_DP_90JobTempOutCurr;
            }
            return Dir_DataRoot_DP_90JobTempOutCurr;
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#\91-JobControl (Info:this directory is the standard dir for Jobs createt via Files and JobScripts)")]
        [Category(Cat12_DataRootDirectorySettings)]
        public string Dir_DataRoot_DP_91JobControl
        {
            get
            {
                return Path.Combine(Dir_DataRoot_DP_CustomWorkInst, "91-JobControl");
            }
        }


        #region "13 Directory settings CustomerGlobal (Readonly)"

        public const string Cat13_DirectorySettingsCustomerGlobalReadOnly = "13 Directory settings CustomerGlobal (readonly)";
        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts
        {
            get
            {
                return Path.Combine(Dir_Customer_SettingsGlobal_DP, "10-JobScripts");
            }
        }

        string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_DP_lp = null;
        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts\_CustomDefaults")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults
        {
            get
            {
                return JF_ToolsFile.DirCheckCreate_DP(Path.Combine(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts, "_CustomDefaults"), ref Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_DP_lp);
            }
        }

        string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_TcPrompt_DP_lp = null;
        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts\_CustomDefaults\TcPrompt")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_TcPrompt
        {
            get
            {
                return JF_ToolsFile.DirCheckCreate_DP(Path.Combine(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults, "TcPrompt"), ref Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_TcPrompt_DP_lp);
            }
        }


        string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_NxPrompt_DP_lp = null;
        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts\_CustomDefaults\NxPrompt")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_NxPrompt
        {
            get
            {
                return JF_ToolsFile.DirCheckCreate_DP(Path.Combine(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults, "NxPrompt"), ref Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_NxPrompt_DP_lp);
            }
        }


        string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_TcPasswordFiles_lp = null;
        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts\_CustomDefaults\TcPasswordFiles")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_TcPasswordFiles
        {
            get
            {
                return JF_ToolsFile.DirCheckCreate_DP(Path.Combine(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults, "TcPasswordFiles"), ref Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_TcPasswordFiles_lp);
            }
        }


        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts\_JobMgrDefaults")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_JobMgrDefaults
        {
            get
            {
                return Path.Combine(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts, "_JobMgrDefaults");
            }
        }


        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts\CheckBox")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CheckBox
        {
            get
            {
                return Path.Combine(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts, "CheckBox");
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts\CheckBox\Bin")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CheckBox_Bin
        {
            get
            {
                return Path.Combine(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CheckBox, "Bin");
            }
        }

        [Description(@"Root DIR ..\04_Templates\Custom_SettingsGlobal\10-JobScripts")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_04_Templates_10JobScripts
        {
            get
            {
                return Path.Combine(Dir_04_Templates_DP, "Custom_SettingsGlobal\\10-JobScripts");
            }
        }

        [Description(@"Root DIR ..\04_Templates\Custom_SettingsGlobal\20-JobComputerScripts")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_04_Templates_20JobComputerScripts
        {
            get
            {
                return Path.Combine(Dir_04_Templates_DP, "Custom_SettingsGlobal\\20-JobComputerScripts");
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\20-JobComputerScripts")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_20JobComputerScripts
        {
            get
            {
                return System.IO.Path.Combine(Dir_Customer_SettingsGlobal_DP, "20-JobComputerScripts");
            }
        }

        [Description(@"Root DIR ..\90-DATA\#Customer#_SettingsGlobal\30-TSQLScripts")]
        [Category(Cat13_DirectorySettingsCustomerGlobalReadOnly)]
        [Browsable(false)]
        public string Dir_DataRoot_DP_Customer_SettingsGlobal_30TSQLScripts
        {
            get
            {
                return Path.Combine(Dir_Customer_SettingsGlobal_DP, "30-TSQLScripts");
            }
        }

        #endregion

        #region "15 Compression settings"
        public const string Cat15_CompressionSettings = "15 Compression settings";

        private CompressionProviderImplementation? ServerCompression_Provider_lp;
        [DisplayName("01 Server - Compression Archive Format")]
        [Description("Specifies which format (e.g. ZIP, 7z) will be used to compress job packages when archived file will be generated on server")]
        [Category(Cat15_CompressionSettings)]
        [TypeConverter(typeof(EnumDisplaytextConverter))]
        [PropertyOrder(10)]
        public CompressionProviderImplementation ServerCompression_Provider
        {
            get
            {
                return ServerCompression_Provider_lp ?? CompressionProviderImplementation.XceedZip;
            }
            set
            {
                ServerCompression_Provider_lp = value;
            }
        }

        private CompressionLevel? Compression_Level_ServerToClient_lp;
        [DisplayName("01 Server - Compression Level (Server --> Client)")]
        [Description("Allows to choose between archive file size and resource consumption for job packages compressed on the server")]
        [Category(Cat15_CompressionSettings)]
        [TypeConverter(typeof(EnumDisplaytextConverter))]
        [PropertyOrder(15)]
        public CompressionLevel Compression_Level_ServerToClient
        {
            get
            {
                return Compression_Level_ServerToClient_lp ?? CompressionLevel.Normal;
            }
            set
            {
                Compression_Level_ServerToClient_lp = value;
            }
        }

        private CompressionProviderImplementation? ClientCompression_Provider_lp;
        [DisplayName("02 Client - Compression Archive Format")]
        [Description("Specifies which format (e.g. ZIP, 7z) will be used to compress job packages when archived file will be generated on client")]
        [Category(Cat15_CompressionSettings)]
        [TypeConverter(typeof(EnumDisplaytextConverter))]
        [PropertyOrder(20)]
        public CompressionProviderImplementation ClientCompression_Provider
        {
            get
            {
                return ClientCompression_Provider_lp ?? CompressionProviderImplementation.SevenZip;
            }
            set
            {
                ClientCompression_Provider_lp = value;
            }
        }

        private CompressionLevel? Compression_Level_ClientToServer_lp;
        [DisplayName("02 Client - Compression Level (Client --> Server)")]
        [Description("Allows to choose between archive file size and resource consumption for job packages compressed on the client")]
        [Category(Cat15_CompressionSettings)]
        [TypeConverter(typeof(EnumDisplaytextConverter))]
        [PropertyOrder(25)]
        public CompressionLevel Compression_Level_ClientToServer
        {
            get
            {
                return Compression_Level_ClientToServer_lp ?? CompressionLevel.Highest;
            }
            set
            {
                Compression_Level_ClientToServer_lp = value;
            }
        }

        private ArchiveViewer? Compression_ZipArchiveViewer_lp;
        [DisplayName("Viewer for ZIP Archives")]
        [Description("Define which viewer will be used for .zip archives")]
        [Category(Cat15_CompressionSettings)]
        [TypeConverter(typeof(EnumDisplaytextConverter))]
        [PropertyOrder(30)]
        public ArchiveViewer Compression_ZipArchiveViewer
        {
            get
            {
                return Compression_ZipArchiveViewer_lp ?? ArchiveViewer.SevenZipFileManager;
            }
            set
            {
                Compression_ZipArchiveViewer_lp = value;
            }
        }
        #endregion


        #region "90 Extendet settings"

        public const string Cat90_ExtendetSettings = "90 Extendet settings";

        public string Dir_JobServerLocal_DP
        {
            get
            {
                if (string.IsNullOrEmpty(Dir_JobServerLocal_DP_lp))
                {
                    Dir_JobServerLocal_DP_lp = Environment.GetEnvironmentVariable("JobMgr_RootL_DP"); // read from environment variable
                    if (string.IsNullOrEmpty(Dir_JobServerLocal_DP_lp))
                    {
                        // read from windows TMP (if 'JobMgr_RootL_DP' is not set)
                        Dir_JobServerLocal_DP_lp = System.IO.Path.GetTempPath();
                    }
                }

                return DirChkCreate(Dir_JobServerLocal_DP_lp, ref Dir_JobServerLocal_DP_lp, ref Dir_JobServerLocal_DPChk);
            }
        }

        public string Dir_JobClientJobProcessRootLocal_DP
        {
            get
            {
                if (string.IsNullOrEmpty(Dir_JobClientLocal_DP_lp))
                {
                    Dir_JobClientLocal_DP_lp = System.IO.Path.Combine(Dir_JobServerLocal_DP, "JobClient");
                }
                return DirChkCreate(Dir_JobClientLocal_DP_lp, ref Dir_JobClientLocal_DP_lp, ref Dir_JobClientLocal_DPChk);
            }
        }

        /// <summary>
        /// Start local workspace for JobServer. If Item "JobMgr_RootL_DP" is set then this is the Root else
        /// Root = Windows TMP Dir
        /// </summary>
        /// <param name="TcPeerPort_p">TcpPortNumber.</param>
        /// <returns>System.String.</returns> 
        public string get_Dir_DataRoot_JobServerLocalTemp_DP(int TcPeerPort_p)
        {
            if (string.IsNullOrEmpty(Dir_JobMgr_RootL_DP_lp))
            {
                Dir_JobMgr_RootL_DP_lp = Dir_JobServerLocal_DP;
            }

            if (!Dir_DataRoot_JobServerLocalTemp_DP_lp.Equals(Dir_JobMgr_RootL_DP_lp))
            {
                Dir_JobMgr_RootL_DP_lp = Path.Combine(Dir_JobMgr_RootL_DP_lp, "_" + GlobalInststances.MyAppl_TitleShort + "_P" + Interaction.IIf(TcPeerPort_p == 0, JobServer_TcpPeerPort, TcPeerPort_p).ToString() + "_tmp");
                if (!JF_ToolsFile.DirCreate(Dir_JobMgr_RootL_DP_lp).ResultIsEverythingOk)
                {
                    Dir_JobMgr_RootL_DP_lp = Path.GetTempPath();
                }
            }

            Dir_DataRoot_JobServerLocalTemp_DP_lp = Dir_JobMgr_RootL_DP_lp;

            return Dir_JobMgr_RootL_DP_lp;
        }

        public string AppData_Local_DP
        {
            get
            {
                if (string.IsNullOrEmpty(AppData_Local_DP_lp))
                {
                    AppData_Local_DP_lp = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    AppData_Local_DP_lp = Path.Combine(AppData_Local_DP_lp, "JobManagerV3");
                    JF_ToolsFile.DirCreate(AppData_Local_DP_lp);
                }
                return AppData_Local_DP_lp;
            }
        }

        [Description(@"search path for UGII_ROOT_DIR (Example: D:\ugs\ugnx7\UGII;C:\ugs\ugnx7\UGII;%UGII_BASE_DIR%\UGII)
Tip: Also environ variables can be used")]
        [Category(Cat90_ExtendetSettings)]
        [PropertyOrder(10)]
        [Editor(typeof(System.Windows.Forms.Design.FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string UGII_ROOT_DIR_SEARCH_P
        {
            get
            {
                return UGII_ROOT_DIR_SEARCH_P_lp;
            }
            set
            {
                UGII_ROOT_DIR_SEARCH_P_lp = value;
            }
        }
        string UGII_ROOT_DIR_SEARCH_P_lp = "";

        private OpenFileRules _OpenFileRules;
        [DisplayName("Open File Rules")]
        [Description("define Open File Rules, that handle how specific object types for a specific site should be opend by click on 'Open File'")]
        [Category(Cat90_ExtendetSettings)]
        [PropertyOrder(20)]
        [Editor(typeof(OpenFileRulesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public OpenFileRules OpenFileRules
        {
            get
            {
                return _OpenFileRules;
            }
            set
            {
                _OpenFileRules = value;
            }
        }

        #region "Application Standards"

        [Description(@"Resources Base Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string BinServer_Resources_DP
        {
            get
            {
                return System.IO.Path.Combine(Dir_01_BinServer_DP, "Resources");
            }
        }

        [Description(@"Resources JobMgrSQL Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string BinServer_Resources_JobMgrSQL_DP
        {
            get
            {
                return Path.Combine(BinServer_Resources_DP, "JobMgrSQL");
            }
        }

        [Description(@"Resources TcSQL Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string BinServer_Resources_TcSQL_DP
        {
            get
            {
                return Path.Combine(BinServer_Resources_DP, @"TcSQL");
            }
        }

        string BinServerCustom_Resources_TcSQL_DPChk_lp = "";
        public string get_BinServerCustom_Resources_TcSQL_DP(string TcSiteId_p)
        {
            string BinServerCustomResourcesTcSQL_DP_lp = System.IO.Path.Combine(System.IO.Path.Combine(Dir_01_BinServer_Custom_DP, @"_CustomTcSQL"), TcSiteId_p);
            if (BinServerCustom_Resources_TcSQL_DPChk_lp != BinServerCustomResourcesTcSQL_DP_lp)
            {
                BinServerCustom_Resources_TcSQL_DPChk_lp = BinServerCustomResourcesTcSQL_DP_lp;
                JF_ToolsFile.DirCreate(BinServerCustomResourcesTcSQL_DP_lp);
                JF_ToolsFile.DirCreate(get_BinServerCustom_Resources_ObjectAttribtes_DP(TcSiteId_p));
            }

            return BinServerCustomResourcesTcSQL_DP_lp;
        }

        string BinServerCustom_ResourceJobMgrSQLChk_DP = "";
        [Description(@"Custom Resource Dir ..\01-BinServer.Custom\Resources\JobMgrSQL")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string BinServerCustom_Resources_JobMgrSQL_DP
        {
            get
            {
                string DirToCreate = System.IO.Path.Combine(Dir_01_BinServer_Custom_Resources_DP, "JobMgrSQL");
                if (BinServerCustom_ResourceJobMgrSQLChk_DP != DirToCreate)
                {
                    BinServerCustom_ResourceJobMgrSQLChk_DP = DirToCreate;
                    JF_ToolsFile.DirCreate(DirToCreate);
                }

                return DirToCreate;
            }
        }

        string BinServerCustom_Resources_ObjectAttribtes_DP_lp = "";
        public string get_BinServerCustom_Resources_ObjectAttribtes_DP(string TcSiteId_p)
        {
            string BinServerCustom_TcSQL_ObjectAttribtes_DP = System.IO.Path.Combine(get_BinServerCustom_Resources_TcSQL_DP(TcSiteId_p), "ObjectAttribues");
            if (BinServerCustom_Resources_ObjectAttribtes_DP_lp != BinServerCustom_TcSQL_ObjectAttribtes_DP)
            {
                JF_ToolsFile.DirCreate(BinServerCustom_TcSQL_ObjectAttribtes_DP);
                BinServerCustom_Resources_ObjectAttribtes_DP_lp = BinServerCustom_TcSQL_ObjectAttribtes_DP;
            }

            return BinServerCustom_TcSQL_ObjectAttribtes_DP;
        }


        public string get_BinServerCustom_Resources_ObjectAttribtes_DPNE(string TcSiteId_p, string ObjectsAttribute_NE_p)
        {
            string BinServerCustom_Resources_ObjectAttribtesDPNE_DP_lp = System.IO.Path.Combine(get_BinServerCustom_Resources_ObjectAttribtes_DP(TcSiteId_p), ObjectsAttribute_NE_p);

            return BinServerCustom_Resources_ObjectAttribtesDPNE_DP_lp;
        }


        string BinClientCustom_Resources_TcSQL_DP_lp = "";
        public string get_BinClientCustom_Resources_TcSQL_DP(string TcSiteId_p)
        {
            string BinClientCustomResourcesTcSQL_DP_lp = System.IO.Path.Combine(System.IO.Path.Combine(Dir_02_BinClientCustom_DP, @"_CustomTcSQL"), TcSiteId_p);
            if (BinClientCustom_Resources_TcSQL_DP_lp != BinClientCustomResourcesTcSQL_DP_lp)
            {
                JF_ToolsFile.DirCreate(BinClientCustomResourcesTcSQL_DP_lp);
                BinClientCustom_Resources_TcSQL_DP_lp = BinClientCustomResourcesTcSQL_DP_lp;
            }

            return BinClientCustomResourcesTcSQL_DP_lp;
        }

        [Description(@"Resources ApplicationStandards Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string ApplicationStandards_DP
        {
            get
            {
                return System.IO.Path.Combine(BinServer_Resources_DP, "AppDef"); // ".\01-BinServer\Resources\AppDef"
            }
        }

        [Description(@"Resources ApplicationStandards Settings Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string ApplicationStandards_Settings_DP
        {
            get
            {
                return System.IO.Path.Combine(ApplicationStandards_DP, "Settings"); // ".\01-BinServer\Resources\AppDef\Settings"
            }
        }

        #endregion

        [Description(@"Resources JobServerScripts Application Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(true)]
        public string JobServerScriptsAppl_DP
        {
            get
            {
                return System.IO.Path.Combine(BinServer_Resources_DP, "JobServerScripts");
            }
        }

        [Description(@"Resources JobServerScripts Customer Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string Dir_40_JobServerScriptsCustomer_DP
        {
            get
            {
                return Path.Combine(Dir_Customer_SettingsGlobal_DP, "40-JobServerScripts");
            }
        }

        [Description(@"Resources MSSql Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string BinServer_Resources_MsSql_DP
        {
            get
            {
                return Path.Combine(BinServer_Resources_DP, "MsSql");
            }
        }

        [Description(@"01-BinServer\Resources\Documents Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string BinServer_Resources_Documents_DP
        {
            get
            {
                return System.IO.Path.Combine(BinServer_Resources_DP, "Documents");
            }
        }

        [Description(@"Current Working Names (used for data directory and jobs server database name")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string MyAppl_WorkInstanceNameFull
        {
            get
            {
                return Licence_Customer_NameShort + "_WorkInst_" + JobServer_WorkInstanceNameCurr;
            }
        }

        [Description(@"Cutomer Settings Global Directory")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string Dir_Customer_SettingsGlobal_DP
        {
            get
            {
                return Path.Combine(Dir_DataRoot_DP_DATA, Licence_Customer_NameShort + "_SettingsGlobal");
            }
        }

        [Description(@"JobComputerTimeSchedule_Template")]
        [Category(Cat90_ExtendetSettings)]
        [Browsable(false)]
        public string MyAppl_JobComputerTimeSchedule_Template
        {
            get
            {
                VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls ProcessAll_JobComputerTimeSchedule_Template = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(System.IO.Path.Combine(ApplicationStandards_DP, @"JobComputerTimeSchedule_Template.TXT"));
                ProcessAll_JobComputerTimeSchedule_Template.FileReadAllText();
                return string.Format(ProcessAll_JobComputerTimeSchedule_Template.ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString, JobClient_WaitTimeForNextServerConnection, JobClient_TWW_WaitWaitTime);
            }
        }
        #endregion


        #region "90 JobServer settings (Optional)"
        public const string Cat92_JobServerSettingsOptional = "92 JobServer settings (Optional)";

        private bool ObjectList_MultiSiteObjects_DoColor_Datarows_lp = true;
        [DisplayName("Color MultiSite Objects (Enable/Disable)")]
        [Description("Defines if Multisite/Replica Objects in Register 'Objects List' will be colored (Default=true /Do Colore them)\r\nNew: 2.1194;18.02.2013;A.Miller")]
        [Category(Cat92_JobServerSettingsOptional)]
        [PropertyOrder(20)]
        public bool ObjectList_MultiSiteObjects_DoColor_Datarows
        {
            get
            {
                return ObjectList_MultiSiteObjects_DoColor_Datarows_lp;
            }
            set
            {
                ObjectList_MultiSiteObjects_DoColor_Datarows_lp = value;
            }
        }


        private bool AdminModeCur_lp = false;
        [DisplayName("Admin Mode after Start")]
        [Description(
@"Defines default Admin Mode. Admin Mode defines if JobComputer, JobRules or Sites can edit. (New: 2.1210;04.11.2014;A.Miller)
#Doc: false = Edit is disabled // false = Edit is enabled
#Doc: (Default=false)")]
        [Category(Cat92_JobServerSettingsOptional)]
        [PropertyOrder(30)]
        public bool AdminMode
        {
            get
            {
                return AdminModeCur_lp;
            }
            set
            {
                var changed = !(AdminModeCur_lp == value);
                AdminModeCur_lp = value;
                if (changed)
                {
                    NotificationService.Instance().AdminModeChanged(AdminModeCur_lp);
                }
            }
        }


        private List<ReplacingRule_cls> _ReplaceRules = new List<ReplacingRule_cls>();
        [DisplayName("Replace Rules for J.Links")]
        [Description(@"Defines Replace Rules for J.Link (New: 2.1072;03.07.2012;A.Miller)")]
        [Category(Cat92_JobServerSettingsOptional)]
        [PropertyOrder(40)]
        public List<ReplacingRule_cls> ReplaceRules
        {
            get
            {
                return _ReplaceRules;
            }
            set
            {
                _ReplaceRules = value;
            }
        }


        string JobComputers_DataCol_Custom01HeaderText_lp;
        [DisplayName("JobComputers colume 'Custom01'")]
        [Description(@"Defines JobComputers colume header text for colume: 'x.Custom01' (#New: 3.1318;13.04.2017;A.Miller)")]
        [Category(Cat92_JobServerSettingsOptional)]
        [PropertyOrder(51)]
        public string JobComputers_DataCol_Custom01HeaderText
        {
            get
            {
                if (string.IsNullOrEmpty(JobComputers_DataCol_Custom01HeaderText_lp))
                {
                    JobComputers_DataCol_Custom01HeaderText_lp = "x.Custom01";
                }
                return JobComputers_DataCol_Custom01HeaderText_lp;
            }
            set
            {
                JobComputers_DataCol_Custom01HeaderText_lp = value;
            }
        }

        string JobComputers_DataCol_Custom02HeaderText_lp;
        [DisplayName("JobComputers colume 'Custom02'")]
        [Description(@"Defines JobComputers colume header text for colume: 'x.Custom02' (#New: 3.1318;13.04.2017;A.Miller)")]
        [Category(Cat92_JobServerSettingsOptional)]
        [PropertyOrder(52)]
        public string JobComputers_DataCol_Custom02HeaderText
        {
            get
            {
                if (string.IsNullOrEmpty(JobComputers_DataCol_Custom02HeaderText_lp))
                {
                    JobComputers_DataCol_Custom02HeaderText_lp = "x.Custom02";
                }
                return JobComputers_DataCol_Custom02HeaderText_lp;
            }
            set
            {
                JobComputers_DataCol_Custom02HeaderText_lp = value;
            }
        }
        string JobComputers_DataCol_Custom03HeaderText_lp;
        [DisplayName("JobComputers colume 'Custom03'")]
        [Description(@"Defines JobComputers colume header text for colume: 'x.Custom03' (#New: 3.1318;13.04.2017;A.Miller)")]
        [Category(Cat92_JobServerSettingsOptional)]
        [PropertyOrder(53)]
        public string JobComputers_DataCol_Custom03HeaderText
        {
            get
            {
                if (string.IsNullOrEmpty(JobComputers_DataCol_Custom03HeaderText_lp))
                {
                    JobComputers_DataCol_Custom03HeaderText_lp = "x.Custom03";
                }
                return JobComputers_DataCol_Custom03HeaderText_lp;
            }
            set
            {
                JobComputers_DataCol_Custom03HeaderText_lp = value;
            }
        }

        string JobComputers_DataCol_Custom04HeaderText_lp;
        [DisplayName("JobComputers colume 'Custom04'")]
        [Description(@"Defines JobComputers colume header text for colume: 'x.Custom04' (#New: 3.1318;13.04.2017;A.Miller)")]
        [Category(Cat92_JobServerSettingsOptional)]
        [PropertyOrder(54)]
        public string JobComputers_DataCol_Custom04HeaderText
        {
            get
            {
                if (string.IsNullOrEmpty(JobComputers_DataCol_Custom04HeaderText_lp))
                {
                    JobComputers_DataCol_Custom04HeaderText_lp = "x.Custom04";
                }
                return JobComputers_DataCol_Custom04HeaderText_lp;
            }
            set
            {
                JobComputers_DataCol_Custom04HeaderText_lp = value;
            }
        }
        #endregion

        #region "93 JobClient settings"
        public const string Cat93_JobClientSettings = "93 JobClient settings";

        private HostDriveSettings_cls HostDriveSettings_lp = new HostDriveSettings_cls();
        [DisplayName("Host Drive Settings")]
        [Description("Setup Host Drive Settings, for checking the lokal drives and the available free space of them")]
        [Category(Cat93_JobClientSettings)]
        [PropertyOrder(10)]
        public HostDriveSettings_cls HostDriveSettings
        {
            get
            {
                return HostDriveSettings_lp;
            }
            set
            {
                HostDriveSettings_lp = value;
            }
        }

        private HostCPUUtilizationSettings_cls HostCPUUtilizationSettings_lp = new HostCPUUtilizationSettings_cls();
        [DisplayName("Host CPU Utilization Settings")]
        [Description("Setup Host CPU Utilization Settings, for checking the lokal CPU utilization")]
        [Category(Cat93_JobClientSettings)]
        [PropertyOrder(20)]
        public HostCPUUtilizationSettings_cls HostCPUUtilizationSettings
        {
            get
            {
                return HostCPUUtilizationSettings_lp;
            }
            set
            {
                HostCPUUtilizationSettings_lp = value;
            }
        }

        private HostMemoryUsageSettings_cls HostMemoryUsageSettings_lp = new HostMemoryUsageSettings_cls();
        [DisplayName("Host Memory Usage Settings")]
        [Description("Setup Memory Usage Settings, for checking the lokal Memory usage")]
        [Category(Cat93_JobClientSettings)]
        [PropertyOrder(20)]
        public HostMemoryUsageSettings_cls HostMemoryUsageSettings
        {
            get
            {
                return HostMemoryUsageSettings_lp;
            }
            set
            {
                HostMemoryUsageSettings_lp = value;
            }
        }
        #endregion

        #region "JobFile Settings"

        string JobFiles_10JobScripts_TcPrompt_Custom_cmd_DPNE_lp = ".";
        [Description(@"JobFile TC Prompt Custom  ..\90-DATA\#Customer#_SettingsGlobal\10-JobScripts\TcPrompt_Custom.cmd")]
        [Category(Cat90_ExtendetSettings)]
        [PropertyOrder(40)]
        [Browsable(false)]
        public string JobFiles_10JobScripts_TcPrompt_Custom_cmd_DPNE
        {
            get
            {
                if (JobFiles_10JobScripts_TcPrompt_Custom_cmd_DPNE_lp == ".")
                {
                    // ugly workarround because of chicken egg problem: TcPrompt_Custom file dp is relevant for data root update (customer change campaign)
                    JobFiles_10JobScripts_TcPrompt_Custom_cmd_DPNE_lp = JF_ToolsFile.FileFindFirstFileInSubDir(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts, "TcPrompt_Custom.cmd");
                }

                return JobFiles_10JobScripts_TcPrompt_Custom_cmd_DPNE_lp;
            }
        }
        #endregion
        #region "Not documentated"

        public JF_Return_cls DataRoot_PathCheckCreate()
        {
            JF_Return_cls ReturnError = new JF_Return_cls();
            ArrayList MainDir_ArrayList = new ArrayList();
            ArrayList MirrorDir_ArrayList = new ArrayList();

            string TD_MainDir_DP;
            string TD_ReturnMsg = "";
            string TxSetupJobClientLicence_DPNE = "";

            try
            {
                if (Directory.Exists(Dir_RootUsed_DP) & (!string.IsNullOrEmpty(Licence_Customer_NameShort) & !string.IsNullOrEmpty(JobServer_WorkInstanceNameCurr)))
                {
                    MyAppl_DirCreate(Dir_01_BinServer_Custom_DP, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(Dir_02_BinClientCustom_DP, MainDir_ArrayList, MirrorDir_ArrayList);

                    MyAppl_DirCreate(Dir_DataRoot_DP_CustomWorkInst, MainDir_ArrayList, MirrorDir_ArrayList, true);
                    MyAppl_DirCreate(Dir_DataRoot_DP_DATA, MainDir_ArrayList, MirrorDir_ArrayList, true);
                    MyAppl_DirCreate(Dir_DataRoot_DP_DATA_TempTransfer, MainDir_ArrayList, MirrorDir_ArrayList, true);
                    MyAppl_DirCreate(Dir_DataRoot_DP_20DataBase, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(Dir_DataRoot_DP_30DataBase_21ExecutedTSQLScripts, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(Dir_DataRoot_DP_30DataBase_22ItemInfoLists, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(Dir_DataRoot_DP_30DataBase_23ImanFsLogFiles, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(Dir_DataRoot_DP_30DataBase_24JobServerDbBackup, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(Dir_DataRoot_DP_10JobLogArchiv, MainDir_ArrayList, MirrorDir_ArrayList, true);
                    MyAppl_DirCreate(Dir_DataRoot_DP_10JobLogArchivImportError, MainDir_ArrayList, MirrorDir_ArrayList, true);
                    MyAppl_DirCreate(Dir_DataRoot_DP_12Data, MainDir_ArrayList, MirrorDir_ArrayList, true);
                    MyAppl_DirCreate(Dir_DataRoot_DP_91JobControl, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(Dir_DataRoot_DP_Customer_SettingsGlobal_30TSQLScripts, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(Dir_40_JobServerScriptsCustomer_DP, MainDir_ArrayList, MirrorDir_ArrayList);
                    MyAppl_DirCreate(JobServerScriptsAppl_DP, MainDir_ArrayList, MirrorDir_ArrayList);

                    if (System.IO.Directory.Exists(Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts) == false)
                    {
                        My.jv.Computer.FileSystem.CopyDirectory(Dir_04_Templates_10JobScripts, Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts);
                    }


                    if (System.IO.Directory.Exists(Dir_DataRoot_DP_Customer_SettingsGlobal_20JobComputerScripts) == false)
                    {
                        My.jv.Computer.FileSystem.CopyDirectory(Dir_04_Templates_20JobComputerScripts, Dir_DataRoot_DP_Customer_SettingsGlobal_20JobComputerScripts);
                    }

                    MainDir_ArrayList.Sort();
                    TD_MainDir_DP = "Directorys:\r\n";
                    foreach (var TD_MainDir_DP_iStr in MainDir_ArrayList)
                        TD_MainDir_DP += Conversions.ToString(TD_MainDir_DP_iStr) + "\r\n";

                    MirrorDir_ArrayList.Sort();
                    if (MirrorDir_ArrayList.Count > 0)
                    {
                        TD_MainDir_DP += "\r\nMirror directorys:\r\n";
                        foreach (var TD_MirrorDir_DP_iStr in MirrorDir_ArrayList)
                        {
                            string TD_MirrorDir_DP = Conversions.ToString(TD_MirrorDir_DP_iStr);
                            TD_MainDir_DP += TD_MirrorDir_DP + "\r\n";
                        }
                    }

                    // cleanup of directories wrongly created by an older program version
                    try
                    {
                        string Dir_DataRoot_DP_12Data_Rf_MC_ConvertLog = System.IO.Path.Combine(Dir_DataRoot_DP_12Data, "_Rf_MC_ConvertLog");
                        if (Directory.Exists(Dir_DataRoot_DP_12Data_Rf_MC_ConvertLog))
                        {
                            Directory.Delete(Dir_DataRoot_DP_12Data_Rf_MC_ConvertLog);
                            TD_MainDir_DP += string.Format("{1}{0}!!-- Update Action 3.1230;22.01.2016 DONE --!!{0}Cleanup unused '_Rf_MC_ConvertLog' Dir:{0}{2}{0}", "\r\n", Strings.StrDup(60, "-"), Dir_DataRoot_DP_12Data_Rf_MC_ConvertLog);
                        }
                    }

                    catch (Exception)
                    {
                        // do not handle exceptions
                    }

                    TD_ReturnMsg = SettingsAccess.MyAppl_Settings.JobClientSettingsXML_Create().ReturnString;
                    TxSetupJobClientLicence_DPNE = SettingsAccess.MyAppl_Settings.JobClientLicenceXML_Create().ReturnString;

                    GlobalInststances.MyAppl_MsgBox.show("Settings for instance: \"" + MyAppl_WorkInstanceNameFull + "\"" + "\r\n" + "    |-> " + Dir_DataRoot_DP_CustomWorkInst + @"\..." + "\r\n\r\n" + "succesfull created/updated" + "\r\n" + Strings.StrDup(60, "-") + "\r\n" + TD_MainDir_DP + Strings.StrDup(60, "-") + "\r\n" + string.Format(@"JobClient setting file copy to:{0}", TD_ReturnMsg) + "\r\n" + string.Format(@"JobClient licence file copy to:{0}", TxSetupJobClientLicence_DPNE), MsgBoxStyle.Information, "");
                    ReturnError.ExUp = false;
                }
                else
                {
                    string TD_ReturnMsg2 = "--- ERR directory strukture !!-NOT-!! created for instance:" + "\"" + MyAppl_WorkInstanceNameFull + "\"" + "\r\n" + "    |-> " + Dir_DataRoot_DP_CustomWorkInst + @"\..." + "\r\n\r\nbecause:";
                    if (!Directory.Exists(Dir_RootUsed_DP))
                        TD_ReturnMsg2 += "\r\n - required RootDir do not exist:" + Dir_RootUsed_DP;
                    if (string.IsNullOrEmpty(Licence_Customer_NameShort))
                        TD_ReturnMsg2 += "\r\n - Licence_Customer_NameShort is not given (empty)";
                    if (string.IsNullOrEmpty(JobServer_WorkInstanceNameCurr))
                        TD_ReturnMsg2 += "\r\n - JobServer_WorkInstance is not given (empty)";
                    TD_ReturnMsg2 += "\r\n\r\nplease check your settings and retry saving your settings";
                    GlobalInststances.MyAppl_MsgBox.show(TD_ReturnMsg2, MsgBoxStyle.OkOnly, "");
                }
            }

            catch (Exception ex)
            {
                ReturnError.Ex = ex;
                ReturnError.ExUp = true;
                JF_ErrHandler_cls.MyAppl_ExceptionMsgbox_Show("creating customer directory structure ..\\90-DATA\\.. ", ex, JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec);
            }

            return ReturnError;
        }

        private void MyAppl_DirCreate(string ApplDir_DP_p, ArrayList MainDir_ArrayList_p, ArrayList MirrorDir_ArrayList_p, bool MirrorDirRelevant_bol = false)
        {
            if (this.MyAppl_DirCreate(ApplDir_DP_p).ResultIsEverythingOk == true)
            {
                MainDir_ArrayList_p.Add(ApplDir_DP_p);
            }

            if (Dir_RootMirrorUsed && MirrorDirRelevant_bol == true)
            {
                string Dir_DataRoot_DP_DATA_Mirror = this.MyAppl_DirMirrorGet(ApplDir_DP_p);
                if (this.MyAppl_DirCreate(Dir_DataRoot_DP_DATA_Mirror).ResultIsEverythingOk == true)
                {
                    MirrorDir_ArrayList_p.Add(Dir_DataRoot_DP_DATA_Mirror);
                }
            }

        }


        private JF_Return_cls MyAppl_DirCreate(string ApplDir_DP)
        {
            JF_Return_cls ReturnError = new JF_Return_cls();
            ReturnError.ResultCode = 1;

            if (!string.IsNullOrEmpty(Licence_Customer_NameShort) & !string.IsNullOrEmpty(JobServer_WorkInstanceNameCurr))
            {
                ReturnError = JF_ToolsFile.DirCreate(ApplDir_DP);
            }
            else
            {
                ReturnError.ResultCode = 2;
            }

            return ReturnError;
        }

        public string MyAppl_DirMirrorGet(string ApplDir_DP)
        {
            return ApplDir_DP.Replace(Dir_RootUsed_DP, Dir_RootMirrorUsed_DP);
        }

        public JF_FileDef_cls CopyFileToMirrorDir(JF_FileDef_cls File_df_Obj_p)
        {
            JF_FileDef_cls Return_Fdf = new JF_FileDef_cls();

            try
            {
                Return_Fdf.File_DPNE = File_df_Obj_p.File_DPNE.Replace(Dir_RootUsed_DP, Dir_RootMirrorUsed_DP);
                System.IO.File.Copy(File_df_Obj_p.File_DPNE, Return_Fdf.File_DPNE, true);
                return Return_Fdf;
            }

            catch (Exception ex)
            {
                Return_Fdf.Ex = ex;
                return Return_Fdf;
            }

        }
        #endregion


        #region "Extend Settings"
        string PasswordMaskGet(string password)
        {
            string ReturnStr = "";
            if (!string.IsNullOrEmpty(password))
            {
                int i = 0;
                for (i = 0; i <= password.Length - 1; i++)
                    ReturnStr = ReturnStr + "*";
            }
            return ReturnStr;
        }

        #endregion
    }

}
