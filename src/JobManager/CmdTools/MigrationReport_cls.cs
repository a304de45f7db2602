/*
 * Classes that map a migration report XML document onto the nested chain MigrationReport,
 * Migration, Session, Report and Status for use with XmlSerializer. Each constructor calls its own
 * ResetToDefaultValue, which builds fresh child objects and sets strings to empty, so every link
 * of the chain exists after construction. XmlSerializer creates objects through these
 * parameterless constructors, so values missing from the file keep those defaults. The evaluator
 * can then follow Data.Migration.Session.Report.Status.OperationStatus and get "" for an absent
 * status. Nested elements are matched by property name, attributes by the names given in their
 * attributes.
 */
namespace JobManager.CmdTools
{
    using System.Xml.Serialization;

    /// <summary>
    /// The root element name and namespace must both match the report file; XmlSerializer rejects a
    /// document whose root differs instead of returning an empty report.
    /// </summary>
    [XmlRoot(ElementName = "MigrationReport", Namespace="http://www.plmxml.org/Schemas/ReportXMLSchema")]
    public class MigrationReport
    {
        private Migration _Migration;
        private string _author;
        private string _dateValue;
        private string _schemaVersion;
        private string _time;
        private string _xmlns;

        #region " Constructor etc. "

        /// <summary>
        /// Resetting here keeps a deserialized object non-null down to Status even when the file
        /// leaves out the nested elements.
        /// </summary>
        public MigrationReport()
        {
            ResetToDefaultValue();
        }

        /// <summary>
        /// Sets the properties back to their default values
        /// </summary>
        public void ResetToDefaultValue()
        {
            // The whole subtree is replaced rather than cleared, so a reset drops any Migration
            // read earlier, while other references to the old object keep their values.
            this.Migration = new Migration();

            this.author = "";
            this.dateValue = "";
            this.schemaVersion = "";
            this.time = "";
            this.xmlns = "";
        }

        #endregion " Constructor etc. "

        #region " Properties "

        public Migration Migration
        {
            get
            {
                return _Migration;
            }
            set
            {
                _Migration = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "author")]
        public string author
        {
            get
            {
                return _author;
            }
            set
            {
                _author = value;
            }
        }

        /// <summary>
        /// The XML attribute is named date while the property is dateValue; the property name can
        /// change without affecting reading, but AttributeName must stay date.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="date")]
        public string dateValue
        {
            get
            {
                return _dateValue;
            }
            set
            {
                _dateValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "schemaVersion")]
        public string schemaVersion
        {
            get
            {
                return _schemaVersion;
            }
            set
            {
                _schemaVersion = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "time")]
        public string time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
            }
        }

        /// <summary>
        /// xmlns is not serialized; the root namespace comes from the XmlRoot attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string xmlns
        {
            get
            {
                return _xmlns;
            }
            set
            {
                _xmlns = value;
            }
        }

        #endregion " Properties "
    }


    /// <summary>
    /// Middle link of the chain with no data of its own; it lets the Session element be found under
    /// a Migration element.
    /// </summary>
    public class Migration
    {
        private Session _Session;

        #region " Constructor etc. "

        public Migration()
        {
            ResetToDefaultValue();
        }

        /// <summary>
        /// Sets the properties back to their default values
        /// </summary>
        public void ResetToDefaultValue()
        {
            this.Session = new Session();
        }

        #endregion " Constructor etc. "

        #region " Properties "

        public Session Session
        {
            get
            {
                return _Session;
            }
            set
            {
                _Session = value;
            }
        }

        #endregion " Properties "
    }

    public class Session
    {
        private Report _Report;

        #region " Constructor etc. "

        public Session()
        {
            ResetToDefaultValue();
        }

        /// <summary>
        /// Sets the properties back to their default values
        /// </summary>
        public void ResetToDefaultValue()
        {
            this.Report = new Report();
        }

        #endregion " Constructor etc. "

        #region " Properties "

        public Report Report
        {
            get
            {
                return _Report;
            }
            set
            {
                _Report = value;
            }
        }

        #endregion " Properties "
    }

    /// <summary>
    /// Holds the application attribute and the Status child element that carries the outcome the
    /// evaluator reads.
    /// </summary>
    public class Report
    {
        private string _application;
        private Status _Status;

        #region " Constructor etc. "

        public Report()
        {
            ResetToDefaultValue();
        }

        /// <summary>
        /// Sets the properties back to their default values
        /// </summary>
        public void ResetToDefaultValue()
        {
            this.application = "";
            // Status is recreated so that after a reset OperationStatus reads "" rather than a
            // value left from an earlier report.
            this.Status = new Status();
        }

        #endregion " Constructor etc. "

        #region " Properties "

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="application")]
        public string application
        {
            get
            {
                return _application;
            }
            set
            {
                _application = value;
            }
        }

        public Status Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }

        #endregion " Properties "
    }

    public class Status
    {
        private string _OperationStatus;
        private string _TransitionStatus;

        #region " Constructor etc. "

        public Status()
        {
            ResetToDefaultValue();
        }

        /// <summary>
        /// Sets the properties back to their default values
        /// </summary>
        public void ResetToDefaultValue()
        {
            // The defaults are empty strings, not null; the evaluator treats an empty
            // OperationStatus as unknown and writes Status:UNK.
            this.OperationStatus = "";
            this.TransitionStatus = "";
        }

        #endregion " Constructor etc. "

        #region " Properties "

        /// <summary>
        /// Read from the operationStatus attribute. The evaluator builds Status:&lt;value&gt; from
        /// it, and when the evaluated message contains Status:failure it adds code RPTS-01 for
        /// ProPrt and IdeasPart objects. The exact spelling in the file therefore decides that
        /// outcome.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="operationStatus")]
        public string OperationStatus
        {
            get
            {
                return _OperationStatus;
            }
            set
            {
                _OperationStatus = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "transitionStatus")]
        public string TransitionStatus
        {
            get
            {
                return _TransitionStatus;
            }
            set
            {
                _TransitionStatus = value;
            }
        }

        #endregion " Properties "
    }
}
