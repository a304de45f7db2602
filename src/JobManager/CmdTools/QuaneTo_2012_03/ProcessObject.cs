/*
 * Record for one processed object, serialized with XmlSerializer. BUSID, Name, Revision and Status
 * are written as attributes, while SubAction and the file properties collection are written as
 * child elements. The constructor leaves no member null, and CopyProperties transfers every member
 * from one instance to another.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03
{
    public class ProcessObject
    {
        private string _BUSID;
        private string _Name;
        private string _Revision;
        private ObjectStatus _Status;
        private ProcessSubAction _SubAction;
        private FilePropertiesCollection _FilePropertiesCollection;


        /// <summary>
        /// Empty strings, Unknown status, no sub-action and an empty collection, so a fresh
        /// instance has no null members.
        /// </summary>
        public ProcessObject()
        {
            this.BUSID = string.Empty;
            this.Name = string.Empty;
            this.Revision = string.Empty;
            this.Status = ObjectStatus.Unknown;
            this.SubAction = ProcessSubAction.None;
            this.FilePropertiesCollection = new FilePropertiesCollection();
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string BUSID
        {
            get
            {
                return this._BUSID;
            }
            set
            {
                this._BUSID = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Revision
        {
            get
            {
                return this._Revision;
            }
            set
            {
                this._Revision = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public ObjectStatus Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        public ProcessSubAction SubAction
        {
            get
            {
                return this._SubAction;
            }
            set
            {
                this._SubAction = value;
            }
        }

        public FilePropertiesCollection FilePropertiesCollection
        {
            get
            {
                return this._FilePropertiesCollection;
            }
            set
            {
                this._FilePropertiesCollection = value;
            }
        }

        /// <summary>
        /// Builds a new collection for the target and fills it from the source, so the two objects
        /// do not share one collection instance. A null source collection makes the target's
        /// collection null. Both arguments must be non-null.
        /// </summary>
        public static void CopyProperties(ProcessObject fromProcessObject, ProcessObject toProcessObject)
        {
            toProcessObject.BUSID = fromProcessObject.BUSID;
            toProcessObject.Name = fromProcessObject.Name;
            toProcessObject.Revision = fromProcessObject.Revision;
            toProcessObject.Status = fromProcessObject.Status;
            toProcessObject.SubAction = fromProcessObject.SubAction;
            if (fromProcessObject.FilePropertiesCollection != null)
            {
                toProcessObject.FilePropertiesCollection = new FilePropertiesCollection();
                toProcessObject.FilePropertiesCollection.AddRange(fromProcessObject.FilePropertiesCollection);
            }
            else
            {
                toProcessObject.FilePropertiesCollection = null;
            }
        }
    }
}
