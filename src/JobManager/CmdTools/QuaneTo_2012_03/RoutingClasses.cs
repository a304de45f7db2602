/*
 * Defines the XML-serialisable data for three kinds of package: an import package of objects with
 * file, CAD and site details, and processing and processed packages of top-level objects, each of
 * which carries a list of extra child objects. Processing and processed top-level objects are
 * converted into each other by static factories. Each factory first copies the shared base
 * properties through ProcessObject.CopyProperties, then copies the top-level fields, then converts
 * each child in turn. Processed objects add a Messages list tagged with a severity. Messages can
 * be filtered by severity, counted and joined into text, and a top-level object can gather its own
 * messages together with those of its children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;
using VALSALOR.Tools;

namespace JobManager.CmdTools.QuaneTo_2012_03
{
	/// <summary>
	/// When written by XmlSerializer, members marked XmlAttribute become attributes of the object's
	/// element, and the rest (OwningSites, FileProperties, Messages and so on) become child
	/// elements.
	/// </summary>
	public class ImportObject
	{
		
		private string _BUSID;
		
		private string _Name;
		
		private string _UgMasterName;
		
		private string _UgMasterRevision;
		
		private ObjectStatus _Status;
		
		private string _Description;
		
		private string _FromSite;
		
		private string[] _OwningSites;
		
		private ObjectType _ObjectType;
		
		private UgMasterProperties _UgMasterProperties;
		
		private string _ObjectGroup;
		
		private DateTime _LastCheckinDate;
		
		private string _CADVersion;
		
		private FileProperties _FileProperties;
		
		private Messages _Messages;
		
		/// <summary>
		/// The three nested objects are created up front so callers can add to them at once;
		/// OwningSites and the string fields stay null until they are set or deserialized.
		/// </summary>
		public ImportObject()
		{
			this.UgMasterProperties = new UgMasterProperties();
			this.FileProperties = new FileProperties();
			this.Messages = new Messages();
		}
		
		[XmlAttribute()]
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
		
		[XmlAttribute()]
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
		
		[XmlAttribute()]
		public string UgMasterName
		{
			get
			{
				return this._UgMasterName;
			}
			set
			{
				this._UgMasterName = value;
			}
		}
		
		[XmlAttribute()]
		public string UgMasterRevision
		{
			get
			{
				return this._UgMasterRevision;
			}
			set
			{
				this._UgMasterRevision = value;
			}
		}
		
		[XmlAttribute()]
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
		
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				this._Description = value;
			}
		}
		
		public string FromSite
		{
			get
			{
				return this._FromSite;
			}
			set
			{
				this._FromSite = value;
			}
		}
		
		public string[] OwningSites
		{
			get
			{
				return this._OwningSites;
			}
			set
			{
				this._OwningSites = value;
			}
		}
		
		/// <summary>
		/// Sorts the site names with the default string comparer, then joins them, using "#" when
		/// no separator is given; for example {"B","A"} gives "A#B", and an empty array gives "".
		/// OwningSites must already be set, because the constructor does not create it.
		/// </summary>
		public string OwningSitesFormattedGet(string seperatedBy = null)
		{
		    if (seperatedBy == null) { seperatedBy = "#";  }
		    return string.Join(seperatedBy, this.OwningSites.OrderBy(os => os).Select(os => os).ToArray());
		}
		
		public ObjectType ObjectType
		{
			get
			{
				return this._ObjectType;
			}
			set
			{
				this._ObjectType = value;
			}
		}
		
		public UgMasterProperties UgMasterProperties
		{
			get
			{
				return this._UgMasterProperties;
			}
			set
			{
				this._UgMasterProperties = value;
			}
		}
		
		public string ObjectGroup
		{
			get
			{
				return this._ObjectGroup;
			}
			set
			{
				this._ObjectGroup = value;
			}
		}
		
		public DateTime LastCheckinDate
		{
			get
			{
				return this._LastCheckinDate;
			}
			set
			{
				this._LastCheckinDate = value;
			}
		}
		
		public string CADVersion
		{
			get
			{
				return this._CADVersion;
			}
			set
			{
				this._CADVersion = value;
			}
		}
		
		public FileProperties FileProperties
		{
			get
			{
				return this._FileProperties;
			}
			set
			{
				this._FileProperties = value;
			}
		}
		
		public Messages Messages
		{
			get
			{
				return this._Messages;
			}
			set
			{
				this._Messages = value;
			}
		}
		
		/// <summary>
		/// The query is deferred, so messages added after the call still appear when the result is
		/// enumerated; Messages must not be null.
		/// </summary>
		public IEnumerable<Message> GetMessages(Severity severity)
		{
		    return this.Messages.Where(msg => msg.Severity == severity).Select(msg => msg);
		}
	}
	
	
	
	
	/// <summary>
	/// A value type, so assigning it between objects copies both fields; the top-level constructors
	/// start it with an empty name and Guid.Empty rather than a null CliName.
	/// </summary>
	public struct JobServerIds
	{
		
		[XmlAttribute()]
		public string CliName;
		
		[XmlAttribute()]
		public Guid DatabaseId;
		
		public static JobServerIds GetFrom(string cliName, Guid databaseId)
		{
		        return new JobServerIds() { CliName = cliName, DatabaseId = databaseId };
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// A value type whose default has Update false and XmlDPNE null, while UpdateWith always sets
	/// Update to true.
	/// </summary>
	public struct ObjectAttributes
	{
		
		[XmlAttribute()]
		public bool Update;
		
		[XmlAttribute()]
		public string XmlDPNE;
		
		public static ObjectAttributes UpdateWith(string xmlDPNE)
		{
		        return new ObjectAttributes() { Update = true, XmlDPNE = xmlDPNE };
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// SizeBytes is 0 and both strings are null until they are filled in.
	/// </summary>
	public class FileProperties
	{
		
		[XmlAttribute()]
		public long SizeBytes;
		
		[XmlAttribute()]
		public string HashCode;
		
		[XmlAttribute()]
		public string FileDPNE;
	}
	
	
	
	
	public class ImportObjectsPackage : XmlSerializableObject<ImportObjectsPackage>
	{
		
		private string _BatchResumeId;
		
		private List<ImportObject> _Objects;
		
		public ImportObjectsPackage()
		{
			this.Objects = new List<ImportObject>();
		}
		
		[XmlAttribute()]
		public string BatchResumeId
		{
			get
			{
				return this._BatchResumeId;
			}
			set
			{
				this._BatchResumeId = value;
			}
		}
		
		public List<ImportObject> Objects
		{
			get
			{
				return this._Objects;
			}
			set
			{
				this._Objects = value;
			}
		}
		
		/// <summary>
		/// Forwards to the XmlSerializableObject base helper so callers get a typed package from a
		/// file path.
		/// </summary>
		public static ImportObjectsPackage DeserializeFrom(string xmlFileDPNE)
		{
			return XmlSerializableObject<ImportObjectsPackage>.DeserializeFrom(xmlFileDPNE);
		}
	}
	
	
	
	
	public class Message
	{
		
		[XmlAttribute()]
		public Severity Severity;
		
		[XmlAttribute()]
		public string Text;
		
		/// <summary>
		/// The enum formats as its name, so a warning with text "disk full" renders as "Warning:
		/// disk full".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}: {1}", this.Severity, this.Text);
		}

		/// <summary>
		/// These factories build the same shape as Messages.AddMessage, with the severity fixed.
		/// </summary>
		public static Message Info(string text)
		{
			return new Message() { Severity = Severity.Info, Text = text };
		}

		public static Message Warning(string text)
		{
			return new Message() { Severity = Severity.Warning, Text = text };
		}

		public static Message Error(string text)
		{
			return new Message() { Severity = Severity.Error, Text = text };
		}
	}
	
	
	
	
	/// <summary>
	/// Derives from List&lt;Message&gt;, so XmlSerializer writes it as a sequence of Message
	/// elements and every List member is available.
	/// </summary>
	public class Messages : List<Message>
	{
	    public void AddInfoMessage(string text) { this.AddMessage(Severity.Info, text); }

	    public void AddWarningMessage(string text) { this.AddMessage(Severity.Warning, text); }

	    public void AddErrorMessage(string text) { this.AddMessage(Severity.Error, text); }

	    public void AddMessage(Severity severity, string text)
	    {
	        this.Add(new Message() { Severity = severity, Text = text });
	    }

	    public IEnumerable<Message> GetMessages() { return this; }

	    /// <summary>
	    /// Each severity helper filters the whole list again on every call, and each count
	    /// enumerates it again, so results always match the list's current contents.
	    /// </summary>
	    public IEnumerable<Message> GetMessages(Severity severity) { return this.GetMessages().Where(msg => msg.Severity == severity).Select(msg => msg); }

	    public IEnumerable<Message> GetInfoMessages() { return this.GetMessages(Severity.Info); }

	    public IEnumerable<Message> GetWarningMessages() { return this.GetMessages(Severity.Warning); }

	    public IEnumerable<Message> GetErrorMessages() { return this.GetMessages(Severity.Error); }

	    public int GetMessageCount(Severity severity) { return this.GetMessages(severity).Count(); }

	    public int GetInfoMessageCount() { return this.GetMessageCount(Severity.Info); }

	    public int GetWarningMessageCount() { return this.GetMessageCount(Severity.Warning); }

	    public int GetErrorMessageCount() { return this.GetMessageCount(Severity.Error); }
	
	    /// <summary>
	    /// Static, so it is called as Messages.ToString(someMessages); it accepts any sequence, for
	    /// example the filtered or combined results of the GetMessages methods. A null separator
	    /// falls back to Environment.NewLine, so an info "a" and an error "b" give "Info: a", a
	    /// newline, then "Error: b". An empty sequence gives "".
	    /// </summary>
	    public static string ToString(IEnumerable<Message> messages, string separator = null)
	    {
	        StringBuilder sb = new StringBuilder();
	
	        separator = separator ?? Environment.NewLine;
	
	        foreach (Message msg in messages)
	        {
	            // The separator goes before every message except the first. Message.ToString
	            // always contains ": ", so the builder is never empty after the first append.
	            if (sb.Length > 0)
	            {
	                sb.Append(separator);
	            }
	
	            sb.Append(msg);
	        }
	
	        return sb.ToString();
	    }
	}
	
	
	
	
	public class FilePropertiesCollection : List<FileProperties>
	{
	}
	
	
	
	
	public class ProcessedToplevelObject : ProcessedObject
	{
		
		private JobServerIds _JobServerIds;
		
		private UgMasterProperties _UgMasterProperties;
		
		private ObjectAttributes _ObjectAttributes;
		
		private List<ProcessedObject> _AdditionalProcessedObjects;
		
		/// <summary>
		/// Unlike ProcessingToplevelObject, ObjectAttributes is left at its default (Update false);
		/// only FromProcessingToplevelObject replaces it.
		/// </summary>
		public ProcessedToplevelObject()
		{
			this.JobServerIds = JobServerIds.GetFrom(string.Empty, Guid.Empty);
			this.UgMasterProperties = new UgMasterProperties();
			this.AdditionalProcessedObjects = new List<ProcessedObject>();
		}
		
		public JobServerIds JobServerIds
		{
			get
			{
				return this._JobServerIds;
			}
			set
			{
				this._JobServerIds = value;
			}
		}
		
		public UgMasterProperties UgMasterProperties
		{
			get
			{
				return this._UgMasterProperties;
			}
			set
			{
				this._UgMasterProperties = value;
			}
		}
		
		public ObjectAttributes ObjectAttributes
		{
			get
			{
				return this._ObjectAttributes;
			}
			set
			{
				this._ObjectAttributes = value;
			}
		}
		
		public List<ProcessedObject> AdditionalProcessedObjects
		{
			get
			{
				return this._AdditionalProcessedObjects;
			}
			set
			{
				this._AdditionalProcessedObjects = value;
			}
		}
		
		/// <summary>
		/// FromProcessingObject gives a new instance whose Messages list is empty, because a
		/// processing object has no messages to carry over. Each child becomes a new
		/// ProcessedObject, also with empty messages. If the source child list is null, the target
		/// keeps its empty list rather than becoming null.
		/// </summary>
		public static ProcessedToplevelObject FromProcessingToplevelObject(ProcessingToplevelObject processingToplevelObject)
		{
		    ProcessedToplevelObject processedToplevelObject = FromProcessingObject(processingToplevelObject);
		    // ObjectAttributes is copied across, keeping the update flag and path.
		    processedToplevelObject.ObjectAttributes = processingToplevelObject.ObjectAttributes;
		    processedToplevelObject.JobServerIds = processingToplevelObject.JobServerIds;
		    processedToplevelObject.UgMasterProperties = processingToplevelObject.UgMasterProperties;
		
		    if (processingToplevelObject.AdditionalProcessingObjects != null)
		    {
		        foreach (ProcessingObject pObj in processingToplevelObject.AdditionalProcessingObjects)
		        {
		            processedToplevelObject.AdditionalProcessedObjects.Add(ProcessedObject.FromProcessingObject(pObj));
		        }
		    }
		
		    return processedToplevelObject;
		}
		
		/// <summary>
		/// Only what ProcessObject.CopyProperties copies is taken over; the top-level fields keep
		/// their constructor defaults until the caller sets them.
		/// </summary>
		public static ProcessedToplevelObject FromProcessingObject(ProcessingObject processingObject)
		{
		    ProcessedToplevelObject processedToplevelObject = new ProcessedToplevelObject();
		    ProcessObject.CopyProperties(processingObject, processedToplevelObject);
		    return processedToplevelObject;
		}
		
		/// <summary>
		/// Uses ProcessedObject.CopyProperties, so messages come across in a new list;
		/// JobServerIds, ObjectAttributes, UgMasterProperties and children are not copied.
		/// </summary>
		public static ProcessedToplevelObject FromProcessedObject(ProcessedObject processedObject)
		{
		    ProcessedToplevelObject processedToplevelObject = new ProcessedToplevelObject();
		    ProcessedObject.CopyProperties(processedObject, processedToplevelObject);
		    return processedToplevelObject;
		}
		
		/// <summary>
		/// The top-level object comes first, followed by the children in list order, and this order
		/// fixes the order of GetMessages.
		/// </summary>
		private IEnumerable<ProcessedObject> GetProcessedObjects()
		{
		    List<ProcessedObject> processedObjects = new List<ProcessedObject>();
		
		    processedObjects.Add(this);
		    processedObjects.AddRange(this.AdditionalProcessedObjects);
		
		    return processedObjects;
		}
		
		/// <summary>
		/// Every object's Messages must be non-null here; the constructors ensure this, but
		/// ProcessedObject.CopyProperties sets it to null when the source list is null.
		/// </summary>
		public IEnumerable<Message> GetMessages()
		{
		    return this.GetProcessedObjects().SelectMany(pObjDetails => pObjDetails.Messages, (pObjDetails, msg) => msg);
		}
		
		public IEnumerable<Message> GetMessages(Severity severity)
		{
		    return this.GetMessages().Where(msg => msg.Severity == severity).Select(msg => msg);
		}
	}
	
	
	
	
	public class ProcessedObject : ProcessObject
	{
		
		private Messages _Messages;
		
		public ProcessedObject()
		{
			this.Messages = new Messages();
		}
		
		public Messages Messages
		{
			get
			{
				return this._Messages;
			}
			set
			{
				this._Messages = value;
			}
		}
		
		public static ProcessedObject FromProcessingObject(ProcessingObject processingObject)
		{
		    ProcessedObject processedObject = new ProcessedObject();
		    ProcessObject.CopyProperties(processingObject, processedObject);
		    return processedObject;
		}
		
		/// <summary>
		/// A new Messages list is built so that adding to the copy leaves the source list
		/// unchanged. The Message instances themselves are shared, since AddRange copies
		/// references. A null source list gives a null target list.
		/// </summary>
		public static void CopyProperties(ProcessedObject fromProcessedObject, ProcessedObject toProcessedObject)
		{
		    ProcessObject.CopyProperties(fromProcessedObject, toProcessedObject);
		
		    if (fromProcessedObject.Messages != null)
		    {
		        toProcessedObject.Messages = new Messages();
		        toProcessedObject.Messages.AddRange(fromProcessedObject.Messages);
		    }
		    else
		    {
		        toProcessedObject.Messages = null;
		    }
		}
	}
	
	
	
	
	public class ProcessedObjectsPackage : XmlSerializableObject<ProcessedObjectsPackage>
	{
		
		private List<ProcessedToplevelObject> _ToplevelObjects;
		
		public ProcessedObjectsPackage()
		{
			this.ToplevelObjects = new List<ProcessedToplevelObject>();
		}
		
		public List<ProcessedToplevelObject> ToplevelObjects
		{
			get
			{
				return this._ToplevelObjects;
			}
			set
			{
				this._ToplevelObjects = value;
			}
		}
		
		public static ProcessedObjectsPackage DeserializeFrom(string xmlFileDPNE)
		{
		    // Unlike the other two packages, this one is read through
		    // JF_ObjectSerialization_cls.ReadFromXML_DPNE instead of the XmlSerializableObject
		    // base helper.
		    return new VALSALOR.Tools.JF_ObjectSerialization_cls().ReadFromXML_DPNE<ProcessedObjectsPackage>(xmlFileDPNE, null);
		}
	}
	
	
	
	
	/// <summary>
	/// Has no Messages, so converting a processed object to this type drops its messages.
	/// </summary>
	public class ProcessingObject : ProcessObject
	{
		public ProcessingObject()
		{
		}
		
		public static ProcessingObject FromProcessedObject(ProcessedObject processedObject)
		{
		    ProcessingObject processingObject = new ProcessingObject();
		    ProcessObject.CopyProperties(processedObject, processingObject);
		    return processingObject;
		}
		
		/// <summary>
		/// Only forwards to the base copy, since this type adds no fields of its own.
		/// </summary>
		public static void CopyProperties(ProcessingObject fromProcessingObject, ProcessingObject toProcessingObject)
		{
		    ProcessObject.CopyProperties(fromProcessingObject, toProcessingObject);
		}
	}
	
	
	
	
	public class ProcessingObjectsPackage : XmlSerializableObject<ProcessingObjectsPackage>
	{
		
		private List<ProcessingToplevelObject> _ToplevelObjects;
		
		public ProcessingObjectsPackage()
		{
			this.ToplevelObjects = new List<ProcessingToplevelObject>();
		}
		
		public List<ProcessingToplevelObject> ToplevelObjects
		{
			get
			{
				return this._ToplevelObjects;
			}
			set
			{
				this._ToplevelObjects = value;
			}
		}
		
		public static ProcessingObjectsPackage DeserializeFrom(string xmlFileDPNE)
		{
			// Forwards to the XmlSerializableObject base helper, as ImportObjectsPackage does.
			return XmlSerializableObject<ProcessingObjectsPackage>.DeserializeFrom(xmlFileDPNE);
		}
	}
	
	
	
	
	public class ProcessingToplevelObject : ProcessingObject
	{
		
		private JobServerIds _JobServerIds;
		
		private UgMasterProperties _UgMasterProperties;
		
		private ObjectAttributes _ObjectAttributes;
		
		private List<ProcessingObject> _AdditionalProcessingObjects;
		
		public ProcessingToplevelObject()
		{
			// ObjectAttributes starts as UpdateWith(null), with Update true and a null XmlDPNE,
			// unlike the processed type, whose default has Update false.
			this.JobServerIds = JobServerIds.GetFrom(string.Empty, Guid.Empty);
			this.UgMasterProperties = new UgMasterProperties();
			this.ObjectAttributes = ObjectAttributes.UpdateWith(null);
			this.AdditionalProcessingObjects = new List<ProcessingObject>();
		}
		
		public JobServerIds JobServerIds
		{
			get
			{
				return this._JobServerIds;
			}
			set
			{
				this._JobServerIds = value;
			}
		}
		
		public UgMasterProperties UgMasterProperties
		{
			get
			{
				return this._UgMasterProperties;
			}
			set
			{
				this._UgMasterProperties = value;
			}
		}
		
		public ObjectAttributes ObjectAttributes
		{
			get
			{
				return this._ObjectAttributes;
			}
			set
			{
				this._ObjectAttributes = value;
			}
		}
		
		public List<ProcessingObject> AdditionalProcessingObjects
		{
			get
			{
				return this._AdditionalProcessingObjects;
			}
			set
			{
				this._AdditionalProcessingObjects = value;
			}
		}
		
		/// <summary>
		/// The reverse of ProcessedToplevelObject.FromProcessingToplevelObject: messages on the
		/// top-level object and on every child are dropped, because processing objects have no
		/// Messages. A null child list in the source leaves the target's empty list in place.
		/// </summary>
		public static ProcessingToplevelObject FromProcessedToplevelObject(ProcessedToplevelObject processedToplevelObject)
		{
		    ProcessingToplevelObject processingToplevelObject = FromProcessedObject(processedToplevelObject);
		    // ObjectAttributes is copied, keeping the update flag and path.
		    processingToplevelObject.ObjectAttributes = processedToplevelObject.ObjectAttributes;
		    processingToplevelObject.JobServerIds = processedToplevelObject.JobServerIds;
		    processingToplevelObject.UgMasterProperties = processedToplevelObject.UgMasterProperties;
		
		    if (processedToplevelObject.AdditionalProcessedObjects != null)
		    {
		        foreach (ProcessedObject pObj in processedToplevelObject.AdditionalProcessedObjects)
		        {
		            processingToplevelObject.AdditionalProcessingObjects.Add(ProcessingObject.FromProcessedObject(pObj));
		        }
		    }
		
		    return processingToplevelObject;
		}
		
		/// <summary>
		/// Copies the base properties only; JobServerIds and UgMasterProperties keep their
		/// constructor values, and ObjectAttributes keeps UpdateWith(null), unless the caller
		/// overwrites them.
		/// </summary>
		public static ProcessingToplevelObject FromProcessedObject(ProcessedObject processedObject)
		{
		    ProcessingToplevelObject processingToplevelObject = new ProcessingToplevelObject();
		    ProcessObject.CopyProperties(processedObject, processingToplevelObject);
		    return processingToplevelObject;
		}
	}
}
