/*
 * Loads comparison jobs from CSV rows and writes result rows back to CSV, using one instance of
 * the class per row. ReadAllCSVFiles_NEW collects jobs from the top level of an incoming folder
 * and then moves each scanned file into an in-process folder. ReadAllCSVFiles_InProcess reparses
 * whatever sits in that folder without moving anything, and ReadCSVByItemID fills the current
 * instance from the first matching row found there. All three readers take cells 0 to 6 of a row
 * in a fixed order and accept the row only when cells 3 and 6 parse as dates. writeCSV appends the
 * instance as a thirteen-cell row to a results file, adding a header row first when the file is
 * new.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static VALSALOR.Tools.JF_ToolsFile;
using System.Linq;
using System.Windows.Forms;

namespace JobManager.CmdTools.CBTools_2012_05
{
    /// <summary>
    /// This class has the convenience functions for CSV reading and writing
    /// </summary>
    public class CBGeomComp_cls
    {
        /// <summary>
        /// Set by each reader from cell 0; ReadCSVByItemID assigns it before searching, so it keeps
        /// the requested value even when no row matches.
        /// </summary>
        private string _Item_ID;
        /// <summary>
        /// The Item Id
        /// </summary>
        public string Item_ID
        {
            get { return _Item_ID; }
            set { _Item_ID = value; }
        }

        private string _ObjectFromSite1;
        /// <summary>
        /// The object on Site 1
        /// </summary>
        public string ObjectFromSite1
        {
            get { return _ObjectFromSite1; }
            set { _ObjectFromSite1 = value; }
        }

        private string _Rev_Id1;
        /// <summary>
        /// Revision ID at SITE 1
        /// </summary>
        public string Rev_Id1
        {
            get { return _Rev_Id1; }
            set { _Rev_Id1 = value; }
        }

        /// <summary>
        /// Stays DateTime.MinValue until a reader fills it, and writeCSV would then write it as
        /// 0001-01-01 00:00:00.
        /// </summary>
        private DateTime _Rev_Date1;
        /// <summary>
        /// The revision date at SITE 1
        /// </summary>
        public DateTime Rev_Date1
        {
            get { return _Rev_Date1; }
            set { _Rev_Date1 = value; }
        }

        private string _ObjectFromSite2;
        /// <summary>
        /// The object on SITE 2
        /// </summary>
        public string ObjectFromSite2
        {
            get { return _ObjectFromSite2; }
            set { _ObjectFromSite2 = value; }
        }

        private string _Rev_Id2;
        /// <summary>
        /// Revision ID at SITE 2
        /// </summary>
        public string Rev_Id2
        {
            get { return _Rev_Id2; }
            set { _Rev_Id2 = value; }
        }

        private DateTime _Rev_Date2;
        /// <summary>
        /// The revision date at SITE 2
        /// </summary>
        public DateTime Rev_Date2
        {
            get { return _Rev_Date2; }
            set { _Rev_Date2 = value; }
        }

        /// <summary>
        /// This field and the ones after it are never filled by the read methods; they stay null
        /// unless the caller sets them, and only writeCSV uses them, as cells 7 to 12.
        /// </summary>
        private string _CB_RESULTMsg;
        /// <summary>
        /// Result message from CB
        /// </summary>
        public string CB_RESULTMsg
        {
            get { return _CB_RESULTMsg; }
            set { _CB_RESULTMsg = value; }
        }

        private string _CB_RESCode;
        /// <summary>
        /// Result code from CB
        /// </summary>
        public string CB_RESCode
        {
            get { return _CB_RESCode; }
            set { _CB_RESCode = value; }
        }

        private string _DatasetType;
        /// <summary>
        /// Type of the compared dataset
        /// </summary>
        public string DatasetType
        {
            get { return _DatasetType; }
            set { _DatasetType = value; }
        }

        private string _DatasetName;
        /// <summary>
        /// Name of the compared dataset
        /// </summary>
        public string DatasetName
        {
            get { return _DatasetName; }
            set { _DatasetName = value; }
        }

        private string _ResultLink_DP;
        /// <summary>
        /// The folder path of the folder with the results for user retrieval
        /// </summary>
        public string ResultLink_DP
        {
            get { return _ResultLink_DP; }
            set { _ResultLink_DP = value; }
        }

        private string _ResultFile;
        /// <summary>
        /// Name of the result file
        /// </summary>
        public string ResultFile
        {
            get { return _ResultFile; }
            set { _ResultFile = value; }
        }

        /// <summary>
        /// Parameterless so the readers can create an empty record for each row and fill it through
        /// the properties.
        /// </summary>
        public CBGeomComp_cls() { }

        /// <summary>
        /// Fills this instance in place rather than returning a record; if no file or row matches,
        /// only Item_ID changes and the other properties keep their previous values. Matching
        /// compares cell 0 with string Equals, so it is exact and case-sensitive.
        /// </summary>
        public void ReadCSVByItemID(string ItemID, string csv_InProcess_DP = @"\\fileserver.example\Mediendatenbank\Temp-Logfiles\JobManagerV3\90-DATA\Plant_WorkInst_TC8_ProdSystem\12-Data\JobMgrData\CBGC\ProcessData\01-Jobs\InProcess")
        {
            // HERE ONLY ONE CSV FILE PER ItemID IS AVAILABLE!
            Item_ID = ItemID;
            // Searches subfolders too, so files nested below the in-process folder are also
            // candidates.
            var t_12 = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(csv_InProcess_DP, "*.csv", Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
            if (t_12 != null)
            {
                // Carries the match out of the inner row loop so the outer file loop can stop as
                // well; the first matching row in enumeration order wins.
                bool ItemIDFound = false;
                foreach (var item in t_12.AsEnumerable())
                {
                    VALSALOR.Tools.JF_ToolsFile.csv_cls csvob = new csv_cls();
                    JF_FileProcessing_cls csvDoc = new JF_FileProcessing_cls(item);
                    csvDoc.FileReadAllText();
                    foreach (var item2 in csvDoc.csv_Obj.csvLines)
                    {
                        // Column 0 must hold the item ID; rows are read positionally, so cells 1
                        // to 6 must be object, revision and date for site 1, then the same for
                        // site 2. A row with either date unreadable is skipped.
                        if (item2.csvRowCell[0].Equals(this.Item_ID) && DateTime.TryParse(item2.csvRowCell[3], out DateTime t) && DateTime.TryParse(item2.csvRowCell[6], out t))
                        {
                            // Populate the job object
                            ObjectFromSite1 = item2.csvRowCell[1].ToString();
                            Rev_Id1 = item2.csvRowCell[2].ToString();
                            // TryParse in the condition only validates; the stored value comes
                            // from this separate conversion of the same cell.
                            Rev_Date1 = Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(item2.csvRowCell[3]);
                            ObjectFromSite2 = item2.csvRowCell[4].ToString();
                            Rev_Id2 = item2.csvRowCell[5].ToString();
                            Rev_Date2 = Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(item2.csvRowCell[6]);
                            ItemIDFound = true;
                            break;
                        }
                    }
                    // Without this check the outer loop would go on to the next file, and a later
                    // matching row there would overwrite the fields just set.
                    if (ItemIDFound == true) { break; }
                    csvDoc = null;
                }
            }
        }

        /// <summary>
        /// Returns one job per valid row across all CSV files at the top level of csv_DP. As a side
        /// effect it moves every scanned file into csv_InProcess_DP, whether or not that file held
        /// valid rows.
        /// </summary>
        public List<CBGeomComp_cls> ReadAllCSVFiles_NEW(string csv_DP = @"\\fileserver.example\Mediendatenbank\Temp-Logfiles\JobManagerV3\90-DATA\Plant_WorkInst_TC8_ProdSystem\12-Data\JobMgrData\CBGC\ProcessData\01-Jobs", 
            string csv_InProcess_DP = @"\\fileserver.example\Mediendatenbank\Temp-Logfiles\JobManagerV3\90-DATA\Plant_WorkInst_TC8_ProdSystem\12-Data\JobMgrData\CBGC\ProcessData\01-Jobs\InProcess")
        {
            // Top level only; with the default paths the in-process folder is a child of csv_DP,
            // so files already moved there stay out of this scan.
            var t_12 = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(csv_DP, "*.csv",
                Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            List<CBGeomComp_cls> retList = new List<CBGeomComp_cls>();

            // Ensure that the folder exists: \x\..\..\InProcess
            if (!System.IO.Directory.Exists(csv_InProcess_DP)) { System.IO.Directory.CreateDirectory(csv_InProcess_DP); }

            // A null result means there is nothing to read; an empty list is returned and no file
            // is moved.
            if (t_12 != null)
            {
                foreach (var item in t_12.AsEnumerable())
                {
                    VALSALOR.Tools.JF_ToolsFile.csv_cls csvob = new csv_cls();
                    JF_FileProcessing_cls csvDoc = new JF_FileProcessing_cls(item);
                    csvDoc.FileReadAllText();
                    foreach (var item2 in csvDoc.csv_Obj.csvLines)
                    {
                        // A fresh record for each row, added to the list only when the row passes
                        // both checks below.
                        CBGeomComp_cls job = new CBGeomComp_cls();
                        bool isLineValid = false;
                        // Rows with an empty first cell are dropped. A header row like the one
                        // writeCSV produces has a non-empty first cell but fails the date test,
                        // since its cells 3 and 6 hold column titles.
                        if(!item2.csvRowCell[0].Equals(""))
                        {
                            // Test if isLineValid
                            string DT = item2.csvRowCell[3];
                            // Both the site 1 date in cell 3 and the site 2 date in cell 6 are
                            // checked here; a row with either date unreadable is skipped.
                            if(!DateTime.TryParse(DT, out DateTime t) || !DateTime.TryParse(item2.csvRowCell[6], out t))
                            {
                                // the Date is not readable; cancel!
                                isLineValid = false;
                            }
                            else
                            {
                                isLineValid = true;
                            }
                        }
                        // If isLineValid is true
                        if (isLineValid == true)
                        {
                            // Cells 0 to 6 are mapped by position, so the input columns must
                            // follow exactly this order and rows are expected to have at least
                            // seven cells.
                            job.Item_ID = item2.csvRowCell[0].ToString();
                            job.ObjectFromSite1 = item2.csvRowCell[1].ToString();
                            job.Rev_Id1 = item2.csvRowCell[2].ToString();
                            job.Rev_Date1 = Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(item2.csvRowCell[3]);
                            job.ObjectFromSite2 = item2.csvRowCell[4].ToString();
                            job.Rev_Id2 = item2.csvRowCell[5].ToString();
                            job.Rev_Date2 = Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(item2.csvRowCell[6]);
                            retList.Add(job);
                        }
                    }
                    csvDoc = null;

                    // Move the file
                    string FileWithSourceDataInProcess = System.IO.Path.Combine(csv_InProcess_DP, ParsePath_NE(item));
                    // The copy overwrites, so a file of the same name already in the in-process
                    // folder is replaced. Copying happens only after the rows are parsed.
                    System.IO.File.Copy(item, FileWithSourceDataInProcess, true);
                    // The source is deleted only when the copy exists at the target path.
                    if(System.IO.File.Exists(FileWithSourceDataInProcess))
                    {
                        System.IO.File.Delete(item);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Applies the same row rules as ReadAllCSVFiles_NEW, but reads csv_InProcess_DP and its
        /// subfolders and leaves the files in place. Repeated calls therefore return the same jobs
        /// for as long as the files stay there.
        /// </summary>
        public List<CBGeomComp_cls> ReadAllCSVFiles_InProcess(string csv_InProcess_DP = @"\\fileserver.example\Mediendatenbank\Temp-Logfiles\JobManagerV3\90-DATA\Plant_WorkInst_TC8_ProdSystem\12-Data\JobMgrData\CBGC\ProcessData\01-Jobs\InProcess")
        {
            // A null result skips the loop, and the method then returns an empty list.
            var t_12 = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(csv_InProcess_DP, "*.csv", 
                Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
            List<CBGeomComp_cls> retList = new List<CBGeomComp_cls>();
            if (t_12 != null)
            {
                foreach (var item in t_12.AsEnumerable())
                {
                    VALSALOR.Tools.JF_ToolsFile.csv_cls csvob = new csv_cls();
                    JF_FileProcessing_cls csvDoc = new JF_FileProcessing_cls(item);
                    csvDoc.FileReadAllText();
                    foreach (var item2 in csvDoc.csv_Obj.csvLines)
                    {
                        CBGeomComp_cls job = new CBGeomComp_cls();
                        // An empty item ID skips the row before any date is checked.
                        if (!item2.csvRowCell[0].Equals(""))
                        {
                            string DT1 = item2.csvRowCell[3];
                            DateTime t;
                            // Both dates must parse. The out value is reused and then discarded,
                            // because the stored dates come from ToDate below.
                            if(DateTime.TryParse(DT1, out t) && DateTime.TryParse(item2.csvRowCell[6], out t))
                            {
                                job.Item_ID = item2.csvRowCell[0].ToString();
                                job.ObjectFromSite1 = item2.csvRowCell[1].ToString();
                                job.Rev_Id1 = item2.csvRowCell[2].ToString();
                                job.Rev_Date1 = Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(item2.csvRowCell[3]);
                                job.ObjectFromSite2 = item2.csvRowCell[4].ToString();
                                job.Rev_Id2 = item2.csvRowCell[5].ToString();
                                job.Rev_Date2 = Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(item2.csvRowCell[6]);
                                retList.Add(job);
                            }
                        }
                    }
                    csvDoc = null;
                }
            }
            return retList;
        }

        /// <summary>
        /// Appends this instance as one row to csv_NE inside csv_DP. The first seven cells follow
        /// the column order the read methods expect; the dataset type and name, the CB result
        /// message and code, the result folder and the result file name come after them.
        /// </summary>
        public void writeCSV(string csv_NE, string csv_DP = @"\\fileserver.example\Mediendatenbank\Temp-Logfiles\JobManagerV3\90-DATA\Plant_WorkInst_TC8_ProdSystem\12-Data\JobMgrData\CBGC\ProcessData\02-Results")
        {
            // Path.Combine returns csv_NE unchanged if it is a rooted path, in which case csv_DP
            // is ignored.
            string csv_DPNE = System.IO.Path.Combine(csv_DP, csv_NE);
            JF_FileProcessing_cls csvDoc = new JF_FileProcessing_cls(csv_DPNE);
            // Each column's position depends on the order of these Add calls, which must match the
            // order of the header titles below.
            VALSALOR.Tools.JF_ToolsFile.csv_cls.csvLine_cls csvL = new VALSALOR.Tools.JF_ToolsFile.csv_cls.csvLine_cls();
            csvL.csvRowCell.Add(this.Item_ID);
            csvL.csvRowCell.Add(this.ObjectFromSite1);
            csvL.csvRowCell.Add(this.Rev_Id1);
            // Produces a four-digit year, two-digit month and day, and a 24-hour time; for
            // example, half past two in the afternoon is written as 14:30:00.
            csvL.csvRowCell.Add(this.Rev_Date1.ToString("yyyy-MM-dd HH:mm:ss"));
            csvL.csvRowCell.Add(this.ObjectFromSite2);
            csvL.csvRowCell.Add(this.Rev_Id2);
            csvL.csvRowCell.Add(this.Rev_Date2.ToString("yyyy-MM-dd HH:mm:ss"));
            csvL.csvRowCell.Add(this.DatasetType);
            csvL.csvRowCell.Add(this.DatasetName);
            csvL.csvRowCell.Add(this.CB_RESULTMsg);
            csvL.csvRowCell.Add(this.CB_RESCode);
            csvL.csvRowCell.Add(this.ResultLink_DP);
            csvL.csvRowCell.Add(this.ResultFile);
            // The file does not exist
            if (System.IO.File.Exists(csv_DPNE) == false)
            {
                // Thirteen titles, one for each data cell above and in the same order. They are
                // written only when the file does not exist yet, so an existing results file never
                // gets a second header.
                VALSALOR.Tools.JF_ToolsFile.csv_cls.csvLine_cls csvl = new VALSALOR.Tools.JF_ToolsFile.csv_cls.csvLine_cls();
                csvl.csvRowCell.Add("#Item ID");
                csvl.csvRowCell.Add("Ora_Sid1");
                csvl.csvRowCell.Add("Revision Id1");
                csvl.csvRowCell.Add("Rev. Last Mod Date1");
                csvl.csvRowCell.Add("Ora_Sid2");
                csvl.csvRowCell.Add("Revision Id2");
                csvl.csvRowCell.Add("Rev. Last Mod Date2");
                csvl.csvRowCell.Add("DatasetType");
                csvl.csvRowCell.Add("DatasetName");
                csvl.csvRowCell.Add("CB-RESULTMsg");
                csvl.csvRowCell.Add("CB-RESCode");
                csvl.csvRowCell.Add("ResultLink-DP");
                csvl.csvRowCell.Add("ResultFile");
                // Add the header
                csvDoc.csvLine_ObjAdd(csvl);
            }
            // Added after the header, so a new file starts with the title row; the data row is
            // added whether or not a header was written.
            csvDoc.csvLine_ObjAdd(csvL);
            // Writes the collected lines to csv_DPNE, the combined path built at the start of the
            // method.
            csvDoc.FileWriteAllText(true);
        }
    }
}
