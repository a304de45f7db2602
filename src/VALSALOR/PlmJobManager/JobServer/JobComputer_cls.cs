/*
 * Holds the settings and last reported state of one job computer as properties over private
 * fields, most of them strings. The constructor calls ResetDataToDefault_Values, which sets every
 * field to an empty string, false or a 1900-01-01 date. Because of that, the computed getters can
 * trim and concatenate without null checks, as long as callers never assign null. Three kinds of
 * getter compute a value instead of returning a field. ComputerNameAndDescription and
 * JobControlInfo build display text from other properties, and the two password getters pass the
 * stored value through JF_Encryption.
 */
using System;

using VALSALOR.Tools;


namespace VALSALOR.PlmJobManager.JobServer
{

    public class JobComputer_cls
    {
        private string _ComputerName;
        private string _ComputerFQDN;   // FQDN : fully qualified domain name (z. B. mymachine.microsoft.com)

        private string _TcSiteId_Default;
        private string _TcSiteId_Default_id_IsRefTo_Sites_tbl_id;
        private string _TcUser;

        /// <summary>
        /// Backing field for TcPassword. Every read passes it by reference into
        /// JF_Encryption.EncryptAuto, so that call can replace the stored value. The setter stores
        /// whatever it is given, encrypted or not.
        /// </summary>
        private string TcPassword_lp;
        private string _TcPasswordFile;

        private string _JobRulesName_Filter;
        private string _SelObjectsBy_Volume;
        private string _SelObjectsBy_Group;

        private string _TimeSchedule;
        private string _ClientHandel;


        private string _ComputerDescription;
        private string _Place;
        private string _Group;
        private string _Order;
        private string _Notice;

        private string _IP;
        private string _OS;
        private string _ComputerAssignment;
        private string _CpuMhz;
        private string _Memory;

        string _NxVersion;
        string _TcVersion;


        /// <summary>
        /// Both connection times start at 1900-01-01 after a reset. Nothing in this class derives
        /// one from the other, so callers must set the local and GMT values together.
        /// </summary>
        DateTime _LastConnectionDateTimeLocal;
        DateTime _LastConnectionDateTimeGMT;
        string _JobStateInfoCur;


        /// <summary>
        /// Defaults to false, so a new or reset instance counts as inactive until a caller sets it.
        /// </summary>
        bool _ComputerAktiv;

        string _Custom01;
        string _Custom02;
        string _Custom03;
        string _Custom04;

        string _System_CPUUtilization;
        string _System_MemoryUsage;

        string _JCRuntimeDuration;
        string _JobControlActivInfo;





        /// <summary>
        /// Uses the same defaults as ResetDataToDefault_Values, so a new instance and a reset one
        /// hold identical values.
        /// </summary>
        public JobComputer_cls()
        {
            ResetDataToDefault_Values();
        }

        // Get- und Set-Methoden
        /*  -------  TcWinComputer_ClientRun ----------*/

        public string ComputerName
        {
            get => _ComputerName;

            set => _ComputerName = value;
        }


        public string ComputerFQDN
        {
            get => _ComputerFQDN;

            set => _ComputerFQDN = value;
        }


        /// <summary>
        /// With ComputerName "PC1" and both Place and Notice blank after trimming, the result is
        /// just \\PC1. Otherwise the trimmed Place and Notice are combined by
        /// StringAddWithSepIfElementNotEmpty with "/" as the separator, and the result is wrapped
        /// in " -&gt;&gt;" and "&lt;&lt;-".
        /// </summary>
        public string ComputerNameAndDescription
        {
            get
            {
                string result;

                result = @"\\" + ComputerName;

                // The two values are joined before trimming, so Place and Notice made only of
                // spaces count as empty. Neither may be null, because the next line calls Trim on
                // each.
                if ((Notice + Place).Trim() != "")
                {
                    result = result + " ->>" + JF_ToolsString.StringAddWithSepIfElementNotEmpty(Place.Trim(), Notice.Trim(), "/") + "<<-";
                }

                return result;
            }
        }


