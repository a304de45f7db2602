using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	/// <summary>
	/// Base for the managers of xml parts. Loading reads the part element by element and calls the
	/// callbacks registered for each element's strict qualified name: one when the element starts and one
	/// when its children have been read. Objects a callback pushes on the <see cref="ContextStack"/> are
	/// popped when its element ends. Saving writes the part through the <see cref="XmlWriteManager"/> in
	/// <see cref="SaveCore"/>.
	/// </summary>
	internal abstract class XmlPartManagerBase : PartManagerBase
	{
		#region Member Variables

		private Dictionary<string, Action<XmlPartManagerBase>> _elementLoadedCallbacks = new Dictionary<string, Action<XmlPartManagerBase>>();
		private Dictionary<string, Action<XmlPartManagerBase>> _childrenLoadedCallbacks = new Dictionary<string, Action<XmlPartManagerBase>>();
		private ContextStack _contextStack = new ContextStack();
		private XmlReadManager _xmlReadManager;
		private XmlWriteManager _xmlWriteManager;
		private object _loadedData;
		private List<KeyValuePair<string, string>> _unhandledRecords;

		#endregion // Member Variables

		#region Constructor

		protected XmlPartManagerBase()
		{
		}

		#endregion // Constructor

		#region Properties

		public ContextStack ContextStack
		{
			get { return _contextStack; }
		}

		/// <summary>
		/// The object the part was loaded into; it is the result of <see cref="Load"/>.
		/// </summary>
		public object LoadedData
		{
			get { return _loadedData; }
			set { _loadedData = value; }
		}

		/// <summary>
		/// Values that were written in a form other readers may not understand, by name.
		/// </summary>
		public List<KeyValuePair<string, string>> UnhandledRecords
		{
			get
			{
				if (_unhandledRecords == null)
					_unhandledRecords = new List<KeyValuePair<string, string>>();

				return _unhandledRecords;
			}
		}

		public void AddUnhandledRecord(string name, string value)
		{
			this.UnhandledRecords.Add(new KeyValuePair<string, string>(name, value));
		}

		public XmlReadManager XmlReadManager
		{
			get { return _xmlReadManager; }
		}

		public XmlWriteManager XmlWriteManager
		{
			get { return _xmlWriteManager; }
		}

		#endregion // Properties

		#region Context

		/// <summary>
		/// The innermost object of type <typeparamref name="T"/> on the context stack, or the default of T.
		/// </summary>
		public T Get<T>(bool assert)
		{
			return _contextStack.Get<T>();
		}

		/// <summary>
		/// Puts an object on the context stack; it is popped when the element being read ends.
		/// </summary>
		public void Push(object context)
		{
			_contextStack.Push(context);
		}

		/// <summary>
		/// The innermost object on the context stack whose type is exactly one of <paramref name="types"/> and that
		/// takes properties, or null.
		/// </summary>
		public ISupportSetProperty GetISupportSetPropertyImpl(Type[] types, bool assert)
		{
			return _contextStack.Get(item => item is ISupportSetProperty && Array.IndexOf(types, item.GetType()) >= 0) as ISupportSetProperty;
		}

		#endregion // Context

		#region Callback registration

		/// <summary>
		/// Registers the callback that runs when the element with the given strict qualified name starts. A callback
		/// registered before for the name (by a shared helper, or the one a later registration wraps after reading it
		/// with <see cref="GetElementLoadCallbacks"/>) is replaced; <paramref name="initialRegistration"/> tells the
		/// first registration of the part manager from such a later one.
		/// </summary>
		public void RegisterOnElementLoadedCallback(string strictElementName, Action<XmlPartManagerBase> callback, bool initialRegistration)
		{
			_elementLoadedCallbacks[strictElementName] = callback;
		}

		/// <summary>
		/// Registers the callback that runs when all children of the element with the given strict
		/// qualified name have been read, as <see cref="RegisterOnElementLoadedCallback"/> does.
		/// </summary>
		public void RegisterOnChildrenLoadedCallback(string strictElementName, Action<XmlPartManagerBase> callback, bool initialRegistration)
		{
			_childrenLoadedCallbacks[strictElementName] = callback;
		}

		/// <summary>
		/// The callbacks registered for the element with the given strict qualified name (null where none is).
		/// </summary>
		public ElementLoadCallbacks GetElementLoadCallbacks(string strictElementName)
		{
			ElementLoadCallbacks callbacks = new ElementLoadCallbacks();
			_elementLoadedCallbacks.TryGetValue(strictElementName, out callbacks.OnElementLoaded);
			_childrenLoadedCallbacks.TryGetValue(strictElementName, out callbacks.OnChildrenLoaded);
			return callbacks;
		}

		/// <summary>
		/// The callbacks of an element: when it starts, and when its children have been read.
		/// </summary>
		public struct ElementLoadCallbacks
		{
			public Action<XmlPartManagerBase> OnElementLoaded;
			public Action<XmlPartManagerBase> OnChildrenLoaded;
		}

		#endregion // Callback registration

		#region LoadSubElements

		/// <summary>
		/// The callback of an element that holds nothing of its own: the reader goes on into its children (their
		/// callbacks run as usual), and the element is neither cached nor skipped as an unknown one.
		/// </summary>
		public void LoadSubElements()
		{
		}

		#endregion // LoadSubElements

		#region PartManagerBase overrides

		protected override void InitializeForSerialization()
		{
			base.InitializeForSerialization();

			// A clone shares the prototype's fields, so the per-part state is made new here.
			_contextStack = new ContextStack();
			_xmlReadManager = null;
			_xmlWriteManager = null;
			_loadedData = null;
			_unhandledRecords = null;
		}

		public override WorkItem<object> Load()
		{
			return this.LoadCore();
		}

		public override WorkItem Save(object context)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			settings.CloseOutput = false;

			bool writeXmlDeclaration = this.ShouldWriteXmlDeclaration;
			settings.OmitXmlDeclaration = writeXmlDeclaration == false;

			XmlWriter writer = XmlWriter.Create(this.PartStream, settings);
			_xmlWriteManager = new XmlWriteManager(this, writer);

			if (writeXmlDeclaration)
				writer.WriteStartDocument(true);

			return Async.Try(() => this.SaveCore(context), () =>
			{
				// A save that failed before the root element leaves nothing to end (and its fault goes on).
				if (writer.WriteState == WriteState.Element || writer.WriteState == WriteState.Content)
					writer.WriteEndDocument();

				writer.Flush();
				((IDisposable)writer).Dispose();
			});
		}

		#endregion // PartManagerBase overrides

		#region ShouldWriteXmlDeclaration

		/// <summary>
		/// Whether the part starts with an XML declaration (standalone); parts read by lenient readers, such as legacy
		/// VML drawings, are written without one.
		/// </summary>
		protected virtual bool ShouldWriteXmlDeclaration
		{
			get { return true; }
		}

		#endregion // ShouldWriteXmlDeclaration

		#region Load

		/// <summary>
		/// Reads the part and returns a finished work item whose result is <see cref="LoadedData"/>.
		/// </summary>
		protected virtual WorkItem<object> LoadCore()
		{
			using (XmlReader reader = this.CreateXmlReader())
			{
				_xmlReadManager = new XmlReadManager(this, reader);
				this.ReadElements();
			}

			return WorkItem.FromResult(this.LoadedData);
		}

		/// <summary>
		/// The reader of the part; parts that are not well-formed XML are read with a lenient reader.
		/// </summary>
		protected virtual XmlReader CreateXmlReader()
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.CloseInput = false;

			return XmlReader.Create(this.PartStream, settings);
		}

		private void ReadElements()
		{
			XmlReadManager readManager = _xmlReadManager;
			bool isElementStart;

			while (readManager.ReadNext(out isElementStart))
			{
				XmlReadManager.ElementInfo element = readManager.CurrentElement;

				if (isElementStart == false)
				{
					Action<XmlPartManagerBase> childrenLoaded;
					if (_childrenLoadedCallbacks.TryGetValue(element.StrictName, out childrenLoaded))
						childrenLoaded(this);

					_contextStack.PopTo(element.ContextStackCount);
					continue;
				}

				if (this.ProcessMarkupCompatibilityElement(element))
					continue;

				Action<XmlPartManagerBase> elementLoaded;
				if (_elementLoadedCallbacks.TryGetValue(element.StrictName, out elementLoaded))
				{
					elementLoaded(this);
				}
				else if (readManager.IsInFastLoadingDescendants == false)
				{
					switch (this.GetUnknownElementAction(element.StrictName))
					{
						case UnknownElementAction.CacheStructure:
							this.OnUnknownStructureLoaded(new UnknownStructure(readManager.ReadCurrentElementAsCache()));
							continue;

						case UnknownElementAction.CacheXml:
							this.OnUnknownXmlLoaded(element.StrictName, XmlReadManager.ToXml(readManager.ReadCurrentElementAsCache()));
							continue;
					}
				}

				if (this.ShouldLoadChildren(element.StrictName) == false)
					readManager.SkipChildren();
			}
		}

		/// <summary>
		/// Of an mc:AlternateContent element the first Choice whose required namespaces are all known is
		/// read, else the Fallback; the other branches are passed over. Returns true for the elements of
		/// the markup-compatibility namespace.
		/// </summary>
		private bool ProcessMarkupCompatibilityElement(XmlReadManager.ElementInfo element)
		{
			if (element.StrictName == MarkupCompatibility2006.AlternateContent)
			{
				element.ContextStackCount = _contextStack.Count;
				_contextStack.Push(new AlternateContentState());
				return true;
			}

			bool isChoice = element.StrictName == MarkupCompatibility2006.Choice;
			if (isChoice == false && element.StrictName != MarkupCompatibility2006.Fallback)
				return false;

			AlternateContentState state = _contextStack.Current as AlternateContentState;
			bool read = false;
			if (state != null && state.IsBranchTaken == false)
			{
				read = true;
				if (isChoice && element.RequiredNamespaces != null)
				{
					foreach (string namespaceUri in element.RequiredNamespaces)
					{
						if (namespaceUri == null || this.DocumentManager.GetNamespaceDefinition(namespaceUri) == null)
						{
							read = false;
							break;
						}
					}
				}

				state.IsBranchTaken = read;
			}

			if (read == false)
				_xmlReadManager.SkipChildren();

			return true;
		}

		/// <summary>
		/// Whether a branch of the mc:AlternateContent element was taken; the reader of a Choice whose content
		/// turns out unsupported clears it (<see cref="XmlReadManager.MarkCurrentAlternateContentChoiceUnsupported"/>),
		/// so that the next Choice or the Fallback is read.
		/// </summary>
		internal sealed class AlternateContentState
		{
			public bool IsBranchTaken;
		}

		#endregion // Load

		#region Virtual members

		/// <summary>
		/// What to do with an element that has no callback; its children are read by default.
		/// </summary>
		public virtual UnknownElementAction GetUnknownElementAction(string strictElementName)
		{
			return UnknownElementAction.LoadChildrenNormally;
		}

		/// <summary>
		/// Receives an element kept by <see cref="UnknownElementAction.CacheStructure"/>; the default keeps
		/// it as the loaded data when nothing else was loaded.
		/// </summary>
		public virtual void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
		{
			if (this.LoadedData == null)
				this.LoadedData = unknownStructure;
		}

		/// <summary>
		/// Receives an element kept by <see cref="UnknownElementAction.CacheXml"/>.
		/// </summary>
		public virtual void OnUnknownXmlLoaded(string strictElementName, string xml)
		{
		}

		/// <summary>
		/// Whether the children of the element that just started are read.
		/// </summary>
		public virtual bool ShouldLoadChildren(string strictElementName)
		{
			return true;
		}

		/// <summary>
		/// Lets a part manager write a cached unknown element itself while it is written back.
		/// </summary>
		public virtual OverwriteRoundTripDataResult TryOverwriteRoundTripData(UnknownElementCache elementData, Stack<UnknownElementCache> ancestorStack)
		{
			return OverwriteRoundTripDataResult.NothingWritten;
		}

		/// <summary>
		/// Writes the part. A null work item means the part was written synchronously.
		/// </summary>
		protected abstract WorkItem SaveCore(object context);

		#endregion // Virtual members
	}

	/// <summary>
	/// How much of a cached unknown element a part manager wrote itself.
	/// </summary>
	internal enum OverwriteRoundTripDataResult
	{
		NothingWritten,
		ElementStartWritten,
		ElementAndDescendantsWritten,
	}
}
