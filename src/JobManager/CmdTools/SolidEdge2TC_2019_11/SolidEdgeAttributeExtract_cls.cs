/*
 * Runs property extraction over every object in the current job. Run registers the OLE message
 * filter, creates the database connector, gives each object its own copy of the four result
 * sections and loads the spreadsheet. It then starts one Solid Edge instance and calls
 * RunForObject for each object. RunForObject chains three steps per object: spreadsheet lookup,
 * Solid Edge property read and database write. The first two run only while the default result
 * group is entirely OK, and the write also needs a non-null connector. seApp and seDoc are shared
 * across all objects and are released in Run's finally block.
 */
using JobManager.CmdTools.Controller;
using VALSALOR.Tools;
using System;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;

using SE = SolidEdgeFramework;

using Microsoft.VisualBasic;
using System.Runtime.InteropServices;
using JobManagerResultSections;

namespace JobManager.CmdTools.SolidEdge2TC_2019_11
{
    public class SolidEdgeAttributeExtract_cls
    {

        private CLAs_cls CLAs_Obj;

        private ResultSecs_cls ResGroupDef;

        private ResultSec_cls ExcelPropsGet_resSec;
        private ResultSec_cls SEPropsGet_resSec;
        private ResultSec_cls AssemblyRefsGet_ResSec;
        private ResultSec_cls PropsToDB_resSec;


        /// <summary>
        /// Init construct
        /// </summary>
        /// <remarks></remarks>
        public SolidEdgeAttributeExtract_cls(ref CLAs_cls CLAs_Obj_p)
        {
            // This group is a template. Run copies it into every object, and the four section
            // fields below are used as keys to find each object's own copy through ResSecGet.
            this.ResGroupDef = new ResultSecs_cls("AttrExtract", "0");

            this.ExcelPropsGet_resSec = this.ResGroupDef.AddNewResultSection("ExcelProps", "0", "np", false);
            this.SEPropsGet_resSec = this.ResGroupDef.AddNewResultSection("SEProps", "0", "np", false);
            this.AssemblyRefsGet_ResSec = this.ResGroupDef.AddNewResultSection("CYRETIXRef", "0", "np", false);
            this.PropsToDB_resSec = this.ResGroupDef.AddNewResultSection("PropsToDB", "0", "np", false);


            this.seApp = null;
            this.seDoc = null;

            this.seExcelProperies = new SEExcelProperies_cls();

            this.Datasource_Obj = null;

            this.CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        /// <summary>
        /// Reset all params to default values
        /// </summary>
        /// <remarks></remarks>
        public void ResetToDefaultValues()
        {
        }

        private SE.Application seApp;
        private SE.SolidEdgeDocument seDoc;
        private SEExcelProperies_cls seExcelProperies;


        private VALSALOR.PlmJobManager.JobServer.MyAppl_DataSource_cls Datasource_Obj;


        public VALSALOR.Tools.JF_Return_cls Run(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            // Register throws a COMException when the thread is not STA. Because this call sits
            // outside the try, nothing else in Run executes in that case.
            OleMessageFilter.Register();




            try
            {
                this.Datasource_Obj = new VALSALOR.PlmJobManager.JobServer.MyAppl_DataSource_cls("SEPropsGetDataSourceConnector", CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings);

                //24-08-2016 - Add for result counting
                foreach (var JobMgrObjectDataObj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // Each object gets its own copy of the group. Results written later through
                    // ResSecGet land in that object's copy, not in the shared template.
                    JobMgrObjectDataObj.ProcessData_Obj.ResGroupCopyAdd(ref this.ResGroupDef, true, true);
                }


                // A failed load or an empty map marks every object's ExcelProps section "010" with
                // "ERR". Processing still continues, and RunForObject's EntireResOK checks on the
                // default group then see this section.
                if (!this.seExcelProperies.LoadPropertiesFromExcel(this.CLAs_Obj.SolidEdgePropertiesExcelFile_DPNE) || this.seExcelProperies.Properties.Count == 0)
                {
                    foreach (var JobMgrObjectDataObj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        var JobMgrObjectDataCur_Obj = JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(this.ExcelPropsGet_resSec);

                        JobMgrObjectDataCur_Obj.ResCode = "010";
                        JobMgrObjectDataCur_Obj.ResMsg = "ERR";
                        JobMgrObjectDataCur_Obj.ResMsgExtendet.Append("ERR:method[LoadPropertiesFromExcel]");
                    }
                }



                // Solid Edge is created late-bound from its ProgID. If it cannot start, control
                // jumps to the catch block.
                seApp = (SE.Application)Interaction.CreateObject("SolidEdge.Application", "");


                //Process objects
                foreach (var JobMgrObjectDataObj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var ObjectData_Obj = JobMgrObjectDataObj;
                    // The local copy is needed because a foreach iteration variable cannot be
                    // passed by ref.
                    this.RunForObject(ref ObjectData_Obj);
                }


            }
            catch (System.Exception ex)
            {
                Return_Obj_pr.Ex = ex;
                Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, "Ex on RUN method [maybe Solid Edge couldn't be started]");

                // The catch marks every object's SEProps section "016", including objects that
                // were already processed before the exception.
                foreach (var JobMgrObjectDataObj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    var JobMgrObjectDataCur_Obj = JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(this.SEPropsGet_resSec);

                    JobMgrObjectDataCur_Obj.ResCode = "016";
                    JobMgrObjectDataCur_Obj.ResMsg = "ERR";
                    JobMgrObjectDataCur_Obj.ResMsgExtendet.Append("ERR:method[RUN]");
                }
            }
            finally
            {
                // The document is released before the application, and the application is asked to
                // Quit before its COM reference is released.
                if (this.seDoc != null)
                {
                    Marshal.ReleaseComObject(this.seDoc);
                    this.seDoc = null;
                }


                if (this.seApp != null)
                {
                    this.seApp.Quit();
                    Marshal.ReleaseComObject(this.seApp);
                    this.seApp = null;
                }

            }

            // Results are written after Solid Edge has been closed, and the return object is
            // replaced with the outcome of that write.
            Return_Obj_pr = CLAGlobal.Instance.JobData2Result_Write();

            OleMessageFilter.Revoke();

            return Return_Obj_pr;
        }