        /*  -------  JobAssignedTcsite ----------*/


        public string TcSiteId_Default
        {
            get => _TcSiteId_Default;

            set => _TcSiteId_Default = value;
        }


        public string TcSiteId_Default_id_IsRefTo_Sites_tbl_id   // id paßt zu Feldern in Sites_tbl und SomeObjects_tbl
        {
            get => _TcSiteId_Default_id_IsRefTo_Sites_tbl_id;

            set => _TcSiteId_Default_id_IsRefTo_Sites_tbl_id = value;
        }


        /*  -------  tcSiteUserData ----------*/

        public string TcUser
        {
            get => _TcUser;

            set => _TcUser = value;
        }



        // Methoden für Passwort
        public string TcPassword
        {
            // Each read hands the backing field by reference to EncryptAuto, with a null second
            // argument, and returns that call's result.
            get => JF_Encryption.EncryptAuto(ref TcPassword_lp, null);

            set => TcPassword_lp = value;
        }


        public string TcPasswordFile
        {
            get => _TcPasswordFile;

            set => _TcPasswordFile = value;
        }

        /// <summary>
        /// Read-only. It takes the result of the TcPassword getter, so the value passes through
        /// EncryptAuto first and then through DecryptIfEncrypted.
        /// </summary>
        public string TcPassword_Plaintext
        {
            get => JF_Encryption.DecryptIfEncrypted(TcPassword, null);
        }


        public string JobRulesName_Filter
        {
            get => _JobRulesName_Filter;

            set => _JobRulesName_Filter = value;
        }
        public string SelObjectsBy_Volume
        {
            get => _SelObjectsBy_Volume;

            set => _SelObjectsBy_Volume = value;
        }
        public string SelObjectsBy_Group
        {
            get => _SelObjectsBy_Group;

            set => _SelObjectsBy_Group = value;
        }




        /*  -------  JobAssignedTcsite ----------*/

        public string TimeSchedule
        {
            get => _TimeSchedule;

            set => _TimeSchedule = value;
        }


        public string ClientHandel
        {
            get => _ClientHandel;

            set => _ClientHandel = value;
        }


        public string ComputerDescription
        {
            get => _ComputerDescription;

            set => _ComputerDescription = value;
        }


        public string Place
        {
            get => _Place;

            set => _Place = value;
        }


        public string Group
        {
            get => _Group;

            set => _Group = value;
        }


        public string Order
        {
            get => _Order;

            set => _Order = value;
        }

        public string Notice
        {
            get => _Notice;

            set => _Notice = value;
        }


        public string IP
        {
            get => _IP;

            set => _IP = value;

        }

        public string OS
        {
            get => _OS;

            set => _OS = value;

        }


        public string ComputerAssignment
        {
            get => _ComputerAssignment;

            set => _ComputerAssignment = value;
        }


        public string CpuMhz
        {
            get => _CpuMhz;

            set => _CpuMhz = value;
        }


        public string Memory
        {
            get => _Memory;

            set => _Memory = value;
        }


        public string NxVersion
        {
            get => _NxVersion;

            set => _NxVersion = value;
        }

        public string TcVersion
        {
            get => _TcVersion;

            set => _TcVersion = value;
        }




        /*  -------  JobAssignedTcsite ----------*/

        public DateTime LastConnectionDateTimeLocal
        {
            get => _LastConnectionDateTimeLocal;

            set => _LastConnectionDateTimeLocal = value;

        }

        public DateTime LastConnectionDateTimeGMT
        {
            get => _LastConnectionDateTimeGMT;

            set => _LastConnectionDateTimeGMT = value;

        }


        public string JobStateInfoCur
        {
            get => _JobStateInfoCur;

            set => _JobStateInfoCur = value;
        }



        /*  -------  JobAssignedTcsite ----------*/

