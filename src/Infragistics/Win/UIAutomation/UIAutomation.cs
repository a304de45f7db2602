namespace Infragistics.Win.UIAutomation
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Microsoft.Win32;
	using System.Text;
	using System.Windows.Forms;
	using System.Windows.Automation.Provider;
	using System.Diagnostics;
	using System.Reflection;
	using System.Security.Permissions;
	using System.Runtime.InteropServices;
	using System.Windows.Automation;

	#region CustomProperties

	/// <summary>
	/// Custom dictionary implementation to support the genric IDictionary interface while allowing the CustomProperties that typically get passed these to scale up to 10's of thousands
	/// of custom properties across large hierarchies without consuming exponentatial amounts of memory.
	/// </summary>
	/// <seealso cref="System.Collections.Generic.IDictionary{TKey,TValue}"/>
	/// <seealso cref="System.Collections.Generic.ICollection`1"/>
	/// <seealso cref="System.Collections.Generic.IEnumerable`1"/>
	/// <seealso cref="System.Collections.IEnumerable"/>
	public class CustomProperties : IDictionary<string, object>
	{
		#region Member Variables

		private Dictionary<string, object> dictionary;
		private string tokenizedString = string.Empty;
		private string assignedString = string.Empty;
		private bool isTokenizedStringDirty;
		private bool readOnly;

		#region Internal Tokens

		private const string DATASTARTTOKEN = "!IG_DATA_START!";
		private const string DATAENDTOKEN = "!IG_DATA_END!";
		private const string CUSTOMPROPERTYDELIMETER = "^IG_TOKEN_DELIMETER^";
		private const string VALUEPAIRSEPERATOR = "^IG_TOKEN_SEPERATOR^";
		internal const string OBJECTIDENTIFIER = "ObjectIdentifier";
		internal static readonly string Version;
		internal const string ASSEMBLYVERSION = "AssemblyVersion";
		internal const string ISROOTSTUB = "IsRootStub";

		#endregion Internal Tokens

		#endregion Member Variables

		#region Enums

		private enum KnownTypes
		{
			String,
			Char,
			Int,
			Decimal,
			Boolean,
			DateTime,
			Rectangle
		}

		#endregion Enums

		#region Constructor

		/// <summary>
		/// Version is read once per process; any failure to read it yields "Unknown" rather than
		/// stopping type initialisation.
		/// </summary>
		static CustomProperties()
		{
			// Obtain the current assembly version. We will add this to the custom property string to assist in debugging support.
			if (string.IsNullOrEmpty(Version))
			{
				try
				{
					System.Version assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
					Version = assemblyVersion.ToString();
				}
				catch
				{
					Version = "Unknown";
				}
			}
		}

		/// <summary>
		/// Seeds the bag with the identifier, the assembly version and the root stub flag so every
		/// tokenized string carries them.
		/// </summary>
		internal CustomProperties(string objectIdentifier, bool isRootStub)
		{
			if (!string.IsNullOrEmpty(objectIdentifier))
				InternalAdd(OBJECTIDENTIFIER, objectIdentifier);
			InternalAdd(ASSEMBLYVERSION, Version);
			InternalAdd(ISROOTSTUB, isRootStub);
		}

		internal CustomProperties()
		{
		}

		#endregion Constructor

		#region Properties

		internal string AssignedString
		{
			get
			{
				return this.assignedString;
			}
		}

		/// <summary>
		/// Created lazily so that a bag with no entries uses no dictionary.
		/// </summary>
		private Dictionary<string, object> InternalDictionary
		{
			get
			{
				if (this.dictionary == null)
					this.dictionary = new Dictionary<string, object>();
				return this.dictionary;
			}
		}

		private bool HasInternalDictionary
		{
			get
			{
				return (this.dictionary != null);
			}
		}

		/// <summary>
		/// Returns a string that contains all the key\value pairs formatted to support automation requests
		/// </summary>
		/// <remarks>
		/// <para class="body">This token can be used to place information into the Name property of an element that can be accessed by automation.</para>
		/// </remarks>
		public string TokenizedString
		{
			get
			{
				if (this.isTokenizedStringDirty && HasInternalDictionary)
				{
					StringBuilder sb = new StringBuilder();
					// The leading space keeps the start token apart from any text it is appended
					// to, such as an element's Name.
					sb.Append(" ");
					sb.Append(DATASTARTTOKEN);
					foreach (string key in this.dictionary.Keys)
					{
						object value = this.dictionary[key];
						// A value of any other type falls through as String and is written with
						// ToString, so it comes back as text, not its original type.
						CustomProperties.KnownTypes type = KnownTypes.String;

						if (value is char)
							type = KnownTypes.Char;
						else if (value is int)
							type = KnownTypes.Int;
						else if (value is decimal)
							type = KnownTypes.Decimal;
						else if (value is bool)
							type = KnownTypes.Boolean;
						else if (value is DateTime)
							type = KnownTypes.DateTime;
						else if (value is System.Drawing.Rectangle)
						{
							// Rectangles are turned into converter text here so that
							// ConvertFromString can rebuild them when parsed.
							System.Drawing.RectangleConverter converter = new System.Drawing.RectangleConverter();
							value = converter.ConvertToString(value);
							type = KnownTypes.Rectangle;
						}

						// A string value is written as key, separator, value; any other known type
						// also gets separator plus the enum's int, e.g. an int 5 under "Row" gives
						// "Row^IG_TOKEN_SEPERATOR^5^IG_TOKEN_SEPERATOR^2" before the delimiter.
						if (type == KnownTypes.String)	// no need to encode the type if the value is known to be a string when we get it back on the other side
							sb.AppendFormat("{0}{1}{2}{3}", key, VALUEPAIRSEPERATOR, value, CUSTOMPROPERTYDELIMETER);
						else
							sb.AppendFormat("{0}{1}{2}{3}{4}{5}", key, VALUEPAIRSEPERATOR, value, VALUEPAIRSEPERATOR, (int)type, CUSTOMPROPERTYDELIMETER);
					}
					sb.Append(DATAENDTOKEN);
					this.tokenizedString = sb.ToString();
					this.isTokenizedStringDirty = false;
				}
				return this.tokenizedString;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Fills the bag from text produced by TokenizedString; only the part between the start and
		/// end tokens is read, so extra text around it is ignored.
		/// </summary>
		internal void ParseAndPopulate(string parseString)
		{
			this.assignedString = parseString;
			// Marked dirty so the next TokenizedString rebuilds from the parsed entries rather
			// than returning a stale cache.
			this.isTokenizedStringDirty = true;
			// if it is empty so there is nothing to parse...clear anything currently in our collection and get out
			if (string.IsNullOrEmpty(parseString))
			{
				if (HasInternalDictionary)
					this.dictionary.Clear();
				return;
			}

			// Parse out the datastring by locating the DATASTARTTOKEN...this allows us to append
			// additional data on the string for debugging or wiring additional properties. The data in the 
			// the format is: Key, separator, Value and optionally separator, Type

			int startIndex = parseString.IndexOf(CustomProperties.DATASTARTTOKEN);
			int endIndex = parseString.IndexOf(CustomProperties.DATAENDTOKEN);

			// Without both tokens the string holds no data, so any existing entries are cleared
			// rather than kept.
			if (startIndex < 0 || endIndex < 0)
			{
				if (HasInternalDictionary)
					this.dictionary.Clear();
				return;
			}

			startIndex += CustomProperties.DATASTARTTOKEN.Length;

			// This assumes the end token follows the start token; if it comes first the length is
			// negative and Substring throws.
			string parsedLayout = parseString.Substring(startIndex, endIndex - startIndex);

			if (false == HasInternalDictionary)
				this.dictionary = new Dictionary<string, object>();  // this will create the internal dictionary

			// split out the individual custom properties...each one will by delimited by CUSTOMPROPERTYDELIMETER
			string[] tokenizedDictionary = parsedLayout.Split(new string[] { CustomProperties.CUSTOMPROPERTYDELIMETER }, StringSplitOptions.None);

			//Now separate out the Key/Value pairs...they are delimited by VALUEPAIRSEPERATOR
			string[] tokenizedValuePairs = new string[] { CustomProperties.VALUEPAIRSEPERATOR };

			// The trailing delimiter leaves an empty last piece, which the length check below
			// drops.
			foreach (string valuePair in tokenizedDictionary)
			{
				string[] keypair = valuePair.Split(tokenizedValuePairs, StringSplitOptions.None);
				int arrayLength = keypair.Length;

				// there must be at least 2 entries to have a valid key\value pair...
				if (arrayLength < 2 || arrayLength > 3 || string.IsNullOrEmpty(keypair[0]))
					continue;

				// if there are two entries then set the value
				object value = keypair[1];

				// if there were three entrie than we also have a type
				if (arrayLength == 3)
				{

					int type = 0;
					// An unknown type number or a value that fails to parse leaves the value as
					// its plain string.
					if (int.TryParse(keypair[2], out type) && Enum.IsDefined(typeof(KnownTypes), type))
					{
						CustomProperties.KnownTypes handledType = (CustomProperties.KnownTypes)type;

						switch (handledType)
						{
							case KnownTypes.Char:
								{
									char charValue;
									if (char.TryParse(keypair[1], out charValue))
										value = charValue;
									break;
								}
							case KnownTypes.Int:
								{
									int intValue;
									if (int.TryParse(keypair[1], out intValue))
										value = intValue;
									break;
								}
							case KnownTypes.Decimal:
								{
									decimal decimalValue;
									if (decimal.TryParse(keypair[1], out decimalValue))
										value = decimalValue;
									break;
								}
							case KnownTypes.Boolean:
								{
									bool boolValue;
									if (bool.TryParse(keypair[1], out boolValue))
										value = boolValue;
									break;
								}
							case KnownTypes.DateTime:
								{
									DateTime dtValue;
									if (DateTime.TryParse(keypair[1], out dtValue))
										value = dtValue;
									break;
								}
							case KnownTypes.Rectangle:
								{
									try
									{
										System.Drawing.RectangleConverter converter = new System.Drawing.RectangleConverter();
										value = converter.ConvertFromString(keypair[1]);
									}
									catch
									{
									}
									break;
								}
						}
					}
				}

				// Duplicate keys overwrite, so the last occurrence in the string wins.
				this.dictionary[keypair[0]] = value;
			}
			// This flag is set here but IsReadOnly always returns false, and nothing shown checks
			// it.
			this.readOnly = true;
		}

		/// <summary>
		/// Empty or null keys are silently ignored rather than throwing.
		/// </summary>
		private void InternalAdd(string key, object value)
		{
			if (string.IsNullOrEmpty(key))
				return;

			this.InternalDictionary[key] = value;
			this.isTokenizedStringDirty = true;
		}

		private bool InternalRemove(string key)
		{
			if (string.IsNullOrEmpty(key))
				return false;

			if (dictionary == null)
				return false;

			if (false == dictionary.ContainsKey(key))
				return false;

			this.isTokenizedStringDirty = true;
			return dictionary.Remove(key);
		}

		#endregion Methods

		#region IDictionary<string,object> Members

		public void Add(string key, object value)
		{
			this.InternalAdd(key, value);
		}

		public bool ContainsKey(string key)
		{
			if (this.HasInternalDictionary)
				return this.dictionary.ContainsKey(key);

			return false;
		}

		/// <summary>
		/// Reading Keys, Values or enumerating creates the empty dictionary on demand.
		/// </summary>
		public ICollection<string> Keys
		{
			get
			{
				return this.InternalDictionary.Keys;
			}
		}

		public bool Remove(string key)
		{
			return this.InternalRemove(key);
		}

		public bool TryGetValue(string key, out object value)
		{
			if (this.HasInternalDictionary)
				return this.dictionary.TryGetValue(key, out value);

			// Out value is an empty string, not null, when no dictionary has been created yet.
			value = string.Empty;
			return false;
		}

		public ICollection<object> Values
		{
			get
			{
				return this.InternalDictionary.Values;
			}
		}

		/// <summary>
		/// The getter throws KeyNotFoundException for a missing key; the setter adds or replaces
		/// and marks the string dirty.
		/// </summary>
		public object this[string key]
		{
			get
			{
				object value;

				if (!this.TryGetValue(key, out value))
					throw new KeyNotFoundException();

				return value;
			}
			set
			{
				this.InternalDictionary[key] = value;
				this.isTokenizedStringDirty = true;
			}
		}

		#endregion

		#region ICollection<KeyValuePair<string,object>> Members

		public void Add(KeyValuePair<string, object> item)
		{
			this.InternalAdd(item.Key, item.Value);
		}

		public void Clear()
		{
			if (this.HasInternalDictionary)
			{
				this.dictionary.Clear();
				this.isTokenizedStringDirty = true;
			}
		}

		public bool Contains(KeyValuePair<string, object> item)
		{
			if (this.HasInternalDictionary)
			{
				if (this.dictionary.ContainsKey(item.Key))
					return dictionary[item.Key] == item.Value;
				else
					return false;
			}

			return false;
		}

		/// <summary>
		/// No bounds check is made; a too small array throws partway through copying.
		/// </summary>
		public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
		{
			if (this.HasInternalDictionary)
				foreach (KeyValuePair<string, object> keyValuePair in this.dictionary)
				{
					array.SetValue(keyValuePair, arrayIndex);
					++arrayIndex;
				}
		}

		public int Count
		{
			get
			{
				if (!this.HasInternalDictionary)
					return 0;

				return this.dictionary.Count;
			}
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(KeyValuePair<string, object> item)
		{
			if (!this.HasInternalDictionary)
				return false;

			return this.InternalRemove(item.Key);
		}

		#endregion

		#region IEnumerable<KeyValuePair<string,object>> Members

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return this.InternalDictionary.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.InternalDictionary.GetEnumerator();
		}

		#endregion
	}

	#endregion CustomProperties

	/// <summary>
	/// This class offers a concrete implementation of the NativeWindow.  In this case Native window is the entry point
	/// responsible for delivering Windows Messages to provider's target \ child controls...
	/// </summary>
	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
	[SecurityPermission(SecurityAction.InheritanceDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
	internal class UiaProviderControlNativeWindow : System.Windows.Forms.NativeWindow
	{
		private IProvideUIAutomation uiaProvider;

		private const int WM_GETOBJECT = 0x003D;

		/// <summary>
		/// Constructed based on the non null specified provider instance...
		/// </summary>
		/// <param name="uiaProvider"></param>
		public UiaProviderControlNativeWindow(IProvideUIAutomation uiaProvider)
		{
			this.uiaProvider = uiaProvider;

			Control targetControl = this.Control;

			// if the target control already has a handle then just assign its handle
			// otherwise mark yourself so that you can be assigned the handle later..
			if (targetControl.IsHandleCreated)
			{
				this.AssignHandle(targetControl.Handle);
			}

			// The hook is attached whenever the handle is created, the first time or again.
			targetControl.HandleCreated +=
				new EventHandler(control_HandleCreated);
		}

		private Control Control
		{
			get
			{
				return this.uiaProvider as Control;
			}
		}

		protected override void WndProc(ref Message msg)
		{
			// ObjectID -25 is a UIA thing for the native window to return the provider...it is returned with the WM_GETOBJECT msg
			switch (msg.Msg)
			{
				case WM_GETOBJECT:
					{
						IntPtr lParam = msg.LParam;

						// Only requests for the UI Automation root object id are answered; every
						// other WM_GETOBJECT goes to the default handling.
						if (unchecked((int)lParam.ToInt64()) == -25 && this.uiaProvider.UIAutomationProvider != null)
						{
							// The automation cache is checked before the provider is handed back.
							Utilities.VerifyAutomationCache();

							msg.Result = AutomationInteropProvider.ReturnRawElementProvider(msg.HWnd, msg.WParam, msg.LParam,
								uiaProvider.UIAutomationProvider);
							return;
						}

						break;
					}

			}



			base.WndProc(ref msg);
		}

		private void control_HandleCreated(object sender, EventArgs e)
		{
			// Stays subscribed so that a recreated handle is hooked again. The handle hooked in the
			// constructor, which runs in OnHandleCreated before this event, is not assigned twice.
			if (this.Handle != this.Control.Handle)
				AssignHandle(this.Control.Handle);
		}

		protected override void OnHandleChange()
		{
			// A handle destroyed other than by a recreation gets a new subclasser from the
			// control when it is created again, so this one lets the control go.
			if (this.Handle == IntPtr.Zero && !this.Control.RecreatingHandle)
				this.Control.HandleCreated -= new EventHandler(control_HandleCreated);

			base.OnHandleChange();
		}
	}

	/// <summary>
	/// This class wraps the gnarly detail of how to write debug output and is used to send information to the IG headless app.
	/// </summary>
	internal class DebugOutput
	{
		/// <summary>
		/// This Method is used to send information from proxy objects that represent UltraGrid peer objects.
		/// </summary>
		/// <param name="caller">the object that called this method</param>
		/// <param name="methodName">The method where this call occurred</param>
		/// <param name="args">A name and value pairs seperated by commas, that represents the data you want to output</param>
		/// <remarks>The only incantation that is required is to decorate your method with the conditional attribute. So long as there is a defined compiler variable
		/// your message will appear.</remarks>
		/// <example>
		/// <para class="body">
		/// Proxy library debug methods needs to be decorated by the ConditionalAttribute, wirh the variables defined by the shared layer.
		/// </para>
		/// <code>
		/// [Conditional("DEBUG_OUTPUT_UIA_ON")]
		/// internal static void ProxyMethod(object caller, string methodName, params object[] args)
		/// {
		/// }
		/// </code>
		/// </example>
		[Conditional("DEBUG_OUTPUT_UIA_ON")]
		internal static void ProxyMethod(object caller, string methodName, bool invokeRequired, params object[] args)
		{
			string methodCallData = string.Format("{0}.{1}", caller.GetType().Name, methodName);

			if (invokeRequired)
				methodCallData += "(INVOKEREQUIRED)";
			else
				methodCallData += "(NO INVOKE REQUIRED)";

			if (args != null && args.Length > 0)
			{
				// Arguments are read as name, value pairs; an odd count makes args[i + 1] go past
				// the end and throw.
				for (int i = 0; i < args.Length; i += 2)
				{
					// A null name or value throws here on ToString.
					string argumentName = args[i].ToString();

					object argumentValue = args[i + 1];

					string argumentValueString;

					// special case for propertyIds as they are much more recognized in the string name vs their int value
					if (argumentName == "propertyId" && argumentValue is int)
					{
						int id = (int)args[i + 1];
						argumentValueString = string.Format("{0} ({1})", Utilities.GetPropertyName(id), id);
					}
					else
						argumentValueString = argumentValue.ToString();
				}


			}
		}

		/// <summary>
		/// This Method is used to send information from stub objects that represent UltraGrid peer objects.
		/// </summary>
		/// <param name="caller">the object that called this method</param>
		/// <param name="methodName">The method where this call occurred</param>
		/// <param name="args">A name and value pairs seperated by commas, that represents the data you want to output</param>
		/// <remarks>The only incantation that is required is to decorate your method with the conditional attribute. So long as there is a defined compiler variable
		/// your message will appear.</remarks>
		/// <example>
		/// <para class="body">
		/// Stub library debug methods needs to be decorated by the ConditionalAttribute, wirh the variables defined by the shared layer.
		/// </para>
		/// <code>
		/// [Conditional("DEBUG_OUTPUT_UIA_ON")]
		/// internal static void ProxyMethod(object caller, string methodName, params object[] args)
		/// {
		/// }
		/// </code>
		/// </example>
		[Conditional("DEBUG_OUTPUT_UIA_ON")]
		internal static void StubMethod(object caller, string methodName, params object[] args)
		{
			string methodCallData = string.Format("{0}.{1}", caller.GetType().Name, methodName);

			if (args != null && args.Length > 0)
			{
				for (int i = 0; i < args.Length; i += 2)
				{
					string argumentName = args[i].ToString();

					object argumentValue = args[i + 1];

					string argumentValueString;

					// special case for propertyIds as they are much more recognized in the string name vs their int value
					if (argumentName == "propertyId" && argumentValue is int)
					{
						int id = (int)args[i + 1];
						argumentValueString = string.Format("{0} ({1})", Utilities.GetPropertyName(id), id);
					}
					else
						argumentValueString = argumentValue.ToString();
				}
			}
		}
	}
}
