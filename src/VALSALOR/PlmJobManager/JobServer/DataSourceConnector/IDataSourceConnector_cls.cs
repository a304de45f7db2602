using VALSALOR.PlmJobManager.JobServer.ClientCommunication;
using VALSALOR.PlmJobManager.JobServer.SAPPLM;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VALSALOR.PlmJobManager.JobServer.DataSourceConnector
{
    /// <summary>
    /// SAP data access used by jobs. Check-out and check-in return text meant for the user, not a
    /// status code.
    /// </summary>
    public interface IDataSourceConnector_cls
    {
        /// <summary>
        /// Determines whether the web service is available and a connection to it can be established.
        /// </summary>
        bool WebServiceIsAvailable();


        /// <summary>
        /// Determines whether the web service is available and a connection to it can be established.(async)
        /// </summary>
        Task<bool> WebServiceIsAvailableAsync();


        /// <summary>
        /// Controls for importing data from SAP.
        /// </summary>
        /// <param name="ImportControlSettings_p">The control settings for import.</param>
        void DoImport(ImportControlSettings_cls ImportControlSettings_p);

        
        /// <summary>
        /// Controls the checking out of drawings, items or packages from SAP and returns a user
        /// readable result string.
        /// </summary>
        /// <param name="CheckOut_SAPDIS_List_p">List with the SAP objects which shoud be loaded.</param>
        /// <param name="CheckOutStatusSet_p">Specifies whether SAP should lock or not lock the documents etc.</param>
        /// <param name="CheckOut_DP_p">The check out path.</param>
        /// <param name="Cache_DP_p">The cache path.</param>
        /// <param name="AttributesExport_p">Specifies whether the attributes should be exported or not.</param>
        /// <returns>User readable result string.</returns>
        string DoCheckOut(List<ObjectHeaderData_cls> CheckOut_SAPDIS_List_p, bool CheckOutStatusSet_p, string CheckOut_DP_p, string Cache_DP_p, bool AttributesExport_p, string IncludeExcludeStateAsString = null);


        /// <summary>
        /// Controls the checking in of drawings, items or packages from SAP and returns a user
        /// readable result string.
        /// </summary>
        /// <param name="IgnoreChecks">Specifies whether SAP should ignore check in errors or not.</param>
        /// <param name="sitedef_p">site definition</param>
        /// <param name="localworkspace_DP">The local workspace which should be checked in.</param>
        /// <returns>User readable result string.</returns>
        string DoCheckIn(bool IgnoreChecks, SiteDef_cls sitedef_p, List<SAPObjectForCI_cls> SAPObjectsForCI, string localworkspace_DP, string IncludeExcludeStateAsString = null, PARAMETERS additionalParameters_p = null, List<TABLE> additionalTables_p = null);



        /// <summary>
        /// Controls the check in or check out validity of SAP objects.
        /// </summary>
        /// <param name="GetCheckInDates">Return the check in dates.</param>
        /// <param name="SAPKeys_p">SAP keys.</param>
        /// <param name="LogDP_p">Log directory.</param>
        string CheckExistence(bool GetCheckInDates, List<string> SAPKeys_p, string LogDP_p);
    }
}
