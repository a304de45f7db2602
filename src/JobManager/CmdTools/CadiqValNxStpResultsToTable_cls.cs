/*
 * Writes one row of checker results into the SQL Server table Custom_LT_IQ_Validation_NX_STP
 * through a single parameterized INSERT. The constructor creates one input SqlParameter per
 * column, each starting as DBNull, and these parameter objects are the state shared by both steps.
 * InsertDataIntoTable fills the five fixed columns from its arguments and from the CLAGlobal job
 * state. It then walks the checkers of levels "5" and "3" in the compare_stp watch file and, by
 * reflection, matches each checker's status, count and max table names against the parameter
 * names. Each match sets a value and adds that column to the statement. Checkers that match no
 * column, and a failed insert, are reported as warnings on the caller's ProcessData object instead
 * of being thrown.
 */
using System;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools
{
    #region sql_table_scheme

    //  /****** Object:  Table [dbo].[Custom_LT_IQ_Validation_NX_STP]    Script Date: 22.09.2021 11:55:15 ******/
    //SET ANSI_NULLS ON
    //GO

    //SET QUOTED_IDENTIFIER ON
    //GO



    //CREATE TABLE [dbo].[Custom_LT_IQ_Validation_NX_STP]
    //(
    //   [Id] [uniqueidentifier] NOT NULL, 
    //   [PUID] [nvarchar](50) NOT NULL,
    //   [LT-Settings-Version] [nvarchar](50) NOT NULL,
    //   [PacketName] [nvarchar](100) NULL,
    //   [RT] [float] NULL,
    //   [CrvColorChng_Status] [nvarchar](50) NULL,
    //   [CrvColorChng_Count] [int] NULL,
    //   [CrvColorChng_Max] [float] NULL,
    //   [DiffEntCnt_Status] [nvarchar](50) NULL,
    //   [DiffEntCnt_Count] [int] NULL,
    //   [DiffEntCnt_Max] [float] NULL,
    //   [SrfColorChng_Status] [nvarchar](50) NULL,
    //   [SrfColorChng_Count] [int] NULL,
    //   [SrfColorChng_Max] [float] NULL,
    //   [CrvAdd_Status] [nvarchar](50) NULL,
    //   [CrvAdd_Count] [int] NULL,
    //   [CrvAdd_Max] [float] NULL,
    //   [CrvDev_Status] [nvarchar](50) NULL,
    //   [CrvDev_Count] [int] NULL,
    //   [CrvDev_Max] [float] NULL,
    //   [CrvDiaChng_Status] [nvarchar](50) NULL,
    //   [CrvDiaChng_Count] [int] NULL,
    //   [CrvDiaChng_Max] [float] NULL,
    //   [CrvLenChng_Status] [nvarchar](50) NULL,
    //   [CrvLenChng_Count] [int] NULL,
    //   [CrvLenChng_Max] [float] NULL,
    //   [CrvLocChng_Status] [nvarchar](50) NULL,
    //   [CrvLocChng_Count] [int] NULL,
    //   [CrvLocChng_Max] [float] NULL,
    //   [CrvOrientChng_Status] [nvarchar](50) NULL,
    //   [CrvOrientChng_Count] [int] NULL,
    //   [CrvOrientChng_Max] [float] NULL,
    //   [CrvRem_Status] [nvarchar](50) NULL,
    //   [CrvRem_Count] [int] NULL,
    //   [CrvRem_Max] [float] NULL,
    //   [DiffMdlArea_Status] [nvarchar](50) NULL,
    //   [DiffMdlArea_Count] [int] NULL,
    //   [DiffMdlArea_Max] [float] NULL,
    //   [DiffMdlCrvLen_Status] [nvarchar](50) NULL,
    //   [DiffMdlCrvLen_Count] [int] NULL,
    //   [DiffMdlCrvLen_Max] [float] NULL,
    //   [DiffMdlCtr_Status] [nvarchar](50) NULL,
    //   [DiffMdlCtr_Count] [int] NULL,
    //   [DiffMdlCtr_Max] [float] NULL,
    //   [DiffMdlLoc_Status] [nvarchar](50) NULL,
    //   [DiffMdlLoc_Count] [int] NULL,
    //   [DiffMdlLoc_Max] [float] NULL,
    //   [DiffMdlVol_Status] [nvarchar](50) NULL,
    //   [DiffMdlVol_Count] [int] NULL,
    //   [DiffMdlVol_Max] [float] NULL,
    //   [FcVlPrPnts_Status] [nvarchar](50) NULL,
    //   [FcVlPrPnts_Count] [int] NULL,
    //   [FcVlPrPnts_Max] [float] NULL,
    //   [IndepSrfEntAdd_Status] [nvarchar](50) NULL,
    //   [IndepSrfEntAdd_Count] [int] NULL,
    //   [IndepSrfEntAdd_Max] [float] NULL,
    //   [IndepSrfEntRem_Status] [nvarchar](50) NULL,
    //   [IndepSrfEntRem_Count] [int] NULL,
    //   [IndepSrfEntRem_Max] [float] NULL,
    //   [MdlVlPrArea_Status] [nvarchar](50) NULL,
    //   [MdlVlPrArea_Count] [int] NULL,
    //   [MdlVlPrArea_Max] [float] NULL,
    //   [MdlVlPrLoc_Status] [nvarchar](50) NULL,
    //   [MdlVlPrLoc_Count] [int] NULL,
    //   [MdlVlPrLoc_Max] [float] NULL,
    //   [MdlVlPrVol_Status] [nvarchar](50) NULL,
    //   [MdlVlPrVol_Count] [int] NULL,
    //   [MdlVlPrVol_Max] [float] NULL,
    //   [PointAdd_Status] [nvarchar](50) NULL,
    //   [PointAdd_Count] [int] NULL,
    //   [PointAdd_Max] [float] NULL,
    //   [PointLocChng_Status] [nvarchar](50) NULL,
    //   [PointLocChng_Count] [int] NULL,
    //   [PointLocChng_Max] [float] NULL,
    //   [PointRem_Status] [nvarchar](50) NULL,
    //   [PointRem_Count] [int] NULL,
    //   [PointRem_Max] [float] NULL,
    //   [ShVlPrArea_Status] [nvarchar](50) NULL,
    //   [ShVlPrArea_Count] [int] NULL,
    //   [ShVlPrArea_Max] [float] NULL,
    //   [SolVlPrArea_Status] [nvarchar](50) NULL,
    //   [SolVlPrArea_Count] [int] NULL,
    //   [SolVlPrArea_Max] [float] NULL,
    //   [SolVlPrLoc_Status] [nvarchar](50) NULL,
    //   [SolVlPrLoc_Count] [int] NULL,
    //   [SolVlPrLoc_Max] [float] NULL,
    //   [SolVlPrVol_Status] [nvarchar](50) NULL,
    //   [SolVlPrVol_Count] [int] NULL,
    //   [SolVlPrVol_Max] [float] NULL,
    //   [SrfAdd_Status] [nvarchar](50) NULL,
    //   [SrfAdd_Count] [int] NULL,
    //   [SrfAdd_Max] [float] NULL,
    //   [SrfAngChng_Status] [nvarchar](50) NULL,
    //   [SrfAngChng_Count] [int] NULL,
    //   [SrfAngChng_Max] [float] NULL,
    //   [SrfDev_Status] [nvarchar](50) NULL,
    //   [SrfDev_Count] [int] NULL,
    //   [SrfDev_Max] [float] NULL,
    //   [SrfDirChng_Status] [nvarchar](50) NULL,
    //   [SrfDirChng_Count] [int] NULL,
    //   [SrfDirChng_Max] [float] NULL,
    //   [SrfLocChng_Status] [nvarchar](50) NULL,
    //   [SrfLocChng_Count] [int] NULL,
    //   [SrfLocChng_Max] [float] NULL,
    //   [SrfOrientChng_Status] [nvarchar](50) NULL,
    //   [SrfOrientChng_Count] [int] NULL,
    //   [SrfOrientChng_Max] [float] NULL,
    //   [SrfRadChng_Status] [nvarchar](50) NULL,
    //   [SrfRadChng_Count] [int] NULL,
    //   [SrfRadChng_Max] [float] NULL,
    //   [SrfRem_Status] [nvarchar](50) NULL,
    //   [SrfRem_Count] [int] NULL,
    //   [SrfRem_Max] [float] NULL,
    //  CONSTRAINT [PK_Custom_LT_IQ_Validation_NX_STP] PRIMARY KEY CLUSTERED 
    //(
    //	[Id] ASC
    //)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
    //) ON [PRIMARY] 

    #endregion

    /// <summary>
    /// Database Table [Custom_LT_IQ_Validation_NX_STP] CsTable with all dynamic Parameter
    /// </summary>
    public class CadiqValNxStpResultsToTable_cls
    {
        /// <summary>
        /// Creates every column parameter up front with Direction Input and Value DBNull, so a
        /// column that no checker fills still has a defined value when InsertDataIntoTable adds all
        /// parameters to the command. Each ParameterName is '@' plus the column name with hyphens
        /// turned into underscores. InsertDataIntoTable finds parameters only by this name, so
        /// renaming one here without the matching checker table name leaves that column unwritten.
        /// </summary>
        public CadiqValNxStpResultsToTable_cls()
        {
            // Primary key parameter; InsertDataIntoTable assigns it a fresh Guid on every call, so
            // each call inserts a row with its own key.
            Id = new SqlParameter("@Id", SqlDbType.UniqueIdentifier)
                    {
                        Direction = ParameterDirection.Input,
                        IsNullable = false,
                        Value = DBNull.Value
                    };
            // IsNullable false matches the NOT NULL PUID column in the schema above;
            // InsertDataIntoTable sets its value before any checker is read.
            PUID = new SqlParameter("@PUID", SqlDbType.NVarChar)
                     {
                         Direction = ParameterDirection.Input,
                         IsNullable = false,
                         Value = DBNull.Value
                     };
            // The parameter name uses underscores while the column is [LT-Settings-Version]. The
            // fixed field list keeps the hyphenated column and the value list uses this underscore
            // name, the same hyphen-to-underscore rule the checker matching applies later.
            this.LT_Settings_Version = new SqlParameter("@LT_Settings_Version", SqlDbType.NVarChar)
                                           {
                                               Direction = ParameterDirection.Input,
                                               IsNullable = true,
                                               Value = DBNull.Value
                                           };
            // Filled from the current job's ProcessPacketName in CLAGlobal, not from an argument
            // of InsertDataIntoTable.
            PacketName = new SqlParameter("@PacketName", SqlDbType.NVarChar)
                           {
                               Direction = ParameterDirection.Input,
                               IsNullable = true,
                               Value = DBNull.Value
                           };
            // Float parameter for the optional runtime argument; a null runtime leaves it DBNull,
            // so the RT column stays NULL.
            RT = new SqlParameter("@RT", SqlDbType.Float)
                   {
                       Direction = ParameterDirection.Input,
                       IsNullable = true,
                       Value = DBNull.Value
                   };
            // Start of the per-checker triples: each has an NVarChar status, an Int count and a
            // Float max. A checker whose status_tableName is "CrvColorChng_Status" matches
            // "@CrvColorChng_Status" and receives the text of its JobMgrStatus here.
            CrvColorChng_Status = new SqlParameter("@CrvColorChng_Status", SqlDbType.NVarChar)
                                      {
                                          Direction = ParameterDirection.Input,
                                          IsNullable = true,
                                          Value = DBNull.Value
                                      };
            // Receives the checker's Hot value when its totalSetCount_tableName, after hyphens
            // become underscores, equals "CrvColorChng_Count".
            CrvColorChng_Count = new SqlParameter("@CrvColorChng_Count", SqlDbType.Int)
                                     {
                                         Direction = ParameterDirection.Input,
                                         IsNullable = true,
                                         Value = DBNull.Value
                                     };
            // Receives the parsed Extreme value. For example, an Extreme of "1,5" is stored as
            // 1.5, while text containing "N/A" leaves it DBNull.
            CrvColorChng_Max = new SqlParameter("@CrvColorChng_Max", SqlDbType.Float)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Matching compares the parameter name exactly and case-sensitively, so a checker
            // table name "diffentcnt_status" would not reach this parameter.
            DiffEntCnt_Status = new SqlParameter("@DiffEntCnt_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            // Stays DBNull and is left out of the column list when no checker in levels "5" or "3"
            // names it, though it is still added to the command's parameter collection.
            DiffEntCnt_Count = new SqlParameter("@DiffEntCnt_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // An Extreme that cannot be parsed as a number is written here as int.MinValue, that
            // is -2147483648, rather than NULL.
            DiffEntCnt_Max = new SqlParameter("@DiffEntCnt_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // A checker may match only some of its three names. If only "SrfColorChng_Status"
            // matches, the status column is written and the count and max columns of this triple
            // are not listed in the INSERT.
            SrfColorChng_Status = new SqlParameter("@SrfColorChng_Status", SqlDbType.NVarChar)
                                      {
                                          Direction = ParameterDirection.Input,
                                          IsNullable = true,
                                          Value = DBNull.Value
                                      };
            // Because the Int parameter type is fixed here, the Hot value assigned later is
            // converted to that type when the command runs, not when it is assigned.
            SrfColorChng_Count = new SqlParameter("@SrfColorChng_Count", SqlDbType.Int)
                                     {
                                         Direction = ParameterDirection.Input,
                                         IsNullable = true,
                                         Value = DBNull.Value
                                     };
            SrfColorChng_Max = new SqlParameter("@SrfColorChng_Max", SqlDbType.Float)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // The order of these triples does not decide the column order of the INSERT: columns
            // are appended as checkers are matched, and each column is always paired with its own
            // placeholder.
            CrvAdd_Status = new SqlParameter("@CrvAdd_Status", SqlDbType.NVarChar)
                                {
                                    Direction = ParameterDirection.Input,
                                    IsNullable = true,
                                    Value = DBNull.Value
                                };
            CrvAdd_Count = new SqlParameter("@CrvAdd_Count", SqlDbType.Int)
                               {
                                   Direction = ParameterDirection.Input,
                                   IsNullable = true,
                                   Value = DBNull.Value
                               };
            // Example: an Extreme of "0.25" parses directly to 0.25, because the invariant culture
            // reads the dot as the decimal separator.
            CrvAdd_Max = new SqlParameter("@CrvAdd_Max", SqlDbType.Float)
                             {
                                 Direction = ParameterDirection.Input,
                                 IsNullable = true,
                                 Value = DBNull.Value
                             };
            // Only checkers in levels whose Level equals "5" or "3" can fill this or any other
            // triple; checkers in other levels are never compared.
            CrvDev_Status = new SqlParameter("@CrvDev_Status", SqlDbType.NVarChar)
                                {
                                    Direction = ParameterDirection.Input,
                                    IsNullable = true,
                                    Value = DBNull.Value
                                };
            CrvDev_Count = new SqlParameter("@CrvDev_Count", SqlDbType.Int)
                               {
                                   Direction = ParameterDirection.Input,
                                   IsNullable = true,
                                   Value = DBNull.Value
                               };
            // An Extreme of " 0,004 " with surrounding blanks still parses, to 0.004, since
            // double.Parse accepts leading and trailing white space by default.
            CrvDev_Max = new SqlParameter("@CrvDev_Max", SqlDbType.Float)
                             {
                                 Direction = ParameterDirection.Input,
                                 IsNullable = true,
                                 Value = DBNull.Value
                             };
            // A status_tableName spelled with a hyphen, such as "CrvDiaChng-Status", still matches
            // "@CrvDiaChng_Status". The column written into the statement, however, keeps the
            // hyphen as [CrvDiaChng-Status].
            CrvDiaChng_Status = new SqlParameter("@CrvDiaChng_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            CrvDiaChng_Count = new SqlParameter("@CrvDiaChng_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // The N/A test is case-sensitive: "n/a" does not contain "N/A", so it goes to parsing,
            // fails, and is stored as int.MinValue.
            CrvDiaChng_Max = new SqlParameter("@CrvDiaChng_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // If none of a checker's three names match a parameter, the checker adds a "not in db
            // table" warning to the process data, but the insert still runs for the other columns.
            CrvLenChng_Status = new SqlParameter("@CrvLenChng_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            CrvLenChng_Count = new SqlParameter("@CrvLenChng_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Exponent notation such as "2.5E-3" parses to 0.0025, since the default number style
            // of double.Parse allows an exponent.
            CrvLenChng_Max = new SqlParameter("@CrvLenChng_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // A status value is whatever JobMgrStatus.ToString() returns for the checker; no
            // mapping or validation of the text happens before it is bound here.
            CrvLocChng_Status = new SqlParameter("@CrvLocChng_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            CrvLocChng_Count = new SqlParameter("@CrvLocChng_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // A value with both separators, such as "1.234,5", becomes "1.234.5" after the comma
            // swap, fails to parse and is stored as int.MinValue.
            CrvLocChng_Max = new SqlParameter("@CrvLocChng_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // Once set by one call, the Value stays on this object until another match overwrites
            // it, because these properties are assigned only in the constructor.
            CrvOrientChng_Status = new SqlParameter("@CrvOrientChng_Status", SqlDbType.NVarChar)
                                       {
                                           Direction = ParameterDirection.Input,
                                           IsNullable = true,
                                           Value = DBNull.Value
                                       };
            CrvOrientChng_Count = new SqlParameter("@CrvOrientChng_Count", SqlDbType.Int)
                                      {
                                          Direction = ParameterDirection.Input,
                                          IsNullable = true,
                                          Value = DBNull.Value
                                      };
            // "VOID" is tested on the upper-cased Extreme, so "void", "Void" and "VOID" all lead
            // to NULL here.
            CrvOrientChng_Max = new SqlParameter("@CrvOrientChng_Max", SqlDbType.Float)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            // If two checkers both name "CrvRem_Status", the column and the placeholder are each
            // appended twice. SQL Server then rejects the column list and the SqlException handler
            // reports a warning.
            CrvRem_Status = new SqlParameter("@CrvRem_Status", SqlDbType.NVarChar)
                                {
                                    Direction = ParameterDirection.Input,
                                    IsNullable = true,
                                    Value = DBNull.Value
                                };
            CrvRem_Count = new SqlParameter("@CrvRem_Count", SqlDbType.Int)
                               {
                                   Direction = ParameterDirection.Input,
                                   IsNullable = true,
                                   Value = DBNull.Value
                               };
            // A negative Extreme such as "-0,02" parses to -0.02; the sign is kept.
            CrvRem_Max = new SqlParameter("@CrvRem_Max", SqlDbType.Float)
                             {
                                 Direction = ParameterDirection.Input,
                                 IsNullable = true,
                                 Value = DBNull.Value
                             };
            // Reflection reads and writes this parameter through its property each time a checker
            // is processed, so every checker is compared against this name.
            DiffMdlArea_Status = new SqlParameter("@DiffMdlArea_Status", SqlDbType.NVarChar)
                                     {
                                         Direction = ParameterDirection.Input,
                                         IsNullable = true,
                                         Value = DBNull.Value
                                     };
            // The count receives the checker's Hot value whatever its status is, including when
            // the status column of the same checker is absent.
            DiffMdlArea_Count = new SqlParameter("@DiffMdlArea_Count", SqlDbType.Int)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            // An Extreme with a thousands comma such as "1,000.5" turns into "1.000.5" after the
            // swap and ends as int.MinValue.
            DiffMdlArea_Max = new SqlParameter("@DiffMdlArea_Max", SqlDbType.Float)
                                  {
                                      Direction = ParameterDirection.Input,
                                      IsNullable = true,
                                      Value = DBNull.Value
                                  };
            // The status column is declared nvarchar(50) in the schema above; the parameter sets
            // no size, so the length of the status text is checked by the server when the row is
            // inserted.
            DiffMdlCrvLen_Status = new SqlParameter("@DiffMdlCrvLen_Status", SqlDbType.NVarChar)
                                       {
                                           Direction = ParameterDirection.Input,
                                           IsNullable = true,
                                           Value = DBNull.Value
                                       };
            DiffMdlCrvLen_Count = new SqlParameter("@DiffMdlCrvLen_Count", SqlDbType.Int)
                                      {
                                          Direction = ParameterDirection.Input,
                                          IsNullable = true,
                                          Value = DBNull.Value
                                      };
            // A plain integer Extreme such as "7" parses to 7.0 and is stored as a float.
            DiffMdlCrvLen_Max = new SqlParameter("@DiffMdlCrvLen_Max", SqlDbType.Float)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            // Matching prefixes '@' to the checker name before comparing, so a checker name that
            // already starts with '@' cannot match.
            DiffMdlCtr_Status = new SqlParameter("@DiffMdlCtr_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            DiffMdlCtr_Count = new SqlParameter("@DiffMdlCtr_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // An empty Extreme string contains neither "N/A" nor "VOID", fails to parse, and is
            // stored as int.MinValue.
            DiffMdlCtr_Max = new SqlParameter("@DiffMdlCtr_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // A checker whose status name is "DiffMdlLoc_Status" sets checkAvailable, which
            // suppresses that checker's warning even if its count and max names match nothing.
            DiffMdlLoc_Status = new SqlParameter("@DiffMdlLoc_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            DiffMdlLoc_Count = new SqlParameter("@DiffMdlLoc_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // When the Extreme is NULL-mapped, the column is still listed in the INSERT, so the
            // NULL is written explicitly rather than the column being skipped.
            DiffMdlLoc_Max = new SqlParameter("@DiffMdlLoc_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // Matched values are written through the same SqlParameter object that the command
            // later uses, so no copy of the value exists between matching and execution.
            DiffMdlVol_Status = new SqlParameter("@DiffMdlVol_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            DiffMdlVol_Count = new SqlParameter("@DiffMdlVol_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Example: an Extreme "12.5mm" fails to parse because of the unit and is stored as
            // int.MinValue.
            DiffMdlVol_Max = new SqlParameter("@DiffMdlVol_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // Each triple follows the pattern <name>_Status, <name>_Count and <name>_Max; the
            // checker supplies each of the three table names separately, so they are matched
            // independently.
            FcVlPrPnts_Status = new SqlParameter("@FcVlPrPnts_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            FcVlPrPnts_Count = new SqlParameter("@FcVlPrPnts_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // An Extreme of "N/A mm" contains "N/A" and is stored as NULL without any parse
            // attempt.
            FcVlPrPnts_Max = new SqlParameter("@FcVlPrPnts_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // A parameter still holding DBNull because no checker matched it does not appear in
            // the INSERT text, so the database applies its own NULL for that column.
            IndepSrfEntAdd_Status = new SqlParameter("@IndepSrfEntAdd_Status", SqlDbType.NVarChar)
                                        {
                                            Direction = ParameterDirection.Input,
                                            IsNullable = true,
                                            Value = DBNull.Value
                                        };
            IndepSrfEntAdd_Count = new SqlParameter("@IndepSrfEntAdd_Count", SqlDbType.Int)
                                       {
                                           Direction = ParameterDirection.Input,
                                           IsNullable = true,
                                           Value = DBNull.Value
                                       };
            // The max is parsed inside its own try, so a parse failure is absorbed there and does
            // not reach the per-property error log.
            IndepSrfEntAdd_Max = new SqlParameter("@IndepSrfEntAdd_Max", SqlDbType.Float)
                                     {
                                         Direction = ParameterDirection.Input,
                                         IsNullable = true,
                                         Value = DBNull.Value
                                     };
            // If an exception occurs while this parameter is compared, it is logged with the
            // checker's Code, and the loop continues with the next property.
            IndepSrfEntRem_Status = new SqlParameter("@IndepSrfEntRem_Status", SqlDbType.NVarChar)
                                        {
                                            Direction = ParameterDirection.Input,
                                            IsNullable = true,
                                            Value = DBNull.Value
                                        };
            IndepSrfEntRem_Count = new SqlParameter("@IndepSrfEntRem_Count", SqlDbType.Int)
                                       {
                                           Direction = ParameterDirection.Input,
                                           IsNullable = true,
                                           Value = DBNull.Value
                                       };
            // An Extreme of "0,0" parses to 0.0, a stored zero that is distinct from NULL.
            IndepSrfEntRem_Max = new SqlParameter("@IndepSrfEntRem_Max", SqlDbType.Float)
                                     {
                                         Direction = ParameterDirection.Input,
                                         IsNullable = true,
                                         Value = DBNull.Value
                                     };
            // The status text is logged in verbose mode right after it is set, with the column
            // name padded to width 20 with dots.
            MdlVlPrArea_Status = new SqlParameter("@MdlVlPrArea_Status", SqlDbType.NVarChar)
                                     {
                                         Direction = ParameterDirection.Input,
                                         IsNullable = true,
                                         Value = DBNull.Value
                                     };
            MdlVlPrArea_Count = new SqlParameter("@MdlVlPrArea_Count", SqlDbType.Int)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            // Example: "3.75" parses to 3.75; "3,75" also parses to 3.75 after the comma swap.
            MdlVlPrArea_Max = new SqlParameter("@MdlVlPrArea_Max", SqlDbType.Float)
                                  {
                                      Direction = ParameterDirection.Input,
                                      IsNullable = true,
                                      Value = DBNull.Value
                                  };
            // A matched status appends both "[MdlVlPrLoc_Status]," to the field list and
            // "@MdlVlPrLoc_Status," to the value list; the trailing commas are trimmed once at the
            // end.
            MdlVlPrLoc_Status = new SqlParameter("@MdlVlPrLoc_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            MdlVlPrLoc_Count = new SqlParameter("@MdlVlPrLoc_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // If the checker's Extreme is null, the Contains call throws before any value is set;
            // the per-property catch logs it and the column stays out of the statement.
            MdlVlPrLoc_Max = new SqlParameter("@MdlVlPrLoc_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // Values persist on this instance between calls, so a column not matched in one call
            // keeps whatever Value an earlier call left on it.
            MdlVlPrVol_Status = new SqlParameter("@MdlVlPrVol_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            MdlVlPrVol_Count = new SqlParameter("@MdlVlPrVol_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Infinity-like or overflowing values beyond double range make double.Parse fail here,
            // and the column receives int.MinValue.
            MdlVlPrVol_Max = new SqlParameter("@MdlVlPrVol_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // Any checker from level "5" or level "3" can match here; both levels share the same
            // set of columns.
            PointAdd_Status = new SqlParameter("@PointAdd_Status", SqlDbType.NVarChar)
                                  {
                                      Direction = ParameterDirection.Input,
                                      IsNullable = true,
                                      Value = DBNull.Value
                                  };
            PointAdd_Count = new SqlParameter("@PointAdd_Count", SqlDbType.Int)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // An Extreme "+1,2" parses to 1.2; a leading plus sign is accepted.
            PointAdd_Max = new SqlParameter("@PointAdd_Max", SqlDbType.Float)
                               {
                                   Direction = ParameterDirection.Input,
                                   IsNullable = true,
                                   Value = DBNull.Value
                               };
            // The comparison uses string.Equals on ParameterName, which compares ordinally;
            // culture has no effect on matching.
            PointLocChng_Status = new SqlParameter("@PointLocChng_Status", SqlDbType.NVarChar)
                                      {
                                          Direction = ParameterDirection.Input,
                                          IsNullable = true,
                                          Value = DBNull.Value
                                      };
            PointLocChng_Count = new SqlParameter("@PointLocChng_Count", SqlDbType.Int)
                                     {
                                         Direction = ParameterDirection.Input,
                                         IsNullable = true,
                                         Value = DBNull.Value
                                     };
            // Example: "0.000001" parses to 1E-06 and is stored as that float.
            PointLocChng_Max = new SqlParameter("@PointLocChng_Max", SqlDbType.Float)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Checkers whose names differ only in hyphens versus underscores map to the same
            // parameter here and count as duplicates for this column.
            PointRem_Status = new SqlParameter("@PointRem_Status", SqlDbType.NVarChar)
                                  {
                                      Direction = ParameterDirection.Input,
                                      IsNullable = true,
                                      Value = DBNull.Value
                                  };
            PointRem_Count = new SqlParameter("@PointRem_Count", SqlDbType.Int)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // Text such as "N/A (no data)" contains "N/A" and becomes NULL.
            PointRem_Max = new SqlParameter("@PointRem_Max", SqlDbType.Float)
                               {
                                   Direction = ParameterDirection.Input,
                                   IsNullable = true,
                                   Value = DBNull.Value
                               };
            // The status is one of the three parameters that set checkAvailable; any single match
            // is enough for the checker to count as present in the table.
            ShVlPrArea_Status = new SqlParameter("@ShVlPrArea_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            ShVlPrArea_Count = new SqlParameter("@ShVlPrArea_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // "Void result" contains VOID after upper-casing and is stored as NULL.
            ShVlPrArea_Max = new SqlParameter("@ShVlPrArea_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // A checker list that includes both "SolVlPrArea_Status" and "SolVlPrArea_Count" fills
            // both columns from one checker, each through its own branch.
            SolVlPrArea_Status = new SqlParameter("@SolVlPrArea_Status", SqlDbType.NVarChar)
                                     {
                                         Direction = ParameterDirection.Input,
                                         IsNullable = true,
                                         Value = DBNull.Value
                                     };
            SolVlPrArea_Count = new SqlParameter("@SolVlPrArea_Count", SqlDbType.Int)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            // Example: "2,5e2" becomes "2.5e2" and parses to 250.
            SolVlPrArea_Max = new SqlParameter("@SolVlPrArea_Max", SqlDbType.Float)
                                  {
                                      Direction = ParameterDirection.Input,
                                      IsNullable = true,
                                      Value = DBNull.Value
                                  };
            // A match here replaces any Value previously set on this parameter, including one from
            // an earlier checker in the same call.
            SolVlPrLoc_Status = new SqlParameter("@SolVlPrLoc_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            SolVlPrLoc_Count = new SqlParameter("@SolVlPrLoc_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // An Extreme of "-" alone fails to parse and is stored as int.MinValue.
            SolVlPrLoc_Max = new SqlParameter("@SolVlPrLoc_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // The status placeholder added to the value list is the ParameterName itself, so the
            // statement always refers to exactly the parameter that was given a value.
            SolVlPrVol_Status = new SqlParameter("@SolVlPrVol_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            SolVlPrVol_Count = new SqlParameter("@SolVlPrVol_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Example: "1.0" is stored as 1.0; trailing zeros do not change the stored value.
            SolVlPrVol_Max = new SqlParameter("@SolVlPrVol_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // If the watch file contains no levels "5" or "3", none of these triples is filled,
            // and the INSERT contains only the five fixed columns.
            SrfAdd_Status = new SqlParameter("@SrfAdd_Status", SqlDbType.NVarChar)
                                {
                                    Direction = ParameterDirection.Input,
                                    IsNullable = true,
                                    Value = DBNull.Value
                                };
            SrfAdd_Count = new SqlParameter("@SrfAdd_Count", SqlDbType.Int)
                               {
                                   Direction = ParameterDirection.Input,
                                   IsNullable = true,
                                   Value = DBNull.Value
                               };
            // An Extreme of "  " made of blanks only fails to parse and ends as int.MinValue.
            SrfAdd_Max = new SqlParameter("@SrfAdd_Max", SqlDbType.Float)
                             {
                                 Direction = ParameterDirection.Input,
                                 IsNullable = true,
                                 Value = DBNull.Value
                             };
            // Each match is logged only in verbose mode; non-verbose runs show just the table name
            // and the final OK or error lines.
            SrfAngChng_Status = new SqlParameter("@SrfAngChng_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            SrfAngChng_Count = new SqlParameter("@SrfAngChng_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Example: "45,0" parses to 45.0.
            SrfAngChng_Max = new SqlParameter("@SrfAngChng_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // The status column for this triple is listed only when a checker's status name, with
            // hyphens replaced by underscores, equals "SrfDev_Status".
            SrfDev_Status = new SqlParameter("@SrfDev_Status", SqlDbType.NVarChar)
                                {
                                    Direction = ParameterDirection.Input,
                                    IsNullable = true,
                                    Value = DBNull.Value
                                };
            SrfDev_Count = new SqlParameter("@SrfDev_Count", SqlDbType.Int)
                               {
                                   Direction = ParameterDirection.Input,
                                   IsNullable = true,
                                   Value = DBNull.Value
                               };
            // Example: "0,015" is stored as 0.015 regardless of the thread culture, because
            // parsing uses the invariant culture.
            SrfDev_Max = new SqlParameter("@SrfDev_Max", SqlDbType.Float)
                             {
                                 Direction = ParameterDirection.Input,
                                 IsNullable = true,
                                 Value = DBNull.Value
                             };
            // Checkers are processed in the order that the levels and their CadiqCheckers
            // enumerate them, and that order decides the column order in the INSERT.
            SrfDirChng_Status = new SqlParameter("@SrfDirChng_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            SrfDirChng_Count = new SqlParameter("@SrfDirChng_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // "N/A" inside a longer word, such as "ON/AIR", also counts as containing "N/A" and
            // leads to NULL.
            SrfDirChng_Max = new SqlParameter("@SrfDirChng_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // A status column filled here is written together with the five fixed columns in one
            // INSERT; there is no separate update per checker.
            SrfLocChng_Status = new SqlParameter("@SrfLocChng_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            SrfLocChng_Count = new SqlParameter("@SrfLocChng_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Example: "5" becomes 5.0; "5 mm" fails and becomes int.MinValue.
            SrfLocChng_Max = new SqlParameter("@SrfLocChng_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // The status parameter is nullable, so a status column that is not matched remains
            // NULL in the inserted row.
            SrfOrientChng_Status = new SqlParameter("@SrfOrientChng_Status", SqlDbType.NVarChar)
                                       {
                                           Direction = ParameterDirection.Input,
                                           IsNullable = true,
                                           Value = DBNull.Value
                                       };
            SrfOrientChng_Count = new SqlParameter("@SrfOrientChng_Count", SqlDbType.Int)
                                      {
                                          Direction = ParameterDirection.Input,
                                          IsNullable = true,
                                          Value = DBNull.Value
                                      };
            // Example: "180,00" parses to 180.0.
            SrfOrientChng_Max = new SqlParameter("@SrfOrientChng_Max", SqlDbType.Float)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            // When a checker matches this status, the same reflection pass also compares its count
            // and max names against every other property, including unrelated triples.
            SrfRadChng_Status = new SqlParameter("@SrfRadChng_Status", SqlDbType.NVarChar)
                                    {
                                        Direction = ParameterDirection.Input,
                                        IsNullable = true,
                                        Value = DBNull.Value
                                    };
            SrfRadChng_Count = new SqlParameter("@SrfRadChng_Count", SqlDbType.Int)
                                   {
                                       Direction = ParameterDirection.Input,
                                       IsNullable = true,
                                       Value = DBNull.Value
                                   };
            // Example: "1e400" exceeds double range, fails to parse, and is stored as
            // int.MinValue.
            SrfRadChng_Max = new SqlParameter("@SrfRadChng_Max", SqlDbType.Float)
                                 {
                                     Direction = ParameterDirection.Input,
                                     IsNullable = true,
                                     Value = DBNull.Value
                                 };
            // Last triple; together with the five fixed parameters, these are every public
            // property that InsertDataIntoTable reflects over and adds to the command.
            SrfRem_Status = new SqlParameter("@SrfRem_Status", SqlDbType.NVarChar)
                                {
                                    Direction = ParameterDirection.Input,
                                    IsNullable = true,
                                    Value = DBNull.Value
                                };
            SrfRem_Count = new SqlParameter("@SrfRem_Count", SqlDbType.Int)
                               {
                                   Direction = ParameterDirection.Input,
                                   IsNullable = true,
                                   Value = DBNull.Value
                               };
            // Example: "0,5" is stored as 0.5 and "void" is stored as NULL.
            SrfRem_Max = new SqlParameter("@SrfRem_Max", SqlDbType.Float)
                             {
                                 Direction = ParameterDirection.Input,
                                 IsNullable = true,
                                 Value = DBNull.Value
                             };

        }


        // [PK] Id - subsystem PK - uid for each IQ validation
        public SqlParameter Id { get; set; }

        //[PUID] - PUID
        public SqlParameter PUID { get; set; }

        //[LT-Settings-Version] - Settings-Version_071_
        public SqlParameter LT_Settings_Version { get; set; }

        //[PacketName] - Packet_Name
        public SqlParameter PacketName { get; set; }

        //[RT] - ProcessingTime
        public SqlParameter RT { get; set; }

        //[CrvColorChng_Status] - CrvColorChng_Status
        public SqlParameter CrvColorChng_Status { get; set; }

        //[CrvColorChng_Count] - CrvColorChng_Count
        public SqlParameter CrvColorChng_Count { get; set; }

        //[CrvColorChng_Max] - CrvColorChng_Max
        public SqlParameter CrvColorChng_Max { get; set; }

        //[DiffEntCnt_Status] - DiffEntCnt_Status
        public SqlParameter DiffEntCnt_Status { get; set; }

        //[DiffEntCnt_Count] - DiffEntCnt_Count
        public SqlParameter DiffEntCnt_Count { get; set; }

        //[DiffEntCnt_Max] - DiffEntCnt_Max
        public SqlParameter DiffEntCnt_Max { get; set; }

        //[SrfColorChng_Status] - SrfColorChng_Status
        public SqlParameter SrfColorChng_Status { get; set; }

        //[SrfColorChng_Count] - SrfColorChng_Count
        public SqlParameter SrfColorChng_Count { get; set; }

        //[SrfColorChng_Max] - SrfColorChng_Max
        public SqlParameter SrfColorChng_Max { get; set; }

        //[CrvAdd_Status] - CrvAdd_Status
        public SqlParameter CrvAdd_Status { get; set; }

        //[CrvAdd_Count] - CrvAdd_Count
        public SqlParameter CrvAdd_Count { get; set; }

        //[CrvAdd_Max] - CrvAdd_Max
        public SqlParameter CrvAdd_Max { get; set; }

        //[CrvDev_Status] - CrvDev_Status
        public SqlParameter CrvDev_Status { get; set; }

        //[CrvDev_Count] - CrvDev_Count
        public SqlParameter CrvDev_Count { get; set; }

        //[CrvDev_Max] - CrvDev_Max
        public SqlParameter CrvDev_Max { get; set; }

        //[CrvDiaChng_Status] - CrvDiaChng_Status
        public SqlParameter CrvDiaChng_Status { get; set; }

        //[CrvDiaChng_Count] - CrvDiaChng_Count
        public SqlParameter CrvDiaChng_Count { get; set; }

        //[CrvDiaChng_Max] - CrvDiaChng_Max
        public SqlParameter CrvDiaChng_Max { get; set; }

        //[CrvLenChng_Status] - CrvLenChng_Status
        public SqlParameter CrvLenChng_Status { get; set; }

        //[CrvLenChng_Count] - CrvLenChng_Count
        public SqlParameter CrvLenChng_Count { get; set; }

        //[CrvLenChng_Max] - CrvLenChng_Max
        public SqlParameter CrvLenChng_Max { get; set; }

        //[CrvLocChng_Status] - CrvLocChng_Status
        public SqlParameter CrvLocChng_Status { get; set; }

        //[CrvLocChng_Count] - CrvLocChng_Count
        public SqlParameter CrvLocChng_Count { get; set; }

        //[CrvLocChng_Max] - CrvLocChng_Max
        public SqlParameter CrvLocChng_Max { get; set; }

        //[CrvOrientChng_Status] - CrvOrientChng_Status
        public SqlParameter CrvOrientChng_Status { get; set; }

        //[CrvOrientChng_Count] - CrvOrientChng_Count
        public SqlParameter CrvOrientChng_Count { get; set; }

        //[CrvOrientChng_Max] - CrvOrientChng_Max
        public SqlParameter CrvOrientChng_Max { get; set; }

        //[CrvRem_Status] - CrvRem_Status
        public SqlParameter CrvRem_Status { get; set; }

        //[CrvRem_Count] - CrvRem_Count
        public SqlParameter CrvRem_Count { get; set; }

        //[CrvRem_Max] - CrvRem_Max
        public SqlParameter CrvRem_Max { get; set; }

        //[DiffMdlArea_Status] - DiffMdlArea_Status
        public SqlParameter DiffMdlArea_Status { get; set; }

        //[DiffMdlArea_Count] - DiffMdlArea_Count
        public SqlParameter DiffMdlArea_Count { get; set; }

        //[DiffMdlArea_Max] - DiffMdlArea_Max
        public SqlParameter DiffMdlArea_Max { get; set; }

        //[DiffMdlCrvLen_Status] - DiffMdlCrvLen_Status
        public SqlParameter DiffMdlCrvLen_Status { get; set; }

        //[DiffMdlCrvLen_Count] - DiffMdlCrvLen_Count
        public SqlParameter DiffMdlCrvLen_Count { get; set; }

        //[DiffMdlCrvLen_Max] - DiffMdlCrvLen_Max
        public SqlParameter DiffMdlCrvLen_Max { get; set; }

        //[DiffMdlCtr_Status] - DiffMdlCtr_Status
        public SqlParameter DiffMdlCtr_Status { get; set; }

        //[DiffMdlCtr_Count] - DiffMdlCtr_Count
        public SqlParameter DiffMdlCtr_Count { get; set; }

        //[DiffMdlCtr_Max] - DiffMdlCtr_Max
        public SqlParameter DiffMdlCtr_Max { get; set; }

        //[DiffMdlLoc_Status] - DiffMdlLoc_Status
        public SqlParameter DiffMdlLoc_Status { get; set; }

        //[DiffMdlLoc_Count] - DiffMdlLoc_Count
        public SqlParameter DiffMdlLoc_Count { get; set; }

        //[DiffMdlLoc_Max] - DiffMdlLoc_Max
        public SqlParameter DiffMdlLoc_Max { get; set; }

        //[DiffMdlVol_Status] - DiffMdlVol_Status
        public SqlParameter DiffMdlVol_Status { get; set; }

        //[DiffMdlVol_Count] - DiffMdlVol_Count
        public SqlParameter DiffMdlVol_Count { get; set; }

        //[DiffMdlVol_Max] - DiffMdlVol_Max
        public SqlParameter DiffMdlVol_Max { get; set; }

        //[FcVlPrPnts_Status] - FcVlPrPnts_Status
        public SqlParameter FcVlPrPnts_Status { get; set; }

        //[FcVlPrPnts_Count] - FcVlPrPnts_Count
        public SqlParameter FcVlPrPnts_Count { get; set; }

        //[FcVlPrPnts_Max] - FcVlPrPnts_Max
        public SqlParameter FcVlPrPnts_Max { get; set; }

        //[IndepSrfEntAdd_Status] - IndepSrfEntAdd_Status
        public SqlParameter IndepSrfEntAdd_Status { get; set; }

        //[IndepSrfEntAdd_Count] - IndepSrfEntAdd_Count
        public SqlParameter IndepSrfEntAdd_Count { get; set; }

        //[IndepSrfEntAdd_Max] - IndepSrfEntAdd_Max
        public SqlParameter IndepSrfEntAdd_Max { get; set; }

        //[IndepSrfEntRem_Status] - IndepSrfEntRem_Status
        public SqlParameter IndepSrfEntRem_Status { get; set; }

        //[IndepSrfEntRem_Count] - IndepSrfEntRem_Count
        public SqlParameter IndepSrfEntRem_Count { get; set; }

        //[IndepSrfEntRem_Max] - IndepSrfEntRem_Max
        public SqlParameter IndepSrfEntRem_Max { get; set; }

        //[MdlVlPrArea_Status] - MdlVlPrArea_Status
        public SqlParameter MdlVlPrArea_Status { get; set; }

        //[MdlVlPrArea_Count] - MdlVlPrArea_Count
        public SqlParameter MdlVlPrArea_Count { get; set; }

        //[MdlVlPrArea_Max] - MdlVlPrArea_Max
        public SqlParameter MdlVlPrArea_Max { get; set; }

        //[MdlVlPrLoc_Status] - MdlVlPrLoc_Status
        public SqlParameter MdlVlPrLoc_Status { get; set; }

        //[MdlVlPrLoc_Count] - MdlVlPrLoc_Count
        public SqlParameter MdlVlPrLoc_Count { get; set; }

        //[MdlVlPrLoc_Max] - MdlVlPrLoc_Max
        public SqlParameter MdlVlPrLoc_Max { get; set; }

        //[MdlVlPrVol_Status] - MdlVlPrVol_Status
        public SqlParameter MdlVlPrVol_Status { get; set; }

        //[MdlVlPrVol_Count] - MdlVlPrVol_Count
        public SqlParameter MdlVlPrVol_Count { get; set; }

        //[MdlVlPrVol_Max] - MdlVlPrVol_Max
        public SqlParameter MdlVlPrVol_Max { get; set; }

        //[PointAdd_Status] - PointAdd_Status
        public SqlParameter PointAdd_Status { get; set; }

        //[PointAdd_Count] - PointAdd_Count
        public SqlParameter PointAdd_Count { get; set; }

        //[PointAdd_Max] - PointAdd_Max
        public SqlParameter PointAdd_Max { get; set; }

        //[PointLocChng_Status] - PointLocChng_Status
        public SqlParameter PointLocChng_Status { get; set; }

        //[PointLocChng_Count] - PointLocChng_Count
        public SqlParameter PointLocChng_Count { get; set; }

        //[PointLocChng_Max] - PointLocChng_Max
        public SqlParameter PointLocChng_Max { get; set; }

        //[PointRem_Status] - PointRem_Status
        public SqlParameter PointRem_Status { get; set; }

        //[PointRem_Count] - PointRem_Count
        public SqlParameter PointRem_Count { get; set; }

        //[PointRem_Max] - PointRem_Max
        public SqlParameter PointRem_Max { get; set; }

        //[ShVlPrArea_Status] - ShVlPrArea_Status
        public SqlParameter ShVlPrArea_Status { get; set; }

        //[ShVlPrArea_Count] - ShVlPrArea_Count
        public SqlParameter ShVlPrArea_Count { get; set; }

        //[ShVlPrArea_Max] - ShVlPrArea_Max
        public SqlParameter ShVlPrArea_Max { get; set; }

        //[SolVlPrArea_Status] - SolVlPrArea_Status
        public SqlParameter SolVlPrArea_Status { get; set; }

        //[SolVlPrArea_Count] - SolVlPrArea_Count
        public SqlParameter SolVlPrArea_Count { get; set; }

        //[SolVlPrArea_Max] - SolVlPrArea_Max
        public SqlParameter SolVlPrArea_Max { get; set; }

        //[SolVlPrLoc_Status] - SolVlPrLoc_Status
        public SqlParameter SolVlPrLoc_Status { get; set; }

        //[SolVlPrLoc_Count] - SolVlPrLoc_Count
        public SqlParameter SolVlPrLoc_Count { get; set; }

        //[SolVlPrLoc_Max] - SolVlPrLoc_Max
        public SqlParameter SolVlPrLoc_Max { get; set; }

        //[SolVlPrVol_Status] - SolVlPrVol_Status
        public SqlParameter SolVlPrVol_Status { get; set; }

        //[SolVlPrVol_Count] - SolVlPrVol_Count
        public SqlParameter SolVlPrVol_Count { get; set; }

        //[SolVlPrVol_Max] - SolVlPrVol_Max
        public SqlParameter SolVlPrVol_Max { get; set; }

        //[SrfAdd_Status] - SrfAdd_Status
        public SqlParameter SrfAdd_Status { get; set; }

        //[SrfAdd_Count] - SrfAdd_Count
        public SqlParameter SrfAdd_Count { get; set; }

        //[SrfAdd_Max] - SrfAdd_Max
        public SqlParameter SrfAdd_Max { get; set; }

        //[SrfAngChng_Status] - SrfAngChng_Status
        public SqlParameter SrfAngChng_Status { get; set; }

        //[SrfAngChng_Count] - SrfAngChng_Count
        public SqlParameter SrfAngChng_Count { get; set; }

        //[SrfAngChng_Max] - SrfAngChng_Max
        public SqlParameter SrfAngChng_Max { get; set; }

        //[SrfDev_Status] - SrfDev_Status
        public SqlParameter SrfDev_Status { get; set; }

        //[SrfDev_Count] - SrfDev_Count
        public SqlParameter SrfDev_Count { get; set; }

        //[SrfDev_Max] - SrfDev_Max
        public SqlParameter SrfDev_Max { get; set; }

        //[SrfDirChng_Status] - SrfDirChng_Status
        public SqlParameter SrfDirChng_Status { get; set; }

        //[SrfDirChng_Count] - SrfDirChng_Count
        public SqlParameter SrfDirChng_Count { get; set; }

        //[SrfDirChng_Max] - SrfDirChng_Max
        public SqlParameter SrfDirChng_Max { get; set; }

        //[SrfLocChng_Status] - SrfLocChng_Status
        public SqlParameter SrfLocChng_Status { get; set; }

        //[SrfLocChng_Count] - SrfLocChng_Count
        public SqlParameter SrfLocChng_Count { get; set; }

        //[SrfLocChng_Max] - SrfLocChng_Max
        public SqlParameter SrfLocChng_Max { get; set; }

        //[SrfOrientChng_Status] - SrfOrientChng_Status
        public SqlParameter SrfOrientChng_Status { get; set; }

        //[SrfOrientChng_Count] - SrfOrientChng_Count
        public SqlParameter SrfOrientChng_Count { get; set; }

        //[SrfOrientChng_Max] - SrfOrientChng_Max
        public SqlParameter SrfOrientChng_Max { get; set; }

        //[SrfRadChng_Status] - SrfRadChng_Status
        public SqlParameter SrfRadChng_Status { get; set; }

        //[SrfRadChng_Count] - SrfRadChng_Count
        public SqlParameter SrfRadChng_Count { get; set; }

        //[SrfRadChng_Max] - SrfRadChng_Max
        public SqlParameter SrfRadChng_Max { get; set; }

        //[SrfRem_Status] - SrfRem_Status
        public SqlParameter SrfRem_Status { get; set; }

        //[SrfRem_Count] - SrfRem_Count
        public SqlParameter SrfRem_Count { get; set; }

        //[SrfRem_Max] - SrfRem_Max
        public SqlParameter SrfRem_Max { get; set; }

        /// <summary>
        /// Fills the parameters from the checker results and the global job state, builds an INSERT
        /// that lists only the filled columns, and executes it once. objectDataSet_Obj_p is only
        /// written to: its ProcessData_Obj gets the warning flag and appended message text for
        /// unmatched checkers or a failed insert. A null or empty LTSettingsVersion_p is stored as
        /// "N/A", and a null runtime_p gives a NULL RT. Only SqlException is caught around the
        /// insert; other exceptions from that block propagate after the connection is closed.
        /// </summary>
        public void InsertDataIntoTable(
            LOTAR_2014_02_01_Cadiq_cls cadiq_obj_p,
            ref ObjectData_cls objectDataSet_Obj_p,
            string LTSettingsVersion_p,
            double? runtime_p)
        {
            // The connection string is assigned below, and the connection is opened later inside
            // the try whose finally closes it.
            SqlConnection SQLConnection_Obj = new SqlConnection();

            // set connection string - from JobMgr_Settings_Obj_p (MyAppl_DBConnectionString)
            if (!CLAGlobal.Instance.SQLConnectionString.Equals(""))
            {
                // A non-empty global SQLConnectionString takes precedence over the server
                // settings.
                SQLConnection_Obj.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
            }
            else
            {
                // Used when the global string is empty: the MyAppl_DBConnectionString from the job
                // manager server settings.
                SQLConnection_Obj.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString;
            }

            // build the statement
            string fieldPart = "[Id],[PUID],[LT-Settings-Version],[PacketName],[RT],";
            // fieldPart and valuePart grow in step: every column appended to one gets its matching
            // placeholder appended to the other, both with a trailing comma that TrimEnd removes
            // before the statement is built. The five fixed columns are always present, and
            // checker columns follow in the order they are matched.
            string valuePart = "@Id,@PUID,@LT_Settings_Version,@PacketName,@RT,";

            // A new Guid per call gives each inserted row its own primary key.
            this.Id.Value = Guid.NewGuid();
            this.PUID.Value = "check quellcode";

            // Both null and empty version strings map to "N/A", so the NOT NULL settings column
            // receives text either way.
            if (LTSettingsVersion_p == null || LTSettingsVersion_p.Equals(""))
            {
                this.LT_Settings_Version.Value = "N/A";
            }
            else
            {
                this.LT_Settings_Version.Value = LTSettingsVersion_p; // full settings version string
            }

            // Read from the job currently being processed in the CLAGlobal singleton rather than
            // passed in by the caller.
            this.PacketName.Value = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName;

            // Example: runtime_p 12.5 is written as 12.5, and a null runtime takes the else
            // branch.
            if (runtime_p.HasValue)
            {
                this.RT.Value = runtime_p;
            }
            else
            {
                // Set explicitly, which also overwrites any value the parameter held from a
                // previous call on this instance.
                this.RT.Value = DBNull.Value;
            }

            // Used both in the log lines and in the INSERT text, so it must match the table in the
            // schema above.
            string tableName = "Custom_LT_IQ_Validation_NX_STP";

            // An empty line separates this table's log block from earlier output.
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "table name.......: " + tableName);
            // DataSource is taken from the connection string, so it can be logged before the
            // connection is opened.
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Data Source......: [" + SQLConnection_Obj.DataSource + "]");

            // >>> get values and defintion for csTable from cadiq_obj_p
            // loop over all Watch-Files with Levels
            foreach (var lvl_Obj in cadiq_obj_p.CadiqWatchFile_compare_stp.Levels)
            {
                // only '5' and '3' are available for this csTable
                if (lvl_Obj.Level.Equals("5") || lvl_Obj.Level.Equals("3"))
                {
                    // loop over all Checkers
                    foreach (var checker_Obj in lvl_Obj.CadiqCheckers)
                    {
                        // Reset for every checker; it becomes true as soon as any one of the
                        // checker's three names matches, so a checker with a single match produces
                        // no warning.
                        var checkAvailable = false;

                        // loop over all SQL parameter for writing into DB table (generic version use reflection)
                        foreach (var prop in this.GetType().GetProperties())
                        {
                            // Each property is handled in its own try, so an exception on one
                            // parameter is logged and the loop moves on to the next property
                            // instead of abandoning the checker.
                            try
                            {
                                // Every public property of this class is a SqlParameter, so the
                                // cast holds; a public property of another type would throw here
                                // for every checker and land in the catch below.
                                var sp = (SqlParameter)prop.GetValue(this, null);

                                // for check status result (*.Status)
                                if (sp.ParameterName.Equals("@" + checker_Obj.status_tableName.Replace("-", "_")))
                                {
                                    // The status is stored as the text of JobMgrStatus. The field
                                    // list keeps the checker's own spelling with hyphens, while
                                    // the placeholder uses the underscore form: "X-Y_Status" gives
                                    // column [X-Y_Status] and placeholder @X_Y_Status.
                                    sp.Value = checker_Obj.JobMgrStatus.ToString();
                                    fieldPart = fieldPart + "[" + checker_Obj.status_tableName + "],";
                                    // The placeholder is the ParameterName, so it always names
                                    // exactly the parameter whose Value was just set; a duplicate
                                    // column name from two checkers is appended twice and makes
                                    // the INSERT fail later.
                                    valuePart = valuePart + sp.ParameterName + ",";
                                    // set back with new value
                                    prop.SetValue(this, sp, null);

                                    // Marks the checker as present, which suppresses the
                                    // not-in-table warning after the property loop.
                                    checkAvailable = true;
                                    // The verbose line pads the column name with the helper to
                                    // width 20 using dots, then shows the value in brackets.
                                    Tools.PrintMsg(
                                        Tools.PrintType_enum.Verbose,
                                        string.Format(
                                            "{0}: [{1}]",
                                            JF_ToolsString.StringPadLeft(checker_Obj.status_tableName, 20, "."),
                                            sp.Value.ToString()));
                                }

                                // for check total(hot) counter (*.Count)
                                if (sp.ParameterName.Equals("@" + checker_Obj.totalSetCount_tableName.Replace("-", "_")))
                                {
                                    // Hot is assigned without conversion here; conversion to the
                                    // Int column type happens when the command executes.
                                    sp.Value = checker_Obj.Hot;
                                    fieldPart = fieldPart + "[" + checker_Obj.totalSetCount_tableName + "],";
                                    valuePart = valuePart + sp.ParameterName + ",";
                                    // set back with new value
                                    prop.SetValue(this, sp, null);

                                    // A count-only match is enough to keep this checker out of the
                                    // warning list.
                                    checkAvailable = true;
                                    // Same verbose format as the status line, using the count
                                    // column name.
                                    Tools.PrintMsg(
                                        Tools.PrintType_enum.Verbose,
                                        string.Format(
                                            "{0}: [{1}]",
                                            JF_ToolsString.StringPadLeft(checker_Obj.totalSetCount_tableName, 20, "."),
                                            sp.Value.ToString()));
                                }

                                // for check max(Extreme) error value (*.Max)
                                //      - parse string to double (en = ".", de = ",")
                                //      - if string cannot be parse by double 
                                //              then (f.e " > 252mm" in 'check-18-Curves with Max deviation')
                                //              then try it with int as a result to jam the value in the database (instead of nothing)
                                //              then set it to null in database (instead of N/A!!)
                                if (sp.ParameterName.Equals("@" + checker_Obj.maxError_tableName.Replace("-", "_")))
                                {
                                    // Text containing "N/A", case-sensitive, or "VOID" in any
                                    // letter case skips parsing and is stored as NULL. The
                                    // null-check path also keeps the column in the statement.
                                    if (!checker_Obj.Extreme.Contains("N/A") &&
                                        !checker_Obj.Extreme.ToUpper().Contains("VOID"))
                                    {
                                        // Parsing has its own try, so a bad number falls back to
                                        // int.MinValue here without reaching the per-property
                                        // catch. For example, "1.234,5" becomes "1.234.5" after
                                        // the swap and takes that fallback.
                                        try
                                        {
                                            // The comma is swapped for a dot before parsing, so a
                                            // value such as "0,0025" becomes "0.0025".
                                            // double.Parse then reads it with the invariant
                                            // culture, so the stored number does not depend on
                                            // the thread culture's decimal separator.
                                            sp.Value = double.Parse(checker_Obj.Extreme.Replace(",", "."), CultureInfo.InvariantCulture);
                                        }
                                        catch (Exception)
                                        {
                                            // next strategie - try it with int as a result
                                            sp.Value = int.MinValue;
                                        }
                                    }
                                    else
                                    {
                                        // DBNull still leads to the column being listed below, so
                                        // the max is written as an explicit NULL rather than
                                        // omitted.
                                        sp.Value = DBNull.Value;
                                    }

                                    // Reached in all three outcomes of the branch above, so a
                                    // matched max column is always part of the INSERT.
                                    fieldPart = fieldPart + "[" + checker_Obj.maxError_tableName + "],";
                                    valuePart = valuePart + sp.ParameterName + ",";
                                    // set back with new value
                                    prop.SetValue(this, sp, null);

                                    // A max-only match also counts as the checker being available.
                                    checkAvailable = true;
                                    // The logged value can be the parsed number, int.MinValue, or
                                    // the text of DBNull.
                                    Tools.PrintMsg(
                                        Tools.PrintType_enum.Verbose,
                                        string.Format(
                                            "{0}: [{1}]",
                                            JF_ToolsString.StringPadLeft(checker_Obj.maxError_tableName, 20, "."),
                                            sp.Value.ToString()));
                                }
                            }
                            catch (Exception ex)
                            {
                                // Logs the checker's Code, not its Name, with the exception
                                // message on a separate line. The failing property is not named,
                                // and checkAvailable keeps whatever value it had before the
                                // exception.
                                Tools.PrintMsg(
                                    Tools.PrintType_enum.DoPrintERR,
                                    "Error on Parsing SQl Parameter: " + checker_Obj.Code);
                                Tools.PrintMsg(
                                    Tools.PrintType_enum.DoPrintEXC,
                                    ex.Message);
                            }
                        } // prop (SqlParameter)

                        // check (if used) field is available in table
                        if (!checkAvailable)
                        {
                            // A checker with no matching column does not stop the insert; it sets
                            // the warning flag and appends a bracketed message with the checker's
                            // Name after any text already collected.
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg =
                                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg +
                                "[WRN: '"
                                + checker_Obj.Name
                                + "' is not in db table]";
                        }
                    } // foreach (var checker_Obj in lvl_Obj.CadiqCheckers)
                }
            } // foreach (var lvl_Obj in cadiq_obj_p.CadiqWatchFile_compare_stp.Levels)

            // Columns come from the checker table names and values stay as placeholders. With no
            // matches the statement is INSERT INTO Custom_LT_IQ_Validation_NX_STP
            // ([Id],[PUID],[LT-Settings-Version],[PacketName],[RT]) VALUES
            // (@Id,@PUID,@LT_Settings_Version,@PacketName,@RT).
            string sqlStmt = "INSERT INTO " + tableName + " (" + fieldPart.TrimEnd(',') + ") VALUES (" +
                             valuePart.TrimEnd(',') + ")";
            // The command is bound to the connection built above and runs the one statement
            // assembled from the matched columns.
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SQLConnection_Obj;
            cmd.CommandText = sqlStmt;

            try
            {
                // Opening inside the try sends connection failures to the same SqlException
                // handler as insert failures, which is why that handler's first message mentions
                // the connection.
                SQLConnection_Obj.Open();

                // try to add sql parameter
                foreach (var prop in this.GetType().GetProperties())
                {
                    // Every property is added, including parameters whose columns are not in the
                    // statement; those carry DBNull or an earlier value but are not referenced by
                    // the INSERT text.
                    var sp = (SqlParameter)prop.GetValue(this, null);
                    cmd.Parameters.Add(sp);
                }

                // Runs the single INSERT; the success message is printed only if this call returns
                // without an exception.
                cmd.ExecuteNonQuery();
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK,
                    "OK: Results written into db table '" + tableName + "' successfully.");
            }
            catch (SqlException sqlExeption_p)
            {
                // Logged for any SqlException, whether it came from Open or from executing the
                // statement.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on getting DB connection.");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "DB table: " + tableName);
                // Verbose only: names the server so a failed run can be traced to its data source.
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Data Source: " + SQLConnection_Obj.DataSource);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, sqlExeption_p.Message);

                // write back warning to HTML-Job-File (read by CB2 Job Info Dialog)
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                // Reported to the caller as a warning rather than rethrown. The text is appended
                // after any not-in-table warnings already collected during this call.
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg =
                    objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg +
                    "[WRN: Exeption on writing Results into db table "
                    + tableName + "]";
            }
            finally
            {
                // Runs after success and after a caught SqlException alike; calling Close on a
                // connection that never opened does not throw.
                SQLConnection_Obj.Close();
            }
        }
    }
}
