/*
 * Holds the results of SAP document operations: checkout, existence check and check-in results,
 * per-object message collections, a document info record, and classes that map PARAMETERS and
 * TABLES XML payloads. Each result class has an IsEverythingOk property that works out success
 * only from which fields are null. ObjectData and ObjectMessage are marked XmlIgnore, so
 * XmlSerializer leaves them out and only the plain key, path and value fields go to XML.
 * SAP_ObjectMessages collects messages and formats them either as a key list or as numbered lines.
 * The payload classes create their lists in their constructors, so filling or serializing them
 * needs no null checks.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
 


namespace VALSALOR.PlmJobManager.JobServer.SAPPLM
{
    /// <summary>
    /// Result of a checkout; the constructor sets every field to null, so a fresh instance reports
    /// IsEverythingOk false until SAPKey and CheckOutPath are set.
    /// </summary>
    public class CheckOutInfo
    {
        #region Properties
        private string _SAPKey;
        private string _CheckOutPath;
        private string _Attribute_File;
        private ObjectData_cls _ObjectData;
        private SAP_ObjectMessages _ObjectMessage;
        #endregion
        #region Constructors
        public CheckOutInfo()
        {
            SAPKey = null;
            CheckOutPath = null;
            Attribute_File = null;
            ObjectData = null;
            ObjectMessage = null;
        }
        #endregion
        #region Methods
        #endregion
        #region Getters and Setters and Properties

        public string SAPKey
        {
            get { return _SAPKey; }
            set { _SAPKey = value; }
        }
        public string CheckOutPath
        {
            get { return _CheckOutPath; }
            set { _CheckOutPath = value; }
        }
        public string Attribute_File
        {
            get { return _Attribute_File; }
            set { _Attribute_File = value; }
        }

        /// <summary>
        /// Kept out of XML because it is a live object graph rather than a simple value;
        /// IsEverythingOk is also left out, since XmlSerializer writes only read/write public
        /// properties.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ObjectData_cls ObjectData
        {
            get { return _ObjectData; }
            set { _ObjectData = value; }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public SAP_ObjectMessages ObjectMessage
        {
            get { return _ObjectMessage; }
            set { _ObjectMessage = value; }
        }

        /// <summary>
        /// Success means a key and a path were both set and no message object was attached.
        /// </summary>
        public bool IsEverythingOk
        {
            get
            {
                // The single & evaluates all three operands; the result equals that of &&. An
                // attached but empty SAP_ObjectMessages still counts as failure: with SAPKey "K",
                // CheckOutPath "C:\x" and ObjectMessage holding zero messages, this returns false,
                // because only the reference is tested.
                if (SAPKey != null & CheckOutPath != null & ObjectMessage == null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Result of asking whether an object exists; CheckInDate starts at DateTime.MinValue, which
    /// stands for "no date known" until a real value is set.
    /// </summary>
    public class ExistenceInfo
    {
        #region Properties
        private string _SAPKey;
        private bool _Exists;
        private DateTime _CheckInDate;

        #endregion
        #region Constructors

        public ExistenceInfo()
        {
            SAPKey = null;
            Exists = false;
            CheckInDate = DateTime.MinValue;
        }
        #endregion
        #region Methods
        #endregion
        #region Getters and Setters and Properties

        public string SAPKey
        {
            get { return _SAPKey; }
            set { _SAPKey = value; }
        }
        public bool Exists
        {
            get { return _Exists; }
            set { _Exists = value; }
        }
        public DateTime CheckInDate
        {
            get { return _CheckInDate; }
            set { _CheckInDate = value; }
        }
        /// <summary>
        /// Only SAPKey is tested, so an instance with Exists false and a non-null key is still OK;
        /// this reports that the query was answered, not that the object exists.
        /// </summary>
        public bool IsEverythingOk
        {
            get
            {
                if (SAPKey != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
    }


    /// <summary>
    /// Result of a check-in; unlike CheckOutInfo, it needs no key or path to count as successful.
    /// </summary>
    public class CheckInInfo
    {
        #region Properties
        private string _SAPKey;
        private SAP_ObjectMessages _ObjectMessage;
        private ObjectData_cls _ObjectData;
        #endregion
        #region Constructors
        public CheckInInfo()
        {
            SAPKey = null;
            ObjectMessage = null;
            ObjectData = null;
        }
        #endregion
        #region Methods
        #endregion
        #region Getters and Setters and Properties
        public string SAPKey
        {
            get { return _SAPKey; }
            set { _SAPKey = value; }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public SAP_ObjectMessages ObjectMessage
        {
            get { return _ObjectMessage; }
            set { _ObjectMessage = value; }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public ObjectData_cls ObjectData
        {
            get { return _ObjectData; }
            set { _ObjectData = value; }
        }

        /// <summary>
        /// Depends only on ObjectMessage being null, so SAPKey may still be null when this returns
        /// true.
        /// </summary>
        public bool IsEverythingOk
        {
            get
            {
                if (ObjectMessage == null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Plain message record with public fields and no constructor, so every field stays null until
    /// it is assigned.
    /// </summary>
    public class SAP_ProcessMessage
    {
        #region Properties

        public string Message_Type;
        public string Message_Key;
        public string Message;

        #endregion
        #region Constructors
        #endregion
        #region Methods
        #endregion
        #region Getters and Setters and Properties
        #endregion
    }

    /// <summary>
    /// Same shape as SAP_ProcessMessage plus SAPKey, which ties each message to one object when
    /// several are collected in one SAP_ObjectMessages.
    /// </summary>
    public class SAP_ObjectMessage
    {
        #region Properties
        public string SAPKey;
        public string Message_Type;
        public string Message_Key;
        public string Message;
        #endregion
        #region Constructors
        #endregion
        #region Methods
        #endregion
        #region Getters and Setters and Properties
        #endregion
    }

    /// <summary>
    /// Collects the messages for an object; setting an instance of this on a result class's
    /// ObjectMessage is enough to make that result's IsEverythingOk false where it is checked.
    /// </summary>
    public class SAP_ObjectMessages
    {
        #region Properties

        /// <summary>
        /// Public and reassignable; the constructor creates it, but code that sets it to null
        /// breaks ResMsg, ResMsgExtendet and ResetToDefaultValues.
        /// </summary>
        public List<SAP_ObjectMessage> MessageList;

        #endregion
        #region Constructors
        public SAP_ObjectMessages()
        {
            MessageList = new List<SAP_ObjectMessage>();
        }

        /// <summary>
        /// Empties the existing list instead of replacing it, so any caller holding a reference to
        /// MessageList sees the cleared list.
        /// </summary>
        public void ResetToDefaultValues()
        {
            MessageList.Clear();
        }

        #endregion
        #region Methods
        #endregion
        #region Getters and Setters and Properties

        /// <summary>
        /// Builds a comma-separated string from the message keys by passing the accumulated string,
        /// each key and "," to JF_ToolsString.StringAddIfNotContained in list order; an empty list
        /// gives "".
        /// </summary>
        public string ResMsg
        {
            get
            {
                string MsgRes = "";
                foreach (var Msg in MessageList)
                {
                    // Reading this getter changes the stored messages: any null Message_Key is
                    // replaced with "ERR" in the list itself, not only in the output.
                    if (Msg.Message_Key == null)
                    {
                        Msg.Message_Key = "ERR";
                    }
                    MsgRes = JF_ToolsString.StringAddIfNotContained(MsgRes, Msg.Message_Key, ",");
                }
                return MsgRes;
            }
        }

        /// <summary>
        /// Gives one bracketed entry per message, numbered against the total. With two messages the
        /// text is "[No:1/2 Key:E1 Type:E #Msg:'a']", a line break, then "[No:2/2 Key:ERR Type:W
        /// #Msg:'b']" if the second key was null. An empty list gives an empty builder. A new
        /// builder is created on each read.
        /// </summary>
        public System.Text.StringBuilder ResMsgExtendet
        {
            get
            {
                System.Text.StringBuilder ResMsg = new System.Text.StringBuilder();
                int i = 0;
                foreach (var Msg in MessageList)
                {
                    i += 1;
                    // Like ResMsg, this writes "ERR" back into the stored message when its key is
                    // null.
                    if (Msg.Message_Key == null)
                    {
                        Msg.Message_Key = "ERR";
                    }
                    SAP_ObjectMessage MsgObj = Msg;
                    ResMsg.Append(string.Format("[No:{0}/{1} Key:{2} Type:{3} #Msg:'{4}']", i, MessageList.Count, MsgObj.Message_Key, MsgObj.Message_Type, MsgObj.Message));

                    // Adds a line break only between entries, so the text ends without a trailing
                    // newline.
                    if (i < MessageList.Count)
                    {
                        ResMsg.AppendLine();
                    }
                    MsgObj = null;
                }
                return ResMsg;
            }
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Returns the short key list from ResMsg, not the numbered form from ResMsgExtendet.
        /// </summary>
        public override string ToString()
        {
            return this.ResMsg.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Document info record. Every data field is typed object and starts as an empty string, so
    /// consumers see "" rather than null until a value is set. ObjectData and ObjectMessage start
    /// as null.
    /// </summary>
    public class SAP_DIS
    {
        #region Properties
        private object _SAPKey;
        private object _DOC_NUMBER;
        private object _DOC_NUMBER_EXTERNAL;
        private object _DOC_PART;
        private object _DOC_TYPE;
        private object _DOC_VERSION;
        private object _DTYPE;
        private object _USER;
        private object _DESCRIPTION;
        private object _STATUS;
        private object _CREATE_DATE;
        private object _CHECKIN_DATE;
        private object _STORAGE_CATEGORY;
        private object _FILENAME;
        private object _TYPE;
        private object _LEVELS;
        private object _COMP_FIRST_LEVEL;
        private object _COMP_FIRST_LEVEL_UNIQUE;
        private object _COMP_COMPONENTS;
        private object _COMP_COMPONENTS_UNIQUE;
        private object _CAD_ENVIRONMENT;
        private object _CAD_VERSION;
        private object _CAD_VERSION_EXT;
        private ObjectData_cls _ObjectData;
        private SAP_ObjectMessages _ObjectMessage;
        #endregion
        #region Constructors
        /// <summary>
        /// Sets the two linked objects to null and the rest to "", so a new record has no messages
        /// attached and ObjectName yields only separators.
        /// </summary>
        public SAP_DIS()
        {
            ObjectData = null;
            ObjectMessage = null;
            SAPKey = "";
            DOC_NUMBER = "";
            DOC_NUMBER_EXTERNAL = "";
            DOC_PART = "";
            DOC_TYPE = "";
            DOC_VERSION = "";
            DTYPE = "";
            USER = "";
            DESCRIPTION = "";
            STATUS = "";
            CREATE_DATE = "";
            CHECKIN_DATE = "";
            STORAGE_CATEGORY = "";
            FILENAME = "";
            TYPE = "";
            LEVELS = "";
            COMP_FIRST_LEVEL = "";
            COMP_FIRST_LEVEL_UNIQUE = "";
            COMP_COMPONENTS = "";
            COMP_COMPONENTS_UNIQUE = "";
            CAD_ENVIRONMENT = "";
            CAD_VERSION = "";
            CAD_VERSION_EXT = "";
        }
        #endregion
        #region Methods


        #endregion
        #region Getters and Setters and Properties
        public object SAPKey
        {
            get { return _SAPKey; }
            set { _SAPKey = value; }
        }
        public object DOC_NUMBER
        {
            get { return _DOC_NUMBER; }
            set { _DOC_NUMBER = value; }
        }

        public object DOC_NUMBER_EXTERNAL
        {
            get { return _DOC_NUMBER_EXTERNAL; }
            set { _DOC_NUMBER_EXTERNAL = value; }
        }
        public object DOC_PART
        {
            get { return _DOC_PART; }
            set { _DOC_PART = value; }
        }
        public object DOC_TYPE
        {
            get { return _DOC_TYPE; }
            set { _DOC_TYPE = value; }
        }
        public object DOC_VERSION
        {
            get { return _DOC_VERSION; }
            set { _DOC_VERSION = value; }
        }
        public object DTYPE
        {
            get { return _DTYPE; }
            set { _DTYPE = value; }
        }
        public object USER
        {
            get { return _USER; }
            set { _USER = value; }
        }
        public object DESCRIPTION
        {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }
        public object STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        public object CREATE_DATE
        {
            get { return _CREATE_DATE; }
            set { _CREATE_DATE = value; }
        }
        public object CHECKIN_DATE
        {
            get { return _CHECKIN_DATE; }
            set { _CHECKIN_DATE = value; }
        }
        public object STORAGE_CATEGORY
        {
            get { return _STORAGE_CATEGORY; }
            set { _STORAGE_CATEGORY = value; }
        }
        public object FILENAME
        {
            get { return _FILENAME; }
            set { _FILENAME = value; }
        }
        public object TYPE
        {
            get { return _TYPE; }
            set { _TYPE = value; }
        }
        public object LEVELS
        {
            get { return _LEVELS; }
            set { _LEVELS = value; }
        }
        public object COMP_FIRST_LEVEL
        {
            get { return _COMP_FIRST_LEVEL; }
            set { _COMP_FIRST_LEVEL = value; }
        }
        public object COMP_FIRST_LEVEL_UNIQUE
        {
            get { return _COMP_FIRST_LEVEL_UNIQUE; }
            set { _COMP_FIRST_LEVEL_UNIQUE = value; }
        }
        public object COMP_COMPONENTS
        {
            get { return _COMP_COMPONENTS; }
            set { _COMP_COMPONENTS = value; }
        }
        public object COMP_COMPONENTS_UNIQUE
        {
            get { return _COMP_COMPONENTS_UNIQUE; }
            set { _COMP_COMPONENTS_UNIQUE = value; }
        }
        public object CAD_ENVIRONMENT
        {
            get { return _CAD_ENVIRONMENT; }
            set { _CAD_ENVIRONMENT = value; }
        }
        public object CAD_VERSION
        {
            get { return _CAD_VERSION; }
            set { _CAD_VERSION = value; }
        }
        public object CAD_VERSION_EXT
        {
            get { return _CAD_VERSION_EXT; }
            set { _CAD_VERSION_EXT = value; }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public ObjectData_cls ObjectData
        {
            get { return _ObjectData; }
            set { _ObjectData = value; }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public SAP_ObjectMessages ObjectMessage
        {
            get { return _ObjectMessage; }
            set { _ObjectMessage = value; }
        }

        /// <summary>
        /// Joins number, type, part and version with underscores in that order. For example, "100",
        /// "DRW", "000" and "00" give "100_DRW_000_00", and a fresh instance gives "___". A null
        /// field is formatted as empty text.
        /// </summary>
        public string ObjectName
        {
            get { return string.Format("{0}_{1}_{2}_{3}", DOC_NUMBER, DOC_TYPE, DOC_PART, DOC_VERSION); }
        }

        #endregion
    }


    #region AddInfo


    /// <summary>
    /// Root of a parameter list. Because the list uses XmlElement instead of XmlArray, the
    /// PARAMETER elements sit directly under PARAMETERS with no extra wrapper element.
    /// </summary>
    [XmlRoot(ElementName = "PARAMETERS")]

    public class PARAMETERS
    {
        /// <summary>
        /// Creates an empty list so callers can add parameters at once, and so an instance with no
        /// parameters still serializes as an empty PARAMETERS element.
        /// </summary>
        public PARAMETERS()
        {
            this.PARAMETER = new List<PARAMETER>();
        }
        private List<PARAMETER> _PARAMETER;

        [XmlElement(ElementName = "PARAMETER")]
        public List<PARAMETER> PARAMETER
        {
            get { return _PARAMETER; }
            set { _PARAMETER = value; }
        }
    }

    /// <summary>
    /// One name/value pair, written as NAME and VALUE child elements; both stay null until
    /// assigned.
    /// </summary>
    [XmlRoot(ElementName = "PARAMETER")]

    public class PARAMETER
    {
        private string _NAME;
        private string _VALUE;
        [XmlElement(ElementName = "NAME")]
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        [XmlElement(ElementName = "VALUE")]
        public string VALUE
        {
            get { return _VALUE; }
            set { _VALUE = value; }
        }
    }

    /// <summary>
    /// Root holding any number of TABLE elements directly beneath it; the list is created here, as
    /// in PARAMETERS.
    /// </summary>
    [XmlRoot(ElementName = "TABLES")]

    public class TABLES
    {
        [XmlElement(ElementName = "TABLE")]
        public List<TABLE> TABLE { get; set; }
        public TABLES()
        {
            this.TABLE = new List<TABLE>();
        }
    }

    /// <summary>
    /// A named table made of a HEADER, which lists column names, and ROWS, which holds the data
    /// rows.
    /// </summary>
    [XmlRoot(ElementName = "TABLE")]

    public class TABLE
    {
        private string _NAME;
        private HEADER _HEADER;
        private ROWS _ROWS;
        [XmlElement(ElementName = "NAME")]
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        [XmlElement(ElementName = "HEADER")]
        public HEADER HEADER
        {
            get { return _HEADER; }
            set { _HEADER = value; }
        }
        [XmlElement(ElementName = "ROWS")]
        public ROWS ROWS
        {
            get { return _ROWS; }
            set { _ROWS = value; }
        }
        /// <summary>
        /// Creates HEADER and ROWS up front, so an empty table still has both child objects and
        /// code can add columns or rows without null checks.
        /// </summary>
        public TABLE()
        {
            this.HEADER = new HEADER();
            this.ROWS = new ROWS();
        }
    }

    /// <summary>
    /// Column list of a table; each NAME child carries its own idx attribute.
    /// </summary>
    [XmlRoot(ElementName = "HEADER")]

    public class HEADER
    {
        private List<NAME> _NAME;

        [XmlElement(ElementName = "NAME")]
        public List<NAME> NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }

        public HEADER()
        {
            this.NAME = new List<NAME>();
        }
    }

    /// <summary>
    /// A column name: idx is written as an XML attribute and Text as the element's inner text, for
    /// example &lt;NAME idx="1"&gt;DOC_NUMBER&lt;/NAME&gt;.
    /// </summary>
    [XmlRoot(ElementName = "NAME")]

    public class NAME
    {
        /// <summary>
        /// The idx value is kept as a string and never parsed as a number here, so its format is
        /// whatever the XML contains.
        /// </summary>
        private string _Idx;
        private string _Text;
        [XmlAttribute(AttributeName = "idx")]
        public string Idx
        {
            get { return _Idx; }
            set { _Idx = value; }
        }
        [XmlText]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }

    /// <summary>
    /// Row container; each ROW element maps to the class SAPDIS, which is a separate type from
    /// SAP_DIS above.
    /// </summary>
    [XmlRoot(ElementName = "ROWS")]

    public class ROWS
    {
        private List<SAPDIS> _SAPDIS;
        [XmlElement(ElementName = "ROW")]
        public List<SAPDIS> SAPDIS
        {
            get { return _SAPDIS; }
            set { _SAPDIS = value; }
        }
        public ROWS()
        {
            this.SAPDIS = new List<SAPDIS>();
        }
    }

    /// <summary>
    /// One data row, holding a list of VALUE cells in document order.
    /// </summary>
    [XmlRoot(ElementName = "ROW")]
    public class SAPDIS
    {
        private List<VALUE> _VALUE;
        [XmlElement(ElementName = "VALUE")]
        public List<VALUE> VALUE
        {
            get { return _VALUE; }
            set { _VALUE = value; }
        }
        public SAPDIS()
        {
            this.VALUE = new List<VALUE>();
        }
    }

    /// <summary>
    /// One cell of a row; like NAME, idx is an attribute and Text is the element content, for
    /// example &lt;VALUE idx="1"&gt;100&lt;/VALUE&gt;.
    /// </summary>
    [XmlRoot(ElementName = "VALUE")]

    public class VALUE
    {
        private string _Idx;
        private string _Text;
        [XmlAttribute(AttributeName = "idx")]
        public string Idx
        {
            get { return _Idx; }
            set { _Idx = value; }
        }
        [XmlText]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }
    #endregion
}
