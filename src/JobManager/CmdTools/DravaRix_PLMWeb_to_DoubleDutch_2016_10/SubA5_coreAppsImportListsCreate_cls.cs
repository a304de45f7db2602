/*
 * Reads the exported session list, writes it in the import format to the import folder, then reads
 * and writes the presenter list, and finally prints every session that has an error. The read list
 * and the written results are kept in separate fields, so the original data can still be inspected
 * after writing. The presenter read takes the session list by reference, so it runs after the
 * sessions are read and written. Errors in individual sessions do not stop the writing; they are
 * only listed on the console at the end. An exception is caught and returned in the result object.
 */
using System;
using System.Collections.Generic;

using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using static JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10.Shared;


namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
{
    /// <summary>
    /// //######################################################################################################
    /// #coreApps_ImportListsCreate_cls Class
    /// //######################################################################################################
    /// </summary>
    public class SubA5_coreAppsImportListsCreate_cls
    {
        // Daten (Modul-Lokal) -----------------------
        AgendaData_cls AgendaData_ElriZoExport_Objs;
        /// <summary>
        /// Receives the rows returned by the sessions writer. The original read list stays in
        /// AgendaData_ElriZoExport_Objs.
        /// </summary>
        AgendaData_cls AgendaData_DatacoreAppImport_Objs;

        AttendeeData_cls AttendeeDataElriZoExport_Objs;
        AttendeeData_cls AttendeeDatacoreAppExport_Objs;
        AttendeeData_cls AttendeeDataElriZoExportStorno_Objs;
        AttendeeData_cls AttendeeDatacoreAppImport_Objs;

        /// <summary>
        /// The presenter list as read. It is linked to the session list because the read takes that
        /// list.
        /// </summary>
        PresenterData_cls PresenterData_ElriZo_Objs;
        /// <summary>
        /// Receives the result of PresenterDataWrite. The presenter list as read stays in
        /// PresenterData_ElriZo_Objs.
        /// </summary>
        PresenterData_cls PresenterDataWriten_ElriZo_Objs;

        /// <summary>
        /// Shared settings object holding the folder paths used by Run.
        /// </summary>
        CLAs_cls CLAs_Obj;


        //==================================================
        //--- Default Constructor
        //--------------------------------------------------
        public SubA5_coreAppsImportListsCreate_cls(ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;

            ResetToDefaultValues();
        }//END: Default Constructor

        //==================================================
        //--- ResetVariables
        //--------------------------------------------------
        public void ResetToDefaultValues()
        {

        }//END:  private void ResetVariables()

        //##############################################################################
        public JF_Return_cls Run()
        {
            //---init
            var retVal = new JF_Return_cls();

            // All reads, writes and the error listing share one try block. A failure in any step
            // skips the steps after it.
            try
            {
                //-------------------------------
                //---Read Data:
                AgendaData_ElriZoExport_Objs = AgendaDataRead(CLAs_Obj.D02_ElriZoExport_DP);


                //-------------------------------
                //---Write Data:
                AgendaData_DatacoreAppImport_Objs = coreAppsSessionsDataWrite(ref AgendaData_ElriZoExport_Objs, CLAs_Obj.D10_coreAppsImport_DP);
                // Runs after the sessions write and receives the same session list by reference.
                PresenterData_ElriZo_Objs = PresenterDataRead(CLAs_Obj.D02_ElriZoExport_DP, ref AgendaData_ElriZoExport_Objs);
                // The two null lists fill the second and third presenter slots of
                // PresenterDataWrite, so only the presenter list read here is written.
                PresenterData_cls PresenterDataNone1 = null;
                PresenterData_cls PresenterDataNone2 = null;
                // The path is copied into a local because PresenterDataWrite takes it by
                // reference. Any change the call makes stays in this local and does not reach
                // CLAs_Obj.
                string coreAppsImport_DP = CLAs_Obj.D10_coreAppsImport_DP;
                PresenterDataWriten_ElriZo_Objs = PresenterDataWrite(ref PresenterData_ElriZo_Objs, ref PresenterDataNone1, ref PresenterDataNone2, ref coreAppsImport_DP);

                // This check comes after both writes, so the import lists are produced even when
                // some sessions have errors. HasError only decides which summary is printed.
                if (AgendaData_ElriZoExport_Objs.HasError == true)
                {
                    Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrintERR, "Start List of Sessions having ERR", '!', "");
                    foreach (var ae in AgendaData_ElriZoExport_Objs.DataList)
                    {
                        // Only rows whose status is not fully OK are printed, each through its own
                        // message line.
                        if (ae.ResStatus.ResultIsEverythingOk == false)
                        {
                            ae.MsgLinePrint();
                        }
                    }//END: foreach (AgendaDataRow_cls ae in AgendaData_ElriZoExport_Objs.DataList)
                    Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrintERR, "END List of Sessions having ERR", '!', "");
                }
                else
                {
                    Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrintOK, "all Sessions are OK", '!', "");
                }//END: if AgendaData_ElriZoExport_Objs.HasError) 


            }
            catch (Exception ex)
            {
                // Returned rather than thrown. The caller must inspect retVal.Ex to learn that the
                // run failed.
                retVal.Ex = ex;
            }

            //---arrival 
            return retVal;
        }//END:  public JF_Return_cls Run()


    }//END: public class SubA5_coreAppsImportListsCreate_cls


}//END:  Namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
