using System;
using System.Collections.Generic;
using System.IO;

using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Reads or writes one Office Open XML package. Part managers are registered as prototypes by
	/// relationship type and content type; each part read or written gets a clone of its prototype.
	/// While a part is read or written it is the <see cref="ActivePart"/>, and the parts that led to it
	/// are on the <see cref="ParentPartStack"/>.
	/// </summary>
	internal abstract class OfficeDocumentManager : IDisposable
	{
		#region Member Variables

		private readonly IPackageFactory _packageFactory;
		private readonly Stream _stream;
		private readonly bool _isLoading;
		private ST_ConformanceClass? _conformance;
		private IPackage _zipPackage;
		private IPackagePart _activePart;
		private readonly Stack<IPackagePart> _parentPartStack = new Stack<IPackagePart>();

		private readonly Dictionary<string, XmlNamespaceDefinitionBase> _namespacesByUri = new Dictionary<string, XmlNamespaceDefinitionBase>();
		private readonly Dictionary<string, string> _strictNamespaceUris = new Dictionary<string, string>();

		private readonly Dictionary<string, PartManagerBase> _prototypesByRelationshipType = new Dictionary<string, PartManagerBase>();
		private readonly Dictionary<string, PartManagerBase> _prototypesByContentType = new Dictionary<string, PartManagerBase>(StringComparer.OrdinalIgnoreCase);

		// Loading: the data each part was loaded into, by part name; a part being loaded maps to null.
		private readonly Dictionary<string, object> _loadedPartData = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		// Saving: the part written for each context object, and the relationship to it from each source part.
		private readonly Dictionary<object, Uri> _createdPartUris = new Dictionary<object, Uri>();
		private readonly Dictionary<string, Dictionary<object, IPackageRelationship>> _createdRelationships = new Dictionary<string, Dictionary<object, IPackageRelationship>>();

		private WorkItem _initializationWorkItem;
		private bool _isInitialized;
		private bool _hasUnsupportedContent;
		private bool _isDisposed;

		#endregion // Member Variables

		#region Constructor

		/// <param name="packageFactory">Opens the package over the stream.</param>
		/// <param name="stream">The stream of the package; may be null for a manager that only reads single parts.</param>
		/// <param name="isLoading">True to read an existing package, false to write a new one.</param>
		/// <param name="conformance">The conformance class; when null it is taken from the package (or transitional for a new one).</param>
		protected OfficeDocumentManager(IPackageFactory packageFactory, Stream stream, bool isLoading, ST_ConformanceClass? conformance)
		{
			_packageFactory = packageFactory ?? new PackageFactory();
			_stream = stream;
			_isLoading = isLoading;
			_conformance = conformance;

			if (stream != null)
				_zipPackage = _packageFactory.Open(stream, isLoading ? FileMode.Open : FileMode.Create);
		}

		#endregion // Constructor

		#region Properties

		public abstract OfficeApplication Application { get; }

		/// <summary>
		/// The part being read or written.
		/// </summary>
		public IPackagePart ActivePart
		{
			get { return _activePart; }
		}

		public ST_ConformanceClass Conformance
		{
			get
			{
				if (_conformance.HasValue == false)
					_conformance = this.GetConformance();

				return _conformance.Value;
			}
		}

		public abstract DrawingNamespaceDefinitionBase DrawingPropertiesNamespace { get; }

		/// <summary>
		/// True once a part manager reported content it could not keep.
		/// </summary>
		public bool HasUnsupportedContent
		{
			get { return _hasUnsupportedContent; }
		}

		/// <summary>
		/// Work that must be done after <see cref="Initialize"/> before parts are read or written; null when there is none.
		/// </summary>
		public WorkItem InitializationWorkItem
		{
			get { return _initializationWorkItem; }
			protected set { _initializationWorkItem = value; }
		}

		/// <summary>
		/// True once a theme part has been read.
		/// </summary>
		public bool IsThemePartLoaded { get; set; }

		public bool IsLoading
		{
			get { return _isLoading; }
		}

		public RoundTripControlData Office2007Extensibility { get; set; }

		public RoundTripControlData Office2010Extensibility { get; set; }

		/// <summary>
		/// The parts that led to the active part; the top is the part the active part belongs to.
		/// </summary>
		public Stack<IPackagePart> ParentPartStack
		{
			get { return _parentPartStack; }
		}

		public IPackage ZipPackage
		{
			get { return _zipPackage; }
		}

		#endregion // Properties

		#region Initialization and registration

		/// <summary>
		/// Registers the namespaces every Office document uses. Derived managers register theirs and
		/// their part managers after calling this.
		/// </summary>
		public virtual void Initialize()
		{
			_isInitialized = true;
			this.RegisterNamespace(MarkupCompatibility2006.Instance);
			this.RegisterNamespace(OfficeDocumentDocPropsVTypes.Instance);
			this.RegisterNamespace(OfficeDocumentRelationships.Instance);
			this.RegisterNamespace(VmlNamespace.Instance);
			this.RegisterNamespace(OfficeNamespace.Instance);
			// DrawingML: themes and the shapes of drawings (DrawingPartManagerHelpers reads and writes
			// their elements, charts and slicers of graphic frames included, by their strict names).
			this.RegisterNamespace(DrawingMLMain.Instance);
			this.RegisterNamespace(DrawingMLChart.Instance);
			this.RegisterNamespace(Drawing2010Slicer.Instance);
			// The Office 2010 DrawingML namespace: an mc:Choice that requires it (a slicer's graphic frame) is read,
			// and its Fallback when the drawing reader marks the choice unsupported.
			this.RegisterNamespace(Drawing2010Main.Instance);
			// The document properties parts (docProps/app.xml names its elements by the transitional URI).
			this.RegisterNamespace(OfficeDocumentExtendedProperties.Instance);
		}

		/// <summary>
		/// The conformance class of a package being read; derived managers tell it from the package relationships.
		/// </summary>
		protected virtual ST_ConformanceClass GetConformance()
		{
			return ST_ConformanceClass.transitional;
		}

		public void UpdateConformance(ST_ConformanceClass conformance)
		{
			_conformance = conformance;
		}

		public void RegisterNamespace(XmlNamespaceDefinitionBase namespaceDefinition)
		{
			string strictUri = namespaceDefinition.GetNamespaceUri(ST_ConformanceClass.strict);
			string transitionalUri = namespaceDefinition.GetNamespaceUri(ST_ConformanceClass.transitional);

			_namespacesByUri[strictUri] = namespaceDefinition;
			_namespacesByUri[transitionalUri] = namespaceDefinition;
			_strictNamespaceUris[transitionalUri] = strictUri;
		}

		/// <summary>
		/// The registered namespace with the given URI, strict or transitional; null when there is none.
		/// </summary>
		public XmlNamespaceDefinitionBase GetNamespaceDefinition(string namespaceUri)
		{
			XmlNamespaceDefinitionBase namespaceDefinition;
			if (namespaceUri != null && _namespacesByUri.TryGetValue(namespaceUri, out namespaceDefinition))
				return namespaceDefinition;

			return null;
		}

		/// <summary>
		/// The strict URI of a registered namespace given by either URI; any other URI is returned as it is.
		/// </summary>
		public string ResolveStrictNamespaceUri(string namespaceUri)
		{
			string strictUri;
			if (namespaceUri != null && _strictNamespaceUris.TryGetValue(namespaceUri, out strictUri))
				return strictUri;

			return namespaceUri;
		}

		/// <summary>
		/// Registers the part manager used for the parts its relationship types lead to; when
		/// <paramref name="matchContentType"/> is true it is also used for parts of its content type that
		/// are reached by another relationship type.
		/// </summary>
		public void RegisterPartManagerPrototype(PartManagerBase prototype, bool matchContentType)
		{
			_prototypesByRelationshipType[prototype.GetRelationshipType(ST_ConformanceClass.transitional)] = prototype;
			_prototypesByRelationshipType[prototype.GetRelationshipType(ST_ConformanceClass.strict)] = prototype;

			if (matchContentType && string.IsNullOrEmpty(prototype.ContentType) == false)
				_prototypesByContentType[prototype.ContentType] = prototype;
		}

		/// <summary>
		/// The relationship type for the other conformance class: the strict and transitional office
		/// document relationship types differ only in their base URI.
		/// </summary>
		public string GetTargetRelationshipType(ST_ConformanceClass conformance, string relationshipType)
		{
			const string TransitionalBase = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
			const string StrictBase = "http://purl.oclc.org/ooxml/officeDocument/relationships/";

			if (relationshipType == null)
				return null;

			if (conformance == ST_ConformanceClass.strict && relationshipType.StartsWith(TransitionalBase, StringComparison.Ordinal))
				return StrictBase + relationshipType.Substring(TransitionalBase.Length);

			if (conformance != ST_ConformanceClass.strict && relationshipType.StartsWith(StrictBase, StringComparison.Ordinal))
				return TransitionalBase + relationshipType.Substring(StrictBase.Length);

			return relationshipType;
		}

		public void OnUnsupportedContentDetected()
		{
			_hasUnsupportedContent = true;
		}

		#endregion // Initialization and registration

		#region Load

		/// <summary>
		/// Reads the package: the parts the package relationships lead to and, from each, the parts its
		/// relationships lead to.
		/// </summary>
		public WorkItem Load()
		{
			return this.EnsureInitialized().Then(() => this.LoadCore());
		}

		// Registers the namespaces and part managers when no caller has, and gives the work that must be done first.
		private WorkItem EnsureInitialized()
		{
			if (_isInitialized == false)
				this.Initialize();

			return this.InitializationWorkItem;
		}

		protected virtual WorkItem LoadCore()
		{
			this.LoadRelatedParts(_zipPackage.GetRelationships(), null);
			return null;
		}

		private void LoadRelatedParts(IEnumerable<IPackageRelationship> relationships, PartManagerBase sourcePartManager)
		{
			List<IPackageRelationship> ordered = new List<IPackageRelationship>(relationships);
			Dictionary<PartManagerBase, int> priorities = sourcePartManager != null ? sourcePartManager.CreateTargetLoadPriorityDictionary() : null;

			if (priorities != null)
			{
				// A stable sort: the targets the source names come first in its order, the others after in package order.
				List<KeyValuePair<int, IPackageRelationship>> keyed = new List<KeyValuePair<int, IPackageRelationship>>();
				for (int i = 0; i < ordered.Count; i++)
				{
					PartManagerBase prototype = this.GetPrototype(ordered[i], sourcePartManager);
					int priority;
					if (prototype == null || priorities.TryGetValue(prototype, out priority) == false)
						priority = int.MaxValue;

					keyed.Add(new KeyValuePair<int, IPackageRelationship>(priority, ordered[i]));
				}

				List<int> indexes = new List<int>();
				for (int i = 0; i < keyed.Count; i++)
					indexes.Add(i);

				indexes.Sort((a, b) => keyed[a].Key != keyed[b].Key ? keyed[a].Key.CompareTo(keyed[b].Key) : a.CompareTo(b));
				ordered = indexes.ConvertAll(i => keyed[i].Value);
			}

			foreach (IPackageRelationship relationship in ordered)
				this.LoadPart(relationship, sourcePartManager);
		}

		private PartManagerBase GetPrototype(IPackageRelationship relationship, PartManagerBase sourcePartManager)
		{
			if (relationship.TargetMode == RelationshipTargetMode.External)
				return null;

			Uri partUri = relationship.GetTargetPartPath();
			if (_zipPackage.PartExists(partUri) == false)
				return null;

			IPackagePart part = _zipPackage.GetPart(partUri);

			PartManagerBase prototype = null;
			if (sourcePartManager != null)
				prototype = sourcePartManager.GetPreferredPartManager(part, relationship);

			if (prototype == null)
				_prototypesByRelationshipType.TryGetValue(relationship.RelationshipType, out prototype);

			if (prototype == null)
				_prototypesByContentType.TryGetValue(part.ContentType, out prototype);

			return prototype;
		}

		/// <summary>
		/// Loads the target of a relationship once and returns the data it was loaded into. Parts no
		/// manager is registered for are left unread.
		/// </summary>
		private object LoadPart(IPackageRelationship relationship, PartManagerBase sourcePartManager)
		{
			PartManagerBase prototype = this.GetPrototype(relationship, sourcePartManager);
			if (prototype == null)
				return null;

			Uri partUri = relationship.GetTargetPartPath();
			string partName = partUri.OriginalString;

			object data;
			if (_loadedPartData.TryGetValue(partName, out data))
				return data;

			_loadedPartData[partName] = null;

			IPackagePart part = _zipPackage.GetPart(partUri);

			_parentPartStack.Push(_activePart);
			_activePart = part;

			PartManagerBase partManager;
			try
			{
				// The targets of the part's relationships are read before the part (its styles, theme and strings, the
				// drawings and comments of a sheet), but those the part must be read before (the sheets of a workbook),
				// which are read after it.
				List<IPackageRelationship> before = new List<IPackageRelationship>();
				List<IPackageRelationship> after = new List<IPackageRelationship>();
				foreach (IPackageRelationship targetRelationship in part.GetRelationships())
				{
					PartManagerBase targetPrototype = this.GetPrototype(targetRelationship, prototype);
					if (targetPrototype != null && prototype.ShouldBeLoadedBeforeTarget(targetPrototype) == false)
						before.Add(targetRelationship);
					else
						after.Add(targetRelationship);
				}

				this.LoadRelatedParts(before, prototype);
				_activePart = part;

				using (Stream partStream = part.GetStream(FileMode.Open, FileAccess.Read))
				{
					partManager = prototype.CloneForSerialization(this, partStream);
					WorkItem<object> loadItem = partManager.Load();
					data = loadItem != null ? loadItem.GetResult() : null;
				}

				_loadedPartData[partName] = data;

				this.LoadRelatedParts(after, partManager);
				partManager.OnPartAndRelationshipsLoaded();
			}
			finally
			{
				_activePart = _parentPartStack.Pop();
			}

			return data;
		}

		/// <summary>
		/// The data the target of a relationship of any part was loaded into; a target not loaded yet is
		/// loaded now.
		/// </summary>
		public object GetPartData(IPackageRelationship relationship)
		{
			if (relationship == null)
				return null;

			// An external relationship points outside the package: its data is its target.
			if (relationship.TargetMode == RelationshipTargetMode.External)
				return new ExternalRelationshipTarget(relationship.TargetUri);

			object data;
			if (_loadedPartData.TryGetValue(relationship.GetTargetPartPath().OriginalString, out data))
				return data;

			return this.LoadPart(relationship, null);
		}

		public IPackagePart GetPart(Uri partUri)
		{
			return _zipPackage.GetPart(partUri);
		}

		/// <summary>
		/// The relationship with the given id of the active part (of the package when no part is active).
		/// </summary>
		public IPackageRelationship GetRelationshipFromActivePart(string relationshipId)
		{
			if (relationshipId == null)
				return null;

			return _activePart != null ? _activePart.GetRelationship(relationshipId) : _zipPackage.GetRelationship(relationshipId);
		}

		/// <summary>
		/// The data loaded from the target of the active part's relationship with the given id.
		/// </summary>
		public IRelationshipData GetRelationshipDataFromActivePart(string relationshipId)
		{
			return this.GetPartData(this.GetRelationshipFromActivePart(relationshipId)) as IRelationshipData;
		}

		/// <summary>
		/// The id and loaded data of the active part's first relationship of the type the part manager serves, or
		/// null when the active part has none.
		/// </summary>
		public Tuple<string, T> GetRelationshipDataFromActivePart<T>(PartManagerBase partManager) where T : class
		{
			if (_activePart == null)
				return null;

			string transitionalType = partManager.GetRelationshipType(ST_ConformanceClass.transitional);
			string strictType = partManager.GetRelationshipType(ST_ConformanceClass.strict);
			foreach (IPackageRelationship relationship in _activePart.GetRelationships())
			{
				if (relationship.RelationshipType == transitionalType || relationship.RelationshipType == strictType)
					return Tuple.Create(relationship.Id, this.GetPartData(relationship) as T);
			}

			return null;
		}

		#endregion // Load

		#region Save

		/// <summary>
		/// Writes the package; the parts are written by <see cref="SaveCore"/>.
		/// </summary>
		public WorkItem Save()
		{
			return this.EnsureInitialized().Then(() => this.SaveCore());
		}

		protected virtual WorkItem SaveCore()
		{
			return null;
		}

		/// <summary>
		/// Creates the part of the given part manager, related from the active part (from the package
		/// when no part is active), and has the part manager write it from <paramref name="context"/>.
		/// The result is the part name and the relationship id.
		/// </summary>
		public WorkItem<Tuple<Uri, string>> CreatePart(PartManagerBase partManager, object context = null, string preferredRelationshipId = null)
		{
			return this.CreatePart(this.GetNewPartUri(partManager), partManager, context, preferredRelationshipId);
		}

		/// <summary>
		/// Creates a part of the given content type (a part kept as it was loaded, as an ActiveX control's) under the
		/// name it was loaded with - a new name when the package has that one already -, related from the active part,
		/// and has the part manager registered for the content type write it from <paramref name="context"/>. The
		/// result is the part name and the relationship id; null when no part manager is registered for the content
		/// type.
		/// </summary>
		public WorkItem<Tuple<Uri, string>> CreatePart(string contentType, string partPath, object context)
		{
			PartManagerBase prototype;
			if (contentType == null || _prototypesByContentType.TryGetValue(contentType, out prototype) == false)
				return WorkItem.FromResultCompleted<Tuple<Uri, string>>(null);

			Uri partUri = partPath != null ? new Uri(partPath, UriKind.Relative) : null;
			if (partUri == null || _zipPackage.PartExists(partUri))
				partUri = this.GetNewPartUri(prototype);

			return this.CreatePart(partUri, prototype, context, null);
		}

		private WorkItem<Tuple<Uri, string>> CreatePart(Uri partUri, PartManagerBase partManager, object context, string preferredRelationshipId)
		{
			IPackagePart part = _zipPackage.CreatePart(partUri, partManager.ContentType);
			IPackageRelationship relationship = this.CreateRelationshipFromActivePart(partUri, RelationshipTargetMode.Internal, partManager.GetRelationshipType(this.Conformance), preferredRelationshipId);

			if (context != null)
			{
				_createdPartUris[context] = partUri;
				this.GetCreatedRelationships(_activePart)[context] = relationship;
			}

			Stream partStream = part.GetStream(FileMode.Create, FileAccess.ReadWrite);
			PartManagerBase clone = partManager.CloneForSerialization(this, partStream);

			_parentPartStack.Push(_activePart);
			_activePart = part;

			Tuple<Uri, string> result = Tuple.Create(partUri, relationship.Id);

			Action endPart = () =>
			{
				partStream.Dispose();
				_activePart = _parentPartStack.Pop();
			};

			WorkItem saveItem;
			try
			{
				saveItem = clone.Save(context);
			}
			catch
			{
				endPart();
				throw;
			}

			// A part written synchronously is finished now; one written by work items is finished
			// when they are done.
			if (saveItem == null)
			{
				endPart();
				return WorkItem.FromResultCompleted(result);
			}

			return Async.Try(() => saveItem, endPart).Then(() => result);
		}

		/// <summary>
		/// Creates a part with the given bytes, kept as it was loaded (a part a round-tripped part relates to). The
		/// xml of the active part names it by the relationship id it was read with, so the relationship is made again
		/// with that id, of the type of the part manager registered for the content type (a part of a content type
		/// no part manager is registered for gets none); the result carries the id.
		/// </summary>
		public WorkItem<Tuple<Uri, string>> CreatePart(string contentType, string partPath, BinaryData data, string relationshipId)
		{
			Uri partUri = new Uri(partPath, UriKind.Relative);
			IPackagePart part = _zipPackage.PartExists(partUri) ? _zipPackage.GetPart(partUri) : _zipPackage.CreatePart(partUri, contentType);

			if (data != null)
			{
				using (Stream partStream = part.GetStream(FileMode.Create, FileAccess.ReadWrite))
					partStream.Write(data.Buffer, 0, data.Buffer.Length);
			}

			PartManagerBase prototype;
			if (relationshipId != null && contentType != null && _prototypesByContentType.TryGetValue(contentType, out prototype))
				relationshipId = this.CreateRelationshipFromActivePart(partUri, RelationshipTargetMode.Internal, prototype.GetRelationshipType(this.Conformance), relationshipId).Id;

			return WorkItem.FromResultCompleted(Tuple.Create(partUri, relationshipId));
		}

		/// <summary>
		/// Relates the active part to an existing part of the type of the given part manager.
		/// </summary>
		public string CreateInternalRelationship(Uri targetPartUri, PartManagerBase partManager)
		{
			return this.CreateRelationshipFromActivePart(targetPartUri, RelationshipTargetMode.Internal, partManager.GetRelationshipType(this.Conformance), null).Id;
		}

		/// <summary>
		/// Relates the active part to an existing part with a relationship of the given type (an image part that
		/// several drawings show).
		/// </summary>
		public string CreateInternalRelationship(Uri targetPartUri, string relationshipType)
		{
			return this.CreateRelationshipFromActivePart(targetPartUri, RelationshipTargetMode.Internal, relationshipType, null).Id;
		}

		public string CreateExternalRelationship(string target, string relationshipType)
		{
			return this.CreateExternalRelationship(new Uri(target, UriKind.RelativeOrAbsolute), relationshipType);
		}

		public string CreateExternalRelationship(Uri targetUri, string relationshipType)
		{
			return this.CreateRelationshipFromActivePart(targetUri, RelationshipTargetMode.External, relationshipType, null).Id;
		}

		/// <summary>
		/// The name of the part written for the given context object; null when none was.
		/// </summary>
		public Uri GetPartUri(object partData)
		{
			Uri partUri;
			if (partData != null && _createdPartUris.TryGetValue(partData, out partUri))
				return partUri;

			return null;
		}

		/// <summary>
		/// The relationship from the active part to the part written for the given context object.
		/// </summary>
		public IPackageRelationship GetRelationshipFromActivePart(object partData)
		{
			IPackageRelationship relationship;
			if (partData != null && this.GetCreatedRelationships(_activePart).TryGetValue(partData, out relationship))
				return relationship;

			return null;
		}

		private Dictionary<object, IPackageRelationship> GetCreatedRelationships(IPackagePart sourcePart)
		{
			string key = sourcePart != null ? sourcePart.Uri.OriginalString : "/";

			Dictionary<object, IPackageRelationship> relationships;
			if (_createdRelationships.TryGetValue(key, out relationships) == false)
			{
				relationships = new Dictionary<object, IPackageRelationship>();
				_createdRelationships[key] = relationships;
			}

			return relationships;
		}

		private IPackageRelationship CreateRelationshipFromActivePart(Uri targetUri, RelationshipTargetMode targetMode, string relationshipType, string preferredRelationshipId)
		{
			string id = preferredRelationshipId;

			// An id already used by the source part is not taken again; a new one is made.
			if (id != null && this.GetRelationshipFromActivePart(id) != null)
				id = null;

			if (id == null)
				id = this.CreateRelationshipId();

			if (targetMode == RelationshipTargetMode.Internal && targetUri.IsAbsoluteUri == false)
			{
				// Relationships store the target relative to the source part's folder.
				string sourceFolder = _activePart != null ? _activePart.Uri.OriginalString.Substring(0, _activePart.Uri.OriginalString.LastIndexOf('/') + 1) : "/";
				string target = targetUri.OriginalString;
				if (target.StartsWith(sourceFolder, StringComparison.OrdinalIgnoreCase))
					targetUri = new Uri(target.Substring(sourceFolder.Length), UriKind.Relative);
				else if (_activePart != null)
					targetUri = new Uri(new Uri("http://package" + sourceFolder).MakeRelativeUri(new Uri("http://package" + target)).OriginalString, UriKind.Relative);
			}

			if (_activePart != null)
				return _activePart.CreateRelationship(targetUri, targetMode, relationshipType, id);

			return _zipPackage.CreateRelationship(targetUri, targetMode, relationshipType, id);
		}

		private string CreateRelationshipId()
		{
			for (int i = 1; ; i++)
			{
				string id = "rId" + i;
				if (this.GetRelationshipFromActivePart(id) == null)
					return id;
			}
		}

		/// <summary>
		/// The part name of a new part of the given manager; a numbered part gets the first free number
		/// before its extension (sheet1.xml, sheet2.xml, ...).
		/// </summary>
		private Uri GetNewPartUri(PartManagerBase partManager)
		{
			string partName = partManager.GetPartName(this.Application);

			if (partManager.IsNumbered == false)
				return new Uri(partName, UriKind.Relative);

			int dotIndex = partName.LastIndexOf('.');
			int slashIndex = partName.LastIndexOf('/');
			if (dotIndex < slashIndex)
				dotIndex = partName.Length;

			string stem = partName.Substring(0, dotIndex);
			string extension = partName.Substring(dotIndex);

			for (int number = 1; ; number++)
			{
				string candidate = stem + number + extension;

				if (partManager.NumberedPartsConsiderExtensionWhenDeterminingUniqueness)
				{
					if (_zipPackage.PartExists(new Uri(candidate, UriKind.Relative)) == false)
						return new Uri(candidate, UriKind.Relative);
				}
				else if (this.IsStemUsed(stem + number) == false)
				{
					return new Uri(candidate, UriKind.Relative);
				}
			}
		}

		private bool IsStemUsed(string stem)
		{
			foreach (IPackagePart part in _zipPackage.GetParts())
			{
				string name = part.Uri.OriginalString;
				int dotIndex = name.LastIndexOf('.');
				if (dotIndex > name.LastIndexOf('/'))
					name = name.Substring(0, dotIndex);

				if (string.Equals(name, stem, StringComparison.OrdinalIgnoreCase))
					return true;
			}

			return false;
		}

		#endregion // Save

		#region IDisposable

		/// <summary>
		/// Closes the package; a package being written is completed in its stream.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_isDisposed)
				return;

			_isDisposed = true;

			if (disposing && _zipPackage != null)
				_zipPackage.Dispose();
		}

		#endregion // IDisposable
	}
}
