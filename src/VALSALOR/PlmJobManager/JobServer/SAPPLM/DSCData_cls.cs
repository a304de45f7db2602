/*
 * Holds a deserialized FUNCTION XML element (PARAMETERS, TABLES and the process and version
 * attributes) and turns its named tables into dictionaries keyed by SAP key. Each view finds its
 * table by a case-insensitive name and runs a header lookup that stores column positions in shared
 * index fields. It then reads every row's VALUE entries at those positions, so the header lookup
 * must run before the rows are read. Results are cached behind NeedUpdate flags, which
 * ResetToDefaultValues sets again. SAPDISAsDict, CheckOutInfoDict and CheckInInfoDict merge in the
 * grouped object messages, and the check-in and check-out views also attach object data from a job
 * package when one is set.
 */
using System.Xml.Serialization;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace VALSALOR.PlmJobManager.JobServer.SAPPLM
{
    [XmlRoot(ElementName = "FUNCTION")]
    public class DSCData_cls
    {
        /// <summary>
        /// Read-only table names that the views search for in TABLES.TABLE. The match ignores case,
        /// so a table named "documentdata" is found the same as "DOCUMENTDATA".
        /// </summary>
        public string DocumentData_tbl_N
        {
            get
            {
                return _DocumentData_tbl_N;
            }
        }

        public string AdditionalData_tbl_N
        {
            get
            {
                return _AdditionalData_tbl_N;
            }
        }
        public string ObjectMessages_tbl_N
        {
            get
            {
                return _ObjectMessages_tbl_N;
            }
        }

        public string ProcessMessages_tbl_N
        {
            get
            {
                return _ProcessMessages_tbl_N;
            }
        }
        public string DocumentExistece_tbl_N
        {
            get
            {
                return _DocumentExistece_tbl_N;
            }
        }
        public string CheckInDates_tbl_N
        {
            get
            {
                return _CheckInDates_tbl_N;
            }
        }

        public string DocumentCheckOutInfo_tbl_N
        {
            get
            {
                return _DocumentCheckOutInfo_tbl_N;
            }
        }
        public string BillOfDocuments_tbl_N
        {
            get
            {
                return _BillOfDocuments_tbl_N;
            }
        }
        // ReSharper disable InconsistentNaming
        private string _DocumentData_tbl_N = "DOCUMENTDATA";
        private string _AdditionalData_tbl_N = "ADDITIONAL_DATA";
        private string _ObjectMessages_tbl_N = "OBJECT_MESSAGES";
        private string _ProcessMessages_tbl_N = "PROCESS_MESSAGES";
        private string _DocumentExistece_tbl_N = "DOCUMENT_EXISTENCE";
        private string _CheckInDates_tbl_N = "CHECKINDATES";
        private string _DocumentCheckOutInfo_tbl_N = "DOCUMENTS_CHECKOUT_INFO";
        private string _BillOfDocuments_tbl_N = "BILL_OF_DOCUMENTS";

        /// <summary>
        /// Column positions for the document data table, filled by
        /// GetIDsFromDocumentDataHeaderNames. They stay 0 until a header is read, so a row read
        /// before any lookup would take every value from its first entry.
        /// </summary>
        private int SAPKEY_idx;

        private int DOC_NUMBER_idx;

        private int DOC_NUMBER_EXTERNAL_idx;

        private int DOC_PART_idx;

        private int DOC_TYPE_idx;

        private int DOC_VERSION_idx;

        private int DTYPE_idx;

        private int USER_idx;

        private int DESCRIPTION_idx;

        private int STATUS_idx;

        private int CREATE_DATE_idx;

        private int CHECKIN_DATE_idx;

        private int STORAGE_CATEGORY_idx;

        private int FILENAME_idx;

        private int FILE_idx;

        private int STR_LEVELS_idx;

        private int STR_COMP_FIRST_LEVEL_idx;

        private int STR_COMP_FIRST_LEVEL_UNIQUE_idx;

        private int STR_COMP_COMPONENTS_idx;

        private int STR_COMP_COMPONENTS_UNIQUE_idx;

        private int CAD_ENVIRONMENT_idx;

        private int CAD_VERSION_idx;

        private int CAD_VERSION_EXT_idx;
        /// <summary>
        /// Column positions for the object messages (OM_), process messages (PM_) and check-out
        /// (CO_) tables. Each is set by its header lookup method just before the rows of that table
        /// are read.
        /// </summary>
        private int OM_SAPKey_idx;
        private int OM_MessageType_idx;
        private int OM_MessageKey_idx;
        private int OM_Message_idx;
        private int PM_MessageType_idx;
        private int PM_MessageKey_idx;
        private int PM_Message_idx;
        private int CO_SAPKey_idx;
        private int CO_COPath_idx;
        private int CO_AttrFile_idx;
        /// <summary>
        /// Written to only when attaching object data fails in CheckOutInfoDict or CheckInInfoDict,
        /// at debug level.
        /// </summary>
        private static Logger Debug_NLog = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Serialized as the PARAMETERS child element of FUNCTION.
        /// </summary>
        [XmlElement(ElementName = "PARAMETERS")]
        public PARAMETERS PARAMETERS
        {
            get
            {
                return _PARAMETERS;
            }

            set
            {
                _PARAMETERS = value;
            }
        }

        /// <summary>
        /// Serialized as the TABLES child element. Every view reads TABLES.TABLE, so it must not be
        /// null when a view is called; both constructors and ResetToDefaultValues give it a new
        /// empty instance.
        /// </summary>
        [XmlElement(ElementName = "TABLES")]
        public TABLES TABLES
        {
            get
            {
                return _TABLES;
            }

            set
            {
                _TABLES = value;
            }
        }

        [XmlAttribute(AttributeName = "process")]
        public string Process
        {
            get
            {
                return _Process;
            }

            set
            {
                _Process = value;
            }
        }

        [XmlAttribute(AttributeName = "version")]
        public string Version
        {
            get
            {
                return _Version;
            }

            set
            {
                _Version = value;
            }
        }

        private PARAMETERS _PARAMETERS;

        private TABLES _TABLES;
        private string _Process;
        private string _Version;
        /// <summary>
        /// Optional source of object data. It is set by the second constructor or by
        /// AddJobDataObjectsPackage, and when it is null the check-in and check-out views leave
        /// ObjectData unset.
        /// </summary>
        [XmlIgnore()]
        private JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_lp = null;
        // ReSharper restore InconsistentNaming


        public DSCData_cls()
        {
            JobDataObjectsPackage_Obj_lp = null;
            ResetToDefaultValues();
        }

        /// <summary>
        /// The package is assigned after ResetToDefaultValues because that reset clears the package
        /// field; swapping the two lines would lose the argument.
        /// </summary>
        public DSCData_cls(ref JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_p)
        {
            JobDataObjectsPackage_Obj_lp = null;
            ResetToDefaultValues();
            JobDataObjectsPackage_Obj_lp = JobDataObjectsPackage_Obj_p;
        }

        /// <summary>
        /// Replaces TABLES and PARAMETERS with empty instances and marks five dictionary views for
        /// rebuild. It also drops the job package, so AddJobDataObjectsPackage must be called again
        /// after a reset. The cached process message and its text are not touched here.
        /// </summary>
        public void ResetToDefaultValues()
        {
            this.TABLES = new TABLES();
            this.PARAMETERS = new PARAMETERS();
            JobDataObjectsPackage_Obj_lp = null;
            SAPDISAsDict_NeedUpdate = true;
            ObjectMessages_NeedUpdate = true;
            CheckOutInfoDict_NeedUpdate = true;
            CheckInInfoDict_NeedUpdate = true;
            DocExistsInfoDict_NeedUpdate = true;
        }
        private bool SAPDISAsDict_NeedUpdate = true;

        private Dictionary<string, SAP_DIS> SAPDISAsDict_Value;

        /// <summary>
        /// Builds one SAP_DIS per DOCUMENTDATA row, keyed by its SAPKEY text, then hangs each key's
        /// object messages on it. The flag is cleared only when the table exists. Without that
        /// table the call returns an empty dictionary and rebuilds on every call.
        /// </summary>
        public Dictionary<string, SAP_DIS> SAPDISAsDict()
        {
            if (SAPDISAsDict_Value == null)
                SAPDISAsDict_Value = new Dictionary<string, SAP_DIS>();

            if (SAPDISAsDict_NeedUpdate == false)
            {
                return SAPDISAsDict_Value;
            }

            SAPDISAsDict_Value.Clear();

            // The table is searched again on each of the next lines; all three searches return the
            // same first table whose name matches.
            if (TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentData_tbl_N, true) == 0) != null)
            {
                GetIDsFromDocumentDataHeaderNames(TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentData_tbl_N, true) == 0).HEADER);
                foreach (SAPDIS sapData_Item in TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentData_tbl_N, true) == 0).ROWS.SAPDIS)
                {
                    var sapDis = new SAP_DIS();
                    // Any failure in a row drops that row silently, such as a position beyond the
                    // row's VALUE entries or a SAPKey already added. Because Add comes last, a
                    // dropped row never leaves a partial entry, and for duplicate keys the first
                    // row wins.
                    try
                    {
                        sapDis.SAPKey = sapData_Item.VALUE[SAPKEY_idx].Text;
                        sapDis.DOC_NUMBER = sapData_Item.VALUE[DOC_NUMBER_idx].Text;

                        sapDis.DOC_NUMBER_EXTERNAL = sapData_Item.VALUE[DOC_NUMBER_EXTERNAL_idx].Text;

                        sapDis.DOC_PART = sapData_Item.VALUE[DOC_PART_idx].Text;

                        sapDis.DOC_TYPE = sapData_Item.VALUE[DOC_TYPE_idx].Text;

                        sapDis.DOC_VERSION = sapData_Item.VALUE[DOC_VERSION_idx].Text;

                        sapDis.DTYPE = sapData_Item.VALUE[DTYPE_idx].Text;



                        sapDis.USER = sapData_Item.VALUE[USER_idx].Text;

                        sapDis.DESCRIPTION = sapData_Item.VALUE[DESCRIPTION_idx].Text;



                        sapDis.CREATE_DATE = sapData_Item.VALUE[CREATE_DATE_idx].Text;



                        sapDis.CHECKIN_DATE = sapData_Item.VALUE[CHECKIN_DATE_idx].Text;



                        sapDis.STORAGE_CATEGORY = sapData_Item.VALUE[STORAGE_CATEGORY_idx].Text;

                        sapDis.FILENAME = sapData_Item.VALUE[FILENAME_idx].Text;

                        sapDis.TYPE = sapData_Item.VALUE[FILE_idx].Text;

                        sapDis.LEVELS = sapData_Item.VALUE[STR_LEVELS_idx].Text;

                        sapDis.COMP_FIRST_LEVEL = sapData_Item.VALUE[STR_COMP_FIRST_LEVEL_idx].Text;

                        sapDis.COMP_FIRST_LEVEL_UNIQUE = sapData_Item.VALUE[STR_COMP_FIRST_LEVEL_UNIQUE_idx].Text;

                        sapDis.COMP_COMPONENTS = sapData_Item.VALUE[STR_COMP_COMPONENTS_idx].Text;

                        sapDis.COMP_COMPONENTS_UNIQUE = sapData_Item.VALUE[STR_COMP_COMPONENTS_UNIQUE_idx].Text;

                        sapDis.CAD_ENVIRONMENT = sapData_Item.VALUE[CAD_ENVIRONMENT_idx].Text;

                        sapDis.CAD_VERSION = sapData_Item.VALUE[CAD_VERSION_idx].Text;

                        sapDis.CAD_VERSION_EXT = sapData_Item.VALUE[CAD_VERSION_EXT_idx].Text;
                        
                        SAPDISAsDict_Value.Add(Conversions.ToString(sapDis.SAPKey), sapDis);
                    }
                    catch (Exception ex)
                    {

                    }

                }
                // May itself rebuild the object message dictionary. Messages whose key has no
                // document row are ignored.
                foreach (var kv in ObjectMessagesAsDict())
                {
                    if (SAPDISAsDict_Value.ContainsKey(kv.Key))
                    {
                        SAPDISAsDict_Value[kv.Key].ObjectMessage = kv.Value;
                    }
                }
                SAPDISAsDict_NeedUpdate = false;
            }

            return SAPDISAsDict_Value;
        }

        public void AddJobDataObjectsPackage(ref JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_p)
        {
            JobDataObjectsPackage_Obj_lp = JobDataObjectsPackage_Obj_p;
        }
        private bool SAP_ProcessMessage_NeedUpdate = true;
        private SAP_ProcessMessage SAP_ProcessMessage_Value;
        /// <summary>
        /// Reads only the first row of the PROCESS_MESSAGES table. The value is null when that
        /// table is missing. The flag is cleared in both cases, so the result is fixed for the life
        /// of the instance; ResetToDefaultValues does not set it again.
        /// </summary>
        public SAP_ProcessMessage SAP_ProcessMessage
        {
            get
            {
                if (SAP_ProcessMessage_NeedUpdate == false)
                {
                    return SAP_ProcessMessage_Value;
                }
                if (TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ProcessMessages_tbl_N, true) == 0) != null)
                {
                    SAP_ProcessMessage_Value = new SAP_ProcessMessage();
                    GetIDFromProcessMessagesHeaderNames(TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ProcessMessages_tbl_N, true) == 0).HEADER);
                    SAP_ProcessMessage_Value.Message_Type = TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ProcessMessages_tbl_N, true) == 0).ROWS.SAPDIS[0].VALUE[PM_MessageType_idx].Text;
                    SAP_ProcessMessage_Value.Message_Key = TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ProcessMessages_tbl_N, true) == 0).ROWS.SAPDIS[0].VALUE[PM_MessageKey_idx].Text;
                    SAP_ProcessMessage_Value.Message = TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ProcessMessages_tbl_N, true) == 0).ROWS.SAPDIS[0].VALUE[PM_Message_idx].Text;
                }
                else
                {
                    SAP_ProcessMessage_Value = null;
                }

                SAP_ProcessMessage_NeedUpdate = false;
                return SAP_ProcessMessage_Value;

            }
        }

        /// <summary>
        /// "$" marks the text as not yet built. Once built, even as an empty string, the text is
        /// returned unchanged on every later call.
        /// </summary>
        private string SAP_ProcessMessageTxt_Value = "$";
        public string SAP_ProcessMessageTxt
        {
            get
            {
                // Missing parts are replaced by "UNK" in the cached process message itself, so
                // later readers of SAP_ProcessMessage see "UNK" too. For example, an empty message
                // with key "E01" and type "E" gives "SAPMsg:UNK,SAPMsgKey:E01,SAPMsgType:E".
                if (SAP_ProcessMessageTxt_Value == "$")
                {
                    if (SAP_ProcessMessageHasErr == true)
                    {
                        if (string.IsNullOrEmpty(SAP_ProcessMessage.Message))
                            SAP_ProcessMessage.Message = "UNK";
                        if (string.IsNullOrEmpty(SAP_ProcessMessage.Message_Key))
                            SAP_ProcessMessage.Message_Key = "UNK";
                        if (string.IsNullOrEmpty(SAP_ProcessMessage.Message_Type))
                            SAP_ProcessMessage.Message_Type = "UNK";

                        SAP_ProcessMessageTxt_Value = string.Format("SAPMsg:{0},SAPMsgKey:{1},SAPMsgType:{2}", SAP_ProcessMessage.Message, SAP_ProcessMessage.Message_Key,
                            SAP_ProcessMessage.Message_Type);
                    }
                    else
                    {
                        SAP_ProcessMessageTxt_Value = "";
                    }
                }

                return SAP_ProcessMessageTxt_Value;
            }
        }

        /// <summary>
        /// True whenever a PROCESS_MESSAGES table is present. The message type is not looked at, so
        /// a table that holds only informational rows still counts as an error here.
        /// </summary>
        public bool SAP_ProcessMessageHasErr
        {
            get
            {
                var ret = false;
                if (SAP_ProcessMessage == null)
                {
                    ret = false;
                }
                else
                {
                    ret = true;
                }

                return ret;
            }
        }

        private bool ObjectMessages_NeedUpdate = true;

        private Dictionary<string, SAP_ObjectMessages> ObjectMessages_Value;

        /// <summary>
        /// Groups OBJECT_MESSAGES rows by SAPKey. Each key maps to one SAP_ObjectMessages whose
        /// MessageList keeps all of that key's messages in row order. The rows are not wrapped in a
        /// try block, so a row missing a column position fails the whole call. The flag is cleared
        /// only when the table exists.
        /// </summary>
        public Dictionary<string, SAP_ObjectMessages> ObjectMessagesAsDict()
        {
            if (ObjectMessages_Value == null)
            {
                ObjectMessages_Value = new Dictionary<string, SAP_ObjectMessages>();
            }

            if (ObjectMessages_NeedUpdate == false)
            {
                return ObjectMessages_Value;
            }

            ObjectMessages_Value.Clear();

            if (TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ObjectMessages_tbl_N, true) == 0) != null)
            {
                GetIDFromObjectMessagesHeaderNames(TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ObjectMessages_tbl_N, true) == 0).HEADER);
                foreach (SAPDIS sapData_Item in TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ObjectMessages_tbl_N, true) == 0).ROWS.SAPDIS)
                {
                    SAP_ObjectMessage objectMessage = new SAP_ObjectMessage();

                    objectMessage.SAPKey = sapData_Item.VALUE[OM_SAPKey_idx].Text;
                    objectMessage.Message_Type = sapData_Item.VALUE[OM_MessageType_idx].Text;
                    objectMessage.Message_Key = sapData_Item.VALUE[OM_MessageKey_idx].Text;
                    objectMessage.Message = sapData_Item.VALUE[OM_Message_idx].Text;
                    SAP_ObjectMessages sapObjectMessage;
                    // A key seen for the first time gets a new container; later rows with the same
                    // key are appended to the same list.
                    if (!ObjectMessages_Value.ContainsKey(objectMessage.SAPKey))
                    {
                        sapObjectMessage = new SAP_ObjectMessages();
                        ObjectMessages_Value.Add(objectMessage.SAPKey, sapObjectMessage);
                    }
                    else
                    {
                        sapObjectMessage = ObjectMessages_Value[objectMessage.SAPKey];
                    }

                    sapObjectMessage.MessageList.Add(objectMessage);
                }

                ObjectMessages_NeedUpdate = false;
            }

            return ObjectMessages_Value;
        }

        private bool CheckOutInfoDict_NeedUpdate = true;

        private Dictionary<string, CheckOutInfo> CheckOutInfoDict_Value;

        /// <summary>
        /// Built in three steps: check-out rows keyed by SAPKey, then object messages merged per
        /// key, then object data attached from the job package. The flag depends only on the
        /// DOCUMENTS_CHECKOUT_INFO table. When that table is missing, every call clears and
        /// rebuilds the dictionary from messages alone.
        /// </summary>
        public Dictionary<string, CheckOutInfo> CheckOutInfoDict()
        {
            if (CheckOutInfoDict_Value == null)
            {
                CheckOutInfoDict_Value = new Dictionary<string, CheckOutInfo>();
            }

            if (CheckOutInfoDict_NeedUpdate == false)
            {
                return CheckOutInfoDict_Value;
            }

            CheckOutInfoDict_Value.Clear();

            if (TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentCheckOutInfo_tbl_N, true) == 0) != null)
            {
                GetIDsFromCheckOutHeaderNames(TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentCheckOutInfo_tbl_N, true) == 0).HEADER);
                foreach (SAPDIS sapData_Item in TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentCheckOutInfo_tbl_N, true) == 0).ROWS.SAPDIS)
                {
                    CheckOutInfo checkOutInfo;

                    checkOutInfo = new CheckOutInfo();


                    checkOutInfo.SAPKey = sapData_Item.VALUE[CO_SAPKey_idx].Text;
                    checkOutInfo.CheckOutPath = sapData_Item.VALUE[CO_COPath_idx].Text;
                    checkOutInfo.Attribute_File = sapData_Item.VALUE[CO_AttrFile_idx].Text;

                    // For duplicate keys the first check-out row is kept and later ones are
                    // skipped without error.
                    if (!CheckOutInfoDict_Value.ContainsKey(checkOutInfo.SAPKey))
                    {
                        CheckOutInfoDict_Value.Add(checkOutInfo.SAPKey, checkOutInfo);
                    }
                }

                CheckOutInfoDict_NeedUpdate = false;
            }

            if (TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ObjectMessages_tbl_N, true) == 0) != null)
            {

                GetIDFromObjectMessagesHeaderNames(TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ObjectMessages_tbl_N, true) == 0).HEADER);
                foreach (KeyValuePair<string, SAP_ObjectMessages> keyValue in ObjectMessagesAsDict())
                {
                    // A key that has messages but no check-out row gets a new CheckOutInfo with no
                    // SAPKey, path or attribute file set, so callers can still read its messages.
                    if (!CheckOutInfoDict_Value.ContainsKey(keyValue.Key))
                    {
                        CheckOutInfoDict_Value.Add(keyValue.Key, new CheckOutInfo());
                    }
                    CheckOutInfoDict_Value[keyValue.Key].ObjectMessage = keyValue.Value;
                }
            }

            if (JobDataObjectsPackage_Obj_lp != null)
            {
                foreach (KeyValuePair<string, CheckOutInfo> kv in CheckOutInfoDict_Value)
                {
                    try
                    {
                        // Matches with ObjectPuid_SAP_Key_map, so a puid and key can pair even
                        // when their middle parts differ. FirstOrDefault leaves null when nothing
                        // matches. A failure for one entry is logged and the loop goes on to the
                        // next.
                        kv.Value.ObjectData = JobDataObjectsPackage_Obj_lp.ObjectDataSet_Obj.Values.FirstOrDefault((x => ObjectPuid_SAP_Key_map(x.ObjectPuid, kv.Key)));
                    }
                    catch (Exception ex)
                    {
                        Debug_NLog.Debug(ex.Message);
                    }
                }
            }

            return CheckOutInfoDict_Value;
        }

        private bool DocExistsInfoDict_NeedUpdate = true;

        private Dictionary<string, ExistenceInfo> DocExistsInfoDict_Value;

        /// <summary>
        /// Marks each SAP key in DOCUMENT_EXISTENCE as existing when its EXISTS value is non-empty;
        /// for example "X" gives true and "" gives false. Check-in dates are then added from the
        /// CHECKINDATES table. The flag depends only on the existence table.
        /// </summary>
        public Dictionary<string, ExistenceInfo> DocExistsAsDict()
        {
            if (DocExistsInfoDict_Value == null)
                DocExistsInfoDict_Value = new Dictionary<string, ExistenceInfo>();

            if (DocExistsInfoDict_NeedUpdate == false)
            {
                return DocExistsInfoDict_Value;
            }

            DocExistsInfoDict_Value.Clear();

            if (TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentExistece_tbl_N, true) == 0) != null)
            {

                GetIDsFromDocumentExistenceHeaderNames(TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentExistece_tbl_N, true) == 0).HEADER);
                foreach (SAPDIS sapData_Item in TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, DocumentExistece_tbl_N, true) == 0).ROWS.SAPDIS)
                {

                    ExistenceInfo existenceInfo;

                    existenceInfo = new ExistenceInfo();

                    existenceInfo.SAPKey = sapData_Item.VALUE[DE_SAPKey_idx].Text;

                    if (string.IsNullOrEmpty(sapData_Item.VALUE[DE_Exists_idx].Text))
                        existenceInfo.Exists = false;
                    else
                        existenceInfo.Exists = true;

                    // For duplicate keys the first existence row is kept.
                    if (!DocExistsInfoDict_Value.ContainsKey(existenceInfo.SAPKey))
                    {
                        DocExistsInfoDict_Value.Add(existenceInfo.SAPKey, existenceInfo);
                    }

                }

                DocExistsInfoDict_NeedUpdate = false;
            }

            // Dates are applied only to keys already taken from the existence table; check-in rows
            // for other keys are ignored.
            if (TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, CheckInDates_tbl_N, true) == 0) != null)
            {
                GetIDsFromCheckInDatesHeaderNames(TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, CheckInDates_tbl_N, true) == 0).HEADER);
                foreach (SAPDIS sapData_Item in TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, CheckInDates_tbl_N, true) == 0).ROWS.SAPDIS)
                {
                    string SAPKey;
                    string SAPDate;

                    SAPKey = sapData_Item.VALUE[CID_SAPKey_idx].Text;
                    SAPDate = sapData_Item.VALUE[CID_CheckInDate_idx].Text;

                    if (DocExistsInfoDict_Value.ContainsKey(SAPKey))
                    {
                        try
                        {
                            // The text must be exactly 14 digits in year, month, day, hour,
                            // minute, second order, parsed with invariant culture. Any other form,
                            // including an empty value, falls back to the fixed DateTime set in
                            // the catch.
                            DocExistsInfoDict_Value[SAPKey].CheckInDate = DateTime.ParseExact(SAPDate, "yyyyMMddHHmmss", DateTimeFormatInfo.InvariantInfo);
                        }
                        catch (Exception ex)
                        {
                            DocExistsInfoDict_Value[SAPKey].CheckInDate = new DateTime(1900, 1, 1);
                        }
                    }
                }
            }

            return DocExistsInfoDict_Value;
        }
        /// <summary>
        /// True when the two strings are equal ignoring case. Otherwise each is split on whitespace
        /// into at most three parts, with the last part taking the rest of the string. Both must
        /// have at least two parts, and the first and last parts must match ignoring case. For
        /// example, "A 01 B" and "a 02 b" give [A,01,B] and [a,02,b] and match despite the
        /// differing middle part. "A B C" against "A X B C" gives last parts "C" and "B C", which
        /// do not match.
        /// </summary>
        public static bool ObjectPuid_SAP_Key_map(string ObjectPuid_p, string SAPKey_p)
        {
            if (Operators.CompareString(ObjectPuid_p, SAPKey_p, true) == 0)
            {
                return true;
            }

            // An empty separator array makes Split use whitespace as the separator.
            // RemoveEmptyEntries makes runs of spaces count as one break.
            var keyParts_objectPuid = ObjectPuid_p.Split(new string[] { }, 3, StringSplitOptions.RemoveEmptyEntries);
            var keyParts_SAPKey = SAPKey_p.Split(new string[] { }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (keyParts_objectPuid.Count() > 1 & keyParts_SAPKey.Count() > 1)
            {
                if (Operators.CompareString(keyParts_objectPuid[0], keyParts_SAPKey[0], true) == 0 &&
                    Operators.CompareString(keyParts_objectPuid[keyParts_objectPuid.Count() - 1],
                        keyParts_SAPKey[keyParts_SAPKey.Count() - 1], true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        private bool CheckInInfoDict_NeedUpdate = true;
        private Dictionary<string, CheckInInfo> CheckInInfoDict_Value;
        /// <summary>
        /// Seeds one entry per key in the given list, where duplicates collapse to one, then merges
        /// object messages and attaches object data. The flag is cleared only when an
        /// OBJECT_MESSAGES table exists. After that, later calls return the cached dictionary and
        /// ignore their list argument until ResetToDefaultValues.
        /// </summary>
        public Dictionary<string, CheckInInfo> CheckInInfoDict(List<string> CI_ObjectsSAPKey_p)
        {
            if (CheckInInfoDict_Value == null)
            {
                CheckInInfoDict_Value = new Dictionary<string, CheckInInfo>();
            }

            if (CheckInInfoDict_NeedUpdate == false)
            {
                return CheckInInfoDict_Value;
            }

            CheckInInfoDict_Value.Clear();
            foreach (string objectSAPKey in CI_ObjectsSAPKey_p)
            {
                CheckInInfo ci;
                ci = new CheckInInfo();
                ci.SAPKey = objectSAPKey;
                if (!CheckInInfoDict_Value.ContainsKey(ci.SAPKey))
                {
                    CheckInInfoDict_Value.Add(ci.SAPKey, ci);
                }
            }
            if (TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ObjectMessages_tbl_N, true) == 0) != null)
            {

                GetIDFromObjectMessagesHeaderNames(TABLES.TABLE.Find(x => Operators.CompareString(x.NAME, ObjectMessages_tbl_N, true) == 0).HEADER);
                foreach (KeyValuePair<string, SAP_ObjectMessages> keyValue in ObjectMessagesAsDict())
                {
                    if (!CheckInInfoDict_Value.ContainsKey(keyValue.Key))
                    {
                        // A key found only in the messages gets a CheckInInfo with no SAPKey set.
                        CheckInInfoDict_Value.Add(keyValue.Key, new CheckInInfo());
                    }
                    CheckInInfoDict_Value[keyValue.Key].ObjectMessage = keyValue.Value;
                }

                CheckInInfoDict_NeedUpdate = false;
            }

            if (JobDataObjectsPackage_Obj_lp != null)
            {
                foreach (KeyValuePair<string, CheckInInfo> kv in CheckInInfoDict_Value)
                {
                    try
                    {
                        // Unlike CheckOutInfoDict, object data is matched only when the puid
                        // equals the key ignoring case, without the part-wise
                        // ObjectPuid_SAP_Key_map rule.
                        kv.Value.ObjectData = JobDataObjectsPackage_Obj_lp.ObjectDataSet_Obj.Values.FirstOrDefault((x => Operators.CompareString(x.ObjectPuid, kv.Key, true) == 0));
                    }
                    catch (Exception ex)
                    {
                        Debug_NLog.Debug(ex.Message);
                    }
                }
            }

            return CheckInInfoDict_Value;
        }
        /// <summary>
        /// Each header lookup finds a column by its name text ignoring case and stores that
        /// column's Idx as an integer. When a name is absent, Find returns null and the property
        /// access throws. The throw is swallowed, so that index and every index after it in the
        /// block keep their previous values.
        /// </summary>
        private void GetIDsFromCheckOutHeaderNames(HEADER SAP_Header_Obj_p)
        {
            try
            {
                CO_SAPKey_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "SAPKEY", true) == 0).Idx);
                CO_COPath_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "CHECKOUTPATH", true) == 0).Idx);
                CO_AttrFile_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "ATTRIBUTE_FILE", true) == 0).Idx);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Positions of the SAPKEY and EXISTS columns in DOCUMENT_EXISTENCE, set just before its
        /// rows are read.
        /// </summary>
        private int DE_SAPKey_idx;
        private int DE_Exists_idx;
        private void GetIDsFromDocumentExistenceHeaderNames(HEADER SAP_Header_Obj_p)
        {
            try
            {
                DE_SAPKey_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "SAPKEY", true) == 0).Idx);
                DE_Exists_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "EXISTS", true) == 0).Idx);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Positions of the SAPKEY and CHECKINDATE columns in CHECKINDATES, set just before its
        /// rows are read.
        /// </summary>
        private int CID_SAPKey_idx;
        private int CID_CheckInDate_idx;
        private void GetIDsFromCheckInDatesHeaderNames(HEADER SAP_Header_Obj_p)
        {
            try
            {
                CID_SAPKey_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "SAPKEY", true) == 0).Idx);
                CID_CheckInDate_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "CHECKINDATE", true) == 0).Idx);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Sets the three process message column positions that SAP_ProcessMessage reads from the
        /// table's first row.
        /// </summary>
        private void GetIDFromProcessMessagesHeaderNames(HEADER SAP_Header_Obj_p)
        {
            try
            {
                PM_MessageType_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "MESSAGE_TYPE", true) == 0).Idx);
                PM_MessageKey_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "MESSAGE_KEY", true) == 0).Idx);
                PM_Message_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "MESSAGE", true) == 0).Idx);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Called by ObjectMessagesAsDict and again before the merges in CheckOutInfoDict and
        /// CheckInInfoDict. Repeating it is harmless because it always stores the same positions
        /// for the same header.
        /// </summary>
        private void GetIDFromObjectMessagesHeaderNames(HEADER SAP_Header_Obj_p)
        {
            try
            {
                OM_SAPKey_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "SAPKEY", true) == 0).Idx);
                OM_MessageType_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "MESSAGE_TYPE", true) == 0).Idx);
                OM_MessageKey_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "MESSAGE_KEY", true) == 0).Idx);
                OM_Message_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "MESSAGE", true) == 0).Idx);
            }

            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Names are looked up in the order written. A missing name therefore leaves it and all the
        /// names below it at their earlier positions, and SAPDISAsDict then reads those rows from
        /// the wrong or the first entries.
        /// </summary>
        private void GetIDsFromDocumentDataHeaderNames(HEADER SAP_Header_Obj_p)
        {
            try
            {
                SAPKEY_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "SAPKEY", true) == 0).Idx);

                DOC_NUMBER_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "DOC_NUMBER", true) == 0).Idx);

                DOC_NUMBER_EXTERNAL_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "DOC_NUMBER_EXTERNAL", true) == 0).Idx);

                DOC_PART_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "DOC_PART", true) == 0).Idx);

                DOC_TYPE_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "DOC_TYPE", true) == 0).Idx);

                DOC_VERSION_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "DOC_VERSION", true) == 0).Idx);

                DTYPE_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "DTYPE", true) == 0).Idx);



                USER_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "USER", true) == 0).Idx);

                DESCRIPTION_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "DESCRIPTION", true) == 0).Idx);

                STATUS_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "STATUS", true) == 0).Idx);



                CREATE_DATE_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "CREATE_DATE", true) == 0).Idx);



                CHECKIN_DATE_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "CHECKIN_DATE", true) == 0).Idx);



                STORAGE_CATEGORY_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "STORAGE_CATEGORY", true) == 0).Idx);

                FILENAME_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "FILENAME", true) == 0).Idx);

                // The header column named "TYPE" is stored in FILE_idx, and SAPDISAsDict copies it
                // into SAP_DIS.TYPE.
                FILE_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "TYPE", true) == 0).Idx);



                STR_LEVELS_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "STR_LEVELS", true) == 0).Idx);



                STR_COMP_FIRST_LEVEL_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "STR_COMP_FIRST_LEVEL", true) == 0).Idx);



                STR_COMP_FIRST_LEVEL_UNIQUE_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "STR_COMP_FIRST_LEVEL_UNIQUE", true) == 0).Idx);



                STR_COMP_COMPONENTS_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "STR_COMP_COMPONENTS", true) == 0).Idx);



                STR_COMP_COMPONENTS_UNIQUE_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "STR_COMP_COMPONENTS_UNIQUE", true) == 0).Idx);



                CAD_ENVIRONMENT_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "CAD_ENVIRONMENT", true) == 0).Idx);



                CAD_VERSION_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "CAD_VERSION", true) == 0).Idx);



                CAD_VERSION_EXT_idx =
                    Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => Operators.CompareString(c.Text, "CAD_VERSION_EXT", true) == 0).Idx);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