        /// <summary>
        /// The start and end times are recorded for each object even when some of its steps are
        /// skipped.
        /// </summary>
        public void RunForObject(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_p)
        {
            var SolidEdge_obj = new SolidEdge_cls(ref ObjectData_p);


            Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Controller.Tools.PrintLine(Tools.PrintType_enum.DoPrint, '.');
            Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Start Solid Edge Property extract for", SolidEdge_obj.JobMgrObjectDataObj.ObjectCliName, true);
            Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Solid Edge File", SolidEdge_obj.JobMgrObjectDataObj.ObjectFs_DPNE, true);

            //24-08-2016 - Add for result counting

            SolidEdge_obj.JobMgrObjectDataObj.ProcessData_Obj.ProcessTimeStart = DateAndTime.Now;


            // This step is skipped if any section in the default group is already not OK, for
            // example after the "010" load failure.
            if ((SolidEdge_obj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK()))
            {
                Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
                Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Get Properties from Excel File.");
                Controller.Tools.Pause();

                this.seExcelProperies.PropertiesForSEObjectGet(ref SolidEdge_obj, this.ExcelPropsGet_resSec);
            }

            //get Solidedge properties
            if ((SolidEdge_obj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK()))
            {
                // seDoc and seApp are passed by ref, so whatever document the call leaves in seDoc
                // is the one Run's finally block releases.
                SolidEdgeTools_cls.SolidEdgePropertiesGet(ref SolidEdge_obj, this.SEPropsGet_resSec, this.AssemblyRefsGet_ResSec, ref this.seDoc, ref this.seApp, this.CLAs_Obj.SolidEdgeAssemblyComponentsCountDo);
            }


            //write results to database
            Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Write properties into JobManager database.");
            Controller.Tools.Pause();

            // Without a connector, every object still passing through here gets "410" with "ERR"
            // in PropsToDB.
            if ((this.Datasource_Obj != null))
            {

                if ((SolidEdge_obj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.EntireResOK()))
                {
                    // The section is set to OK before the write and is overwritten only if the
                    // write reports a failure.
                    ResultSec_cls ResSec1 = SolidEdge_obj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(this.PropsToDB_resSec);
                    ResSec1.ResCode = "0";
                    ResSec1.ResMsg = "OK";


                    VALSALOR.Tools.JF_Return_cls JF_Return_Obj = this.Datasource_Obj.SolidEdge_ExternalData_tblAddToDB(ref SolidEdge_obj);

                    if ((!JF_Return_Obj.ResultIsEverythingOk))
                    {
                        Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Err on writing Solid Edge properties to DB", true);

                        var ResSec = SolidEdge_obj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(this.PropsToDB_resSec);
                        // When the returned result code is empty, "411" is used so the failure
                        // still carries a code.
                        ResSec.ResCode = string.IsNullOrEmpty(JF_Return_Obj.ResultCodeAsString) ? "411" : JF_Return_Obj.ResultCodeAsString;
                        ResSec.ResMsg = "ERR";
                        ResSec.ResMsgExtendet.Append("ERR:method[SolidEdge_ExternalData_tblAddToDB]");

                        if ((JF_Return_Obj.Ex != null))
                        {
                            Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_Return_Obj.Ex, "Exception on writing Solid Edge properties to DB", true);
                        }
                    }

                    // Any exit message is printed whether or not the write succeeded.
                    if ((JF_Return_Obj.ExitMsgExist))
                    {
                        Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, JF_Return_Obj.ExitMsg);
                    }


                }


            }
            else
            {
                var ResSec = SolidEdge_obj.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(this.PropsToDB_resSec);
                ResSec.ResCode = "410";
                ResSec.ResMsg = "ERR";
                ResSec.ResMsgExtendet.Append("ERR:Datasource_Obj is nothing");

                Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Err: Datasource_Obj is nothing!");
            }

            SolidEdge_obj.JobMgrObjectDataObj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;

            Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "End Solid Edge Property extract for", SolidEdge_obj.JobMgrObjectDataObj.ObjectCliName, true);
        }



        /// <summary>
        /// Create temp directory for object data
        /// </summary>
        /// <param name="ObjectDataSetCur_Obj_p"></param>
        /// <returns></returns>
        private string TempDirGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            // The path is JobRoot_DP combined with ItemName_Rev_Type, with forbidden characters
            // replaced by "_". For example, item "Bracket", revision "A" and type "PRT" give
            // "Bracket_A_PRT". If directory creation fails, the error is logged and the path is
            // still returned.
            string TmpDir_Str = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(Convert.ToString(ObjectDataSetCur_Obj_p.ObjectIr.ItemName + "_" + ObjectDataSetCur_Obj_p.ObjectIr.Rev + "_" + ObjectDataSetCur_Obj_p.ObjectUgMaster_Type), "_"));
            try
            {
                System.IO.Directory.CreateDirectory(TmpDir_Str);
            }
            catch (System.Exception ex)
            {
                Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Error on creating directory", TmpDir_Str, true);
                Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message, true);
            }
            return TmpDir_Str;
        }
    }
}
