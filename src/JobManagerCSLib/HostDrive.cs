/*
 * Measures free space on the host's fixed drives and grades each drive as OK, WRN or ERR against
 * two gigabyte thresholds. HostDrivesInfo_cls captures an array of DriveInfo as HostDriveInfo_cls
 * entries and filters them by the drive patterns in HostDriveSettings_cls. Each selected entry
 * then grades itself into a HostDriveResult_cls. The results become bracketed summary strings,
 * either for every selected drive or only for the drive with the least free space. The settings
 * object is edited in a property grid, and reading its ERR threshold can swap the two thresholds
 * so that ERR never exceeds OK.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Management;
using System.Xml.Serialization;

namespace JobManagerCSLib
{
    namespace HostDrive
    {
        
        #region "HostDrive Classes"
        /// <summary>
        /// Outcome of grading one drive. A fresh instance has status UNK, an empty message and a
        /// blank drive with 0 GB, which is also what EntireFreeSpaceResultGet returns when no drive
        /// was selected.
        /// </summary>
        public class HostDriveResult_cls
        {
            private HostDriveInfo_cls _HostDriveInfo;
            private HostDriveResultEnum _Status;
            private string _Message;

            public HostDriveResult_cls()
            {
                this.HostDriveInfo = new HostDriveInfo_cls();
                this.Status = HostDriveResultEnum.UNK;
                this.Message = "";
            }

            #region "Properties"
            //---------------------
            public HostDriveInfo_cls HostDriveInfo
            {
                get { return this._HostDriveInfo; }
                set { this._HostDriveInfo = value; }
            }
            public HostDriveResultEnum Status
            {
                get { return this._Status; }
                set { this._Status = value; }
            }
            public string Message
            {
                get { return this._Message; }
                set { this._Message = value; }
            }
            #endregion

            /// <summary>
            /// Drops the trailing backslash and then the colon from the drive name, so "C:\" with
            /// 12.5 GB graded OK gives "[Disk:C:OK 12.5GB free]".
            /// </summary>
            public string ResultStringGet()
            {
                return string.Format("[Disk:{0}:{1} {2}GB free]",
                    this.HostDriveInfo.Name.TrimEnd('\\').TrimEnd(':'),
                    this.Status.ToString(), this.HostDriveInfo.FreeAvailableDriveSpace_GB.ToString());
            }
        }

        /// <summary>
        /// Holds the captured drives. With the parameterless constructor the list stays empty, so
        /// EntireFreeSpaceResultGet returns an UNK result and FreeSpaceResultsGet returns an empty
        /// list.
        /// </summary>
        public class HostDrivesInfo_cls
        {
            private List<HostDriveInfo_cls> _HostDrivesInfos;
            public List<HostDriveInfo_cls> HostDrivesInfos
            {
                get { return _HostDrivesInfos; }
                set { _HostDrivesInfos = value; }
            }



            public HostDrivesInfo_cls()
            {
                this.HostDrivesInfos = new List<HostDriveInfo_cls>();
            }

            /// <summary>
            /// Keeps only drives whose DriveType is Fixed, and a drive whose DriveType read throws
            /// is left out instead of ending the loop. Names and free space are copied into fields
            /// once, so the list is a snapshot and does not follow later changes on disk.
            /// </summary>
            public HostDrivesInfo_cls(System.IO.DriveInfo[] hostDrives_p)
            {
                this.HostDrivesInfos = new List<HostDriveInfo_cls>();
                foreach (System.IO.DriveInfo di in hostDrives_p)
                {
                    try
                    {
                        if (di.DriveType == DriveType.Fixed)
                        {
                            this.HostDrivesInfos.Add(new HostDriveInfo_cls(di));
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            /// <summary>
            /// Gets the result of the selected drive with the smallest amount of free disc space
            /// </summary>
            public HostDriveResult_cls EntireFreeSpaceResultGet(HostDriveSettings_cls HostDriveSettings_p)
            {
                //hostDriveInfo keeps the drive with the smallest amount of free space found
                HostDriveInfo_cls hostDriveInfo = null;
                foreach (HostDriveInfo_cls hdi_lp in this.HostDrivesInfos)
                {
                    bool drive_is_selected = false;

                    // A drive is selected when any entry is "*" or occurs, ignoring case, anywhere
                    // in its name, so "c" selects "C:\". An empty list never reaches here, because
                    // the settings getter replaces it with "*".
                    foreach (string selectedDrive in HostDriveSettings_p.LocalDrivesToCheck)
                    {
                        if (selectedDrive.Equals("*") | hdi_lp.Name.ToUpper().Contains(selectedDrive.ToUpper()))
                        {
                            drive_is_selected = true;
                        }
                    }

                    if (drive_is_selected)
                    {
                        if (hostDriveInfo == null)
                        {
                            hostDriveInfo = hdi_lp;
                        }

                        // Strict less-than keeps the earlier drive on a tie. A drive whose free
                        // space could not be read carries -1, so it wins over any readable drive.
                        if (hdi_lp.FreeAvailableDriveSpace_GB < hostDriveInfo.FreeAvailableDriveSpace_GB)
                        {
                            hostDriveInfo = hdi_lp;
                        }
                    }
                }

                // Reached when no captured drive matches any pattern, which includes a host with
                // no fixed drives.
                if (hostDriveInfo == null)
                {//Failure endpoint
                    return new HostDriveResult_cls();
                }
                else
                {//Success endpoint
                    return hostDriveInfo.FreeSpaceResultGet(HostDriveSettings_p);
                }
            }

            /// <summary>
            /// Gets the free space results of all selected drives
            /// </summary>
            public List<HostDriveResult_cls> FreeSpaceResultsGet(HostDriveSettings_cls HostDriveSettings_p)
            {
                // Applies the same selection rule as EntireFreeSpaceResultGet and yields one
                // graded result per selected drive, in capture order. If nothing matches, the list
                // is empty.
                List<HostDriveResult_cls> hostDriveResults = new List<HostDriveResult_cls>();

                foreach (HostDriveInfo_cls hdi_lp in this.HostDrivesInfos)
                {
                    bool drive_is_selected = false;

                    foreach (string selectedDrive in HostDriveSettings_p.LocalDrivesToCheck)
                    {
                        if (selectedDrive.Equals("*") | hdi_lp.Name.ToUpper().Contains(selectedDrive.ToUpper()))
                        {
                            drive_is_selected = true;
                        }
                    }

                    if (drive_is_selected)
                    {
                        hostDriveResults.Add(hdi_lp.FreeSpaceResultGet(HostDriveSettings_p));
                    }
                }
                return hostDriveResults;
            }

            /// <summary>
            /// Gets string [OK:>4GB][WRN:4GB-1GB][ERR:<1GB] from the given settings
            /// </summary>
            public string DiskSpaceConditionStringGet(HostDriveSettings_cls HostDriveSettings_p)
            {
                StringBuilder sb = new StringBuilder();
                // With the defaults OK = 4 and ERR = 1 this gives
                // "[OK:>4GB][WRN:4GB-1GB][ERR:<1GB]", the same text as
                // HostDriveSettings_cls.ToString.
                sb.Append(string.Format("[OK:>{0}GB][WRN:{0}GB-{1}GB][ERR:<{1}GB]",
                    HostDriveSettings_p.LocalDrivesCheckOK.ToString(),
                    HostDriveSettings_p.LocalDrivesCheckERR.ToString()));

                return sb.ToString();
            }

            /// <summary>
            /// Concatenates the per-drive strings from FreeSpaceResultsGet and ends with the
            /// thresholds, e.g. "[Disk:C:OK 12.5GB free][Disk:D:ERR 0.4GB free][Condition
            /// OK:&gt;4GB WRN:4-1GB ERR:&lt;1GB]".
            /// </summary>
            public string EntireResultsStringGet(HostDriveSettings_cls HostDriveSettings_p)
            {
                StringBuilder sb = new StringBuilder();

                foreach (HostDriveResult_cls hdr in FreeSpaceResultsGet(HostDriveSettings_p))
                {
                    sb.Append(hdr.ResultStringGet());
                }

                //Appends the condition for OK,WRN and ERR
                sb.Append(string.Format("[Condition OK:>{0}GB WRN:{0}-{1}GB ERR:<{1}GB]",
                    HostDriveSettings_p.LocalDrivesCheckOK.ToString(),
                    HostDriveSettings_p.LocalDrivesCheckERR.ToString()));

                return sb.ToString();
            }
        }

        /// <summary>
        /// 
        /// HostDriveInfo_cls -> holds the name and the free space of a drive
        /// and evaluates it into a HostDriveResult_cls.
        /// 
        /// </summary>
        public class HostDriveInfo_cls
        {
            private string _Name;
            private double _FreeAvailableDriveSpace_GB;
            public HostDriveInfo_cls()
            {
                this.Name = "";
                this.FreeAvailableDriveSpace_GB = 0.0;
            }

            /// <summary>
            /// Each property read is guarded on its own, so a drive that reports its name but not
            /// its space still keeps its name. A failed read leaves "UNK" as the name or -1 as the
            /// free space, and -1 grades as ERR whenever the ERR threshold is above -1.
            /// </summary>
            public HostDriveInfo_cls(System.IO.DriveInfo driveInfo_p)
            {
                this.Name = "";
                this.FreeAvailableDriveSpace_GB = 0.0;
                try 
	            {
                    this.Name = driveInfo_p.Name;
	            }
	            catch (Exception ex)
	            {
                    this.Name = "UNK";
	            }
                try
                {
                    // AvailableFreeSpace is the byte count available to the current user, which
                    // can be less than the total free space when quotas apply. Dividing by 1024
                    // three times gives binary gigabytes rounded to two places, so 5,368,709,120
                    // bytes becomes 5.
                    this.FreeAvailableDriveSpace_GB = Math.Round((driveInfo_p.AvailableFreeSpace / 1024d / 1024d / 1024d),2);
                }
                catch (Exception ex)
                {
                    this.FreeAvailableDriveSpace_GB = -1;
                }
            }
            public string Name
            {
                get { return this._Name; }
                set { this._Name = value; }
            }

            public double FreeAvailableDriveSpace_GB
            {
                get { return this._FreeAvailableDriveSpace_GB; }
                set { this._FreeAvailableDriveSpace_GB = value; }
            }

            /// <summary>
            /// Get the free space result for this HostDriveInfo, based on HostDriveSettings_p
            /// </summary>
            public HostDriveResult_cls FreeSpaceResultGet(HostDriveSettings_cls HostDriveSettings_p)
            {
                // Both WRN bounds are inclusive: with OK = 4 and ERR = 1, 4.5 is OK, exactly 4 and
                // exactly 1 are WRN, and 0.9 is ERR. The result holds a reference to this
                // instance, so later changes to it show through the result.
                HostDriveResult_cls hostDriveResult = new HostDriveResult_cls();
                hostDriveResult.HostDriveInfo = this;
                string resultStr = "";
                double free = this.FreeAvailableDriveSpace_GB;

                if (free > HostDriveSettings_p.LocalDrivesCheckOK)
                {//Evaluate OK
                    hostDriveResult.Status = HostDriveResultEnum.OK;
                    resultStr = string.Format("result:{0}:>{1}GB", hostDriveResult.Status, HostDriveSettings_p.LocalDrivesCheckOK.ToString());
                }
                else if (free >= HostDriveSettings_p.LocalDrivesCheckERR & free <= HostDriveSettings_p.LocalDrivesCheckOK)
                {//Evaluate WRN
                    hostDriveResult.Status = HostDriveResultEnum.WRN;
                    resultStr = string.Format("result:{0}:between {1}-{2}GB",
                        hostDriveResult.Status, HostDriveSettings_p.LocalDrivesCheckERR.ToString(),
                        HostDriveSettings_p.LocalDrivesCheckOK.ToString());
                }
                else if (free < HostDriveSettings_p.LocalDrivesCheckERR)
                {//Evaluate ERR
                    hostDriveResult.Status = HostDriveResultEnum.ERR;
                    resultStr = string.Format("result:{0}:<{1}GB",
                        hostDriveResult.Status, HostDriveSettings_p.LocalDrivesCheckERR.ToString());
                }
                else
                {//Evaluate UNK (should never be reached)
                    hostDriveResult.Status = HostDriveResultEnum.UNK;
                }

                // For a drive with 2.5 GB free and the default thresholds this gives "C:\ 2.5GB
                // free result:WRN:between 1-4GB". In the UNK case resultStr stays empty, so the
                // message ends after "free".
                hostDriveResult.Message = string.Format("{0} {1}GB free {2}",
                    hostDriveResult.HostDriveInfo.Name,
                    hostDriveResult.HostDriveInfo.FreeAvailableDriveSpace_GB.ToString(),
                    resultStr);

                return hostDriveResult;
            }
        }

        /// <summary>
        /// 
        /// HostDriveSettings_cls -> defines checks to do for the HostDriveInfo_cls objects
        /// 
        /// </summary>
        [DisplayName(HostDriveSettings_cls.HostDriveSettings)]
        [Description("")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class HostDriveSettings_cls 
        { 
            /// <summary>
            /// Serves as both the class display name and the category of every setting, so changing
            /// it moves all these properties under a different heading in the grid.
            /// </summary>
            public const string HostDriveSettings = "Host Drive Settings"; 
            
            /// <summary>
            /// The ERR getter can write both threshold fields, so these values may change on a read
            /// as well as through the setters.
            /// </summary>
            private string[] LocalDrivesToCheck_lp;
            private double _LocalDrivesCheckOK;
            private double LocalDrivesCheckERR_lp;

            /// <summary>
            /// The defaults are OK above 4 GB and ERR below 1 GB, with an empty drive list that the
            /// getter turns into "*".
            /// </summary>
            public HostDriveSettings_cls()
            {
                this.LocalDrivesToCheck_lp = new string[0];
                this.LocalDrivesCheckOK = 4;
                this.LocalDrivesCheckERR_lp = 1;
            }

            [DisplayName("Disk space check 4: List of local fixed disk's to check")]
            [Description("" +
                "Setup witch local disk's of the JobClients will be checked for the available free disc space\r\n" +
                "(Default:'*' -> Checks every local fixed disc)")]
            [Category(HostDriveSettings)]
            [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(10)]
            public string[] LocalDrivesToCheck
            {
                get
                {
                    // The first read of an empty list stores {"*"}, so "no drives configured"
                    // means every captured fixed drive is checked.
                    if (this.LocalDrivesToCheck_lp.Length == 0)
                    {
                        this.LocalDrivesToCheck_lp = new string[] { "*" };
                    }
                    return this.LocalDrivesToCheck_lp;
                }
                set { this.LocalDrivesToCheck_lp = value; }
            }

            [DisplayName("Disk space check 1: OK")]
            [Description("" +
                "Setup the OK Disk space" + "\r\n" +
                "#Doc: Disk space check returns OK, if free Disk space is bigger then given Value. (Default is 4GB)" + "\r\n" +
                "unit is GB (GigaByte)")]
            [Category(HostDriveSettings)]
            [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(20)]
            public double LocalDrivesCheckOK
            {
                get { return this._LocalDrivesCheckOK; }
                set { this._LocalDrivesCheckOK = value; }
            }

            [DisplayName("Disk space check 2: warning")]
            [Description("" +
                "Info: bounds Disk space check returns WRN" + "\r\n"+
                "#Doc: If a JobClient has a Disk space WRN Job's will still be sent to this Client.")]
            [Category(HostDriveSettings)]
            [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(30)]
            public string LocalDrivesCheckWRN
            {
                // Has no setter and only displays the WRN band, e.g. "between 1GB - 4GB"; grading
                // uses the numeric thresholds. ERR is read before OK here, so any swap has already
                // happened by the time OK is formatted.
                get 
                {
                    return string.Format("between {0}GB - {1}GB", this.LocalDrivesCheckERR.ToString(), this.LocalDrivesCheckOK.ToString());
                }
            }

            [DisplayName("Disk space check 3: minimum free")]
            [Description("" +
                "Setup the minimum Disk space, () when JobClient returns ERR" + "\r\n" +
                "#Doc: Disk space check returns ERR, if free disk space is lower then given Value. (Default is 1GB)" + "\r\n" +
                "#Doc: If a JobClient has less disk space then given value 'NO Job' is send to this Client." + "\r\n" +
                "unit is GB (GigaByte)")]
            [Category(HostDriveSettings)]
            [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(40)]
            public double LocalDrivesCheckERR
            {
                get {
                    // Restores ERR <= OK on read by swapping the two values when they are out of
                    // order. With OK = 2 and ERR set to 5, this get returns 2 and OK becomes 5.
                    // The swap happens on any read, including a property grid refresh, not when
                    // the value is set.
                    if (this.LocalDrivesCheckERR_lp > this.LocalDrivesCheckOK)
                    {
                        double h_lp=this.LocalDrivesCheckERR_lp;
                        this.LocalDrivesCheckERR_lp = this.LocalDrivesCheckOK;
                        this.LocalDrivesCheckOK = h_lp;
                    }

                    return this.LocalDrivesCheckERR_lp; }
                set { this.LocalDrivesCheckERR_lp = value; }
            }

            /// <summary>
            /// ExpandableObjectConverter uses this text as the collapsed value of the settings
            /// object in a property grid.
            /// </summary>
            public override string ToString()
            {
                return string.Format("[OK:>{0}GB][WRN:{0}GB-{1}GB][ERR:<{1}GB]",
                    this.LocalDrivesCheckOK.ToString(),
                    this.LocalDrivesCheckERR.ToString());
            }
        }
        #endregion
    }
}