        public bool ComputerAktiv
        {
            get => _ComputerAktiv;

            set => _ComputerAktiv = value;
        }


        public string Custom01
        {
            get => _Custom01;

            set => _Custom01 = value;
        }

        public string Custom02
        {
            get => _Custom02;

            set => _Custom02 = value;
        }

        public string Custom03
        {
            get => _Custom03;

            set => _Custom03 = value;
        }

        public string Custom04
        {
            get => _Custom04;

            set => _Custom04 = value;
        }


        /// <summary>
        /// CPU utilization and memory usage are kept as text, and nothing here parses or validates
        /// them.
        /// </summary>
        public string System_CPUUtilization
        {
            get => _System_CPUUtilization;

            set => _System_CPUUtilization = value;
        }

        public string System_MemoryUsage
        {
            get => _System_MemoryUsage;

            set => _System_MemoryUsage = value;
        }



        /*  -------  JobControl_lnk ----------*/
        /*70995 - Runniing for Mins*/
        public string JCRuntimeDuration
        {
            get => _JCRuntimeDuration;

            // Stored exactly as given, with no format or unit check.
            set
            {
                _JCRuntimeDuration = value;
            }
        }


        /*  -------  JobControl_lnk ----------*/

        public string JobControlInfo
        {
            // Adds up to three labelled segments in a fixed order: rule filter, then selection
            // volume, then selection group. Each segment comes from StringAddIfNotEmpty with a "]
            // // " suffix. The combined text is then passed, together with 4, to
            // StringTrimRNChars.
            get
            {
                string result = "";

                result = result + JF_ToolsString.StringAddIfNotEmpty("J.Rule filter:[", JobRulesName_Filter, "] // ");

                result = JF_ToolsString.StringTrimRNChars(
                    result
                          + JF_ToolsString.StringAddIfNotEmpty("replace:J.Rule sel.O.Vol:[", this.SelObjectsBy_Volume, "] // ")
                          + JF_ToolsString.StringAddIfNotEmpty("replace:J.Rule sel.O.Group:[", this.SelObjectsBy_Group, "] // "), 4);



                return result;
            }
        }

        public string JobControlActivInfo
        {
            get => _JobControlActivInfo;

            set => _JobControlActivInfo = value;
        }


        /// <summary>
        /// Public, so callers can reuse one instance. It assigns every field, including the
        /// password through the TcPassword setter and the three selection filters through their
        /// setters, which only store the value.
        /// </summary>
        public void ResetDataToDefault_Values()
        {
            _ComputerName = "";
            _ComputerFQDN = "";
            _ComputerAktiv = false;

            _TcSiteId_Default = "";
            _TcSiteId_Default_id_IsRefTo_Sites_tbl_id = "";

            _TcUser = "";
            TcPassword = "";
            _TcPasswordFile = "";
            _TimeSchedule = "";
            _ClientHandel = "";
            // A fixed 1900-01-01 date is used here, not DateTime.MinValue. Code that tests for
            // "never connected" must compare against this same value for both dates.
            _LastConnectionDateTimeLocal = new DateTime(1900, 1, 1);
            _LastConnectionDateTimeGMT = new DateTime(1900, 1, 1);
            _JobStateInfoCur = "";

            _Memory = "";
            _CpuMhz = "";
            _OS = "";
            _ComputerDescription = "";
            _ComputerAssignment = "";

            _NxVersion = "";
            _TcVersion = "";

            _Place = "";
            _Order = "";
            _Group = "";
            _Notice = "";
            _IP = "";

            _Custom01 = "";
            _Custom02 = "";
            _Custom03 = "";
            _Custom04 = "";

            _System_CPUUtilization = "";
            _System_MemoryUsage = "";

            _JCRuntimeDuration = "";

            SelObjectsBy_Group = "";
            SelObjectsBy_Volume = "";
            JobRulesName_Filter = "";
            _JobControlActivInfo = "";
        }
    }
}
