/*
 * Contracts for the reporting flow: a factory builds IReportData from a DataSet, a DataTable, SQL
 * text with a connection, or an SqlCommand; a preview manager shows that data and hands it back; a
 * printer prints or designs it against ReportFile templates that a file manager lists and creates.
 * The preview holds pages: AddPage takes a ReportTable, and SelectPage and the row and column
 * queries address a page by a Guid key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;

namespace VALSALOR.PlmJobManager.JobServer.Reporting
{
    public interface IReportData
    {
        string Name { get; }

        string FriendlyName { get; }

        string Description { get; }

        SiteDef_cls SiteDef { get; set; }

        ProcessGroup ProcessGroup { get; set; }

        DataSet DataSet { get; }

        IEnumerable<ReportTable> ReportTables { get; }

        /// <summary>
        /// Report tables are looked up by the same kind of Guid key that the preview pages use.
        /// </summary>
        ReportTable GetReportTableById(Guid tableId);

        IReportData CloneWithEmptyDataTables();
    }


    public interface IReportDataFactory
    {
        IReportData Create(DataSet dataSet, string reportName);

        IReportData Create(DataTable dataTable, string reportName);

        /// <summary>
        /// The connection is passed along with the SQL text; the next overload takes a ready
        /// SqlCommand in its place.
        /// </summary>
        IReportData Create(string sqlQueryText, SqlConnection sqlConnection, string reportName);

        IReportData Create(SqlCommand sqlCommand, string reportName);
    }


    public interface IReportFileManager
    {
        ReportFile GetReportTemplate();

        IEnumerable<ReportFile> GetReportFiles(string reportName);

        ReportFile CreateNewReportFile(string reportName, string reportFileName);
    }


    public interface IReportPreview
    {
        void ClearPages();

        void AddPage(ReportTable reportTable);

        void SelectPage(Guid pageKey);

        /// <summary>
        /// Returns the rows of the page with that key as filtered in the preview; GetVisibleColumns
        /// gives that page's shown columns.
        /// </summary>
        IEnumerable<DataRow> GetFilteredDataRows(Guid pageKey);

        IEnumerable<ReportTableColumn> GetVisibleColumns(Guid pageKey);

        UnderlayingGrids_cls GetUnderlayingGrids();

        void SetInfoSysPanel(Valsalor.InfoSys.IInfoSysPanel infoSysPanel);

        /// <summary>
        /// The LoadOrSave_Action argument decides whether the preview layout is loaded or saved.
        /// </summary>
        void LayoutLoadOrSave(LoadOrSave_Action LoadOrSave_in);
    }


    public interface IReportPreviewManager
    {
        Control GetReportPreviewControl();

        UnderlayingGrids_cls GetUnderlayingGrids();

        void PreviewReport(DataSet dataSet, string reportName);

        string ReportName { get; }

        string ReportDescription { get; }

        IReportData GetReportData();

        /// <summary>
        /// Callers can use this check before they call GetReportData.
        /// </summary>
        bool IsReportDataAvailable();

        void Unload();

        void LayoutLoadOrSave(LoadOrSave_Action LoadOrSave_in);

        void SetInfoSysPanel(Valsalor.InfoSys.IInfoSysPanel infoSysPanel);
    }


    public interface IReportPrinter
    {
        void PrintReport(IReportData reportData, ReportFile reportFile);

        void DesignReportTemplate(IReportData reportData);

        /// <summary>
        /// initializeLayout is false when the argument is omitted.
        /// </summary>
        void DesignReport(IReportData reportData, ReportFile reportFile, bool initializeLayout = false);
    }
}
