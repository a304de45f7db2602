/*
 * Models small XML elements that carry one value or a few attributes, for spreadsheet (SML) and
 * chart parts. Each element type follows the same pattern. A static Read scans the current
 * element's attributes through the part manager's read manager and matches them by strict
 * qualified name. A static Write opens the start element and writes attributes but leaves the
 * element open. Save calls Write and then closes the element through the writer it is given.
 * Implicit conversions let callers treat the wrappers as plain values, with a null instance
 * mapping to a default.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	using Core = Infragistics.Documents.OfficeOpenXml.Core;

	/// <summary>
	/// Holds the namespace context fixed at construction; CT_Boolean reads it when writing to
	/// decide which attribute set to emit.
	/// </summary>
	internal class CT_CommonTypeBase
	{
		#region Constructor
		public CT_CommonTypeBase(ElementNamespaceContext context)
		{
			this.Context = context;
		}
		#endregion //Constructor

		#region Properties
		public ElementNamespaceContext Context { get; private set; }
		#endregion //Properties
	}

	/// <summary>
	/// Read and Write work through out parameters and arguments, not an instance, so the Uri
	/// property is neither filled nor read by them.
	/// </summary>
	internal class CT_Extension
	{
		#region Properties

		#region Public
		public string Uri { get; set; }
		#endregion //Public

		#endregion //Properties

		#region METHODS

		#region Internal Methods
		/// <summary>
		/// Each attribute name is passed through GetStrictQualifiedName before being compared with
		/// the CommonAttributes constants. Unmatched attributes are ignored. uri stays null when
		/// absent, and if it appears twice the last value wins.
		/// </summary>
		internal static void Read(Core.PartManagers.XmlPartManagerBase partManager, out string uri)
		{
			uri = null;

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var name = attribute.AttributeName;

				string strictName = name.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictName)
				{
					case CommonAttributes.uri:
						uri = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// The uri attribute is written only when non-null. The element is left open, so the caller
		/// must write the matching end element.
		/// </summary>
		internal static void Write(Core.PartManagers.XmlPartManagerBase partManager, string elementName, string uri)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string value = null;
			string attribute = null;

			if (uri != null)
			{
				attribute = "uri";
				value = uri;
				partManager.XmlWriteManager.WriteAttribute(attribute, value);
			}
		}
		#endregion //Internal Methods

		#region Public Methods

		public override string ToString()
		{
			var type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}

		/// <summary>
		/// Empty virtual hook; saving does nothing unless a derived type overrides it.
		/// </summary>
		public virtual void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, Type context)
		{

		}
		#endregion //Public Methods

		#endregion //Methods
	}

	/// <summary>
	/// Collects extensions that are pushed in one at a time through SetProperty while an element is
	/// being parsed.
	/// </summary>
	internal class CT_ExtensionList : Core.ISupportSetProperty
	{
		private List<CT_Extension> _list;

		#region Constructor

		public CT_ExtensionList()
		{
		}
		#endregion //Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// The backing list is created on first access, so this property never returns null.
		/// </summary>
		public List<CT_Extension> List
		{
			get
			{
				if (_list == null)
					_list = new List<CT_Extension>();

				return _list;
			}
		}
		#endregion //Public Properties
		#endregion //Properties

		#region METHODS

		#region Operator Overloading
		/// <summary>
		/// A null wrapper converts to a null list rather than an empty one.
		/// </summary>
		public static implicit operator List<CT_Extension>(CT_ExtensionList instance)
		{
			if (instance == null)
				return null;

			return instance.List;
		}

		/// <summary>
		/// The new wrapper holds the caller's list object itself, so additions made through either
		/// reference show up in both. A null list stays null.
		/// </summary>
		public static implicit operator CT_ExtensionList(List<CT_Extension> list)
		{
			if (list == null)
				return null;

			return new CT_ExtensionList() { _list = list };
		}
		#endregion //Operator Overloading

		#region ISupportSetProperty
		/// <summary>
		/// Only Ext is handled and other ids are ignored. Because of the as cast, a value that is
		/// not a CT_Extension is added as a null entry.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Ext:
					this.List.Add(value as CT_Extension);
					break;

				default:
					break;
			}
		}
		#endregion //ISupportSetProperty

		#region Public Method
		public override string ToString()
		{
			var type = GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}
		#endregion //Overrides

		#endregion //Methods

	}

	/// <summary>
	/// Integer element whose value lives in the v attribute and defaults to 0.
	/// </summary>
	internal class CT_X
	{
		internal const int DefaultV = 0;
		#region Constructor

		public CT_X()
		{
			V = DefaultV;
		}
		#endregion //Constructor

		#region Properties
		public int V { get; set; }

		#endregion //Properties

		#region METHODS

		#region Internal Methods

		/// <summary>
		/// v starts at DefaultV, so a missing attribute yields 0; v="12" yields 12. int.Parse with
		/// the invariant culture throws on text that is malformed or out of range.
		/// </summary>
		internal static void Read(Core.PartManagers.XmlPartManagerBase partManager, out int v)
		{
			v = DefaultV;

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var name = attribute.AttributeName;

				string strictName = name.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictName)
				{
					case CommonAttributes.v:
						v = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// v is always written, even when it equals the default. The element is left open for the
		/// caller to close.
		/// </summary>
		internal static void Write(Core.PartManagers.XmlPartManagerBase partManager, string elementName, int v)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string value = null;
			string attribute = null;

			attribute = "v";
			value = v.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribute, value);
		}
		#endregion //Internal Methods

		#region Public Methods
		public override string ToString()
		{
			var type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}
		#endregion //Public Methods

		#endregion //Methods
	}

	/// <summary>
	/// On-off element. Chart-style contexts use only val; in the SML context it carries c, cp, f, u
	/// and v attributes plus repeated CT_X children.
	/// </summary>
	internal class CT_Boolean : CT_CommonTypeBase, Core.ISupportSetProperty
	{
		/// <summary>
		/// A missing val attribute means true, not false.
		/// </summary>
		private const bool DefaultVal = true;
		#region Constructor

		public CT_Boolean(ElementNamespaceContext context) : base(context)
		{
			this.X = new List<CT_X>();
		}
		#endregion //Constructor

		#region Properties
		public bool? Val { get; set; }

		/// <summary>
		/// Val null resolves to true; Val false resolves to false.
		/// </summary>
		public bool ValResolved
		{
			get
			{
				if (!this.Val.HasValue)
					return DefaultVal;

				return this.Val.Value;
			}
		}

		public List<CT_X> X { get; private set; }

		public bool V { get; set; }

		public bool U { get; set; }

		public bool F { get; set; }

		public string C { get; set; }

		public uint Cp { get; set; }
		#endregion //Properties

		#region METHODS

		#region Operator Overloading
		/// <summary>
		/// A null instance converts to false, but an instance with no val converts to true, so the
		/// two cases are not interchangeable.
		/// </summary>
		public static implicit operator bool(CT_Boolean instance)
		{
			if (instance == null)
				return false;

			return instance.ValResolved;
		}

		/// <summary>
		/// Converting from bool always uses the Chart context, so saving the result writes only
		/// val.
		/// </summary>
		public static implicit operator CT_Boolean(bool value)
		{
			return new CT_Boolean(ElementNamespaceContext.Chart) { Val = value };
		}
		#endregion //Operator Overloading

		#region Internal Methods

		/// <summary>
		/// The CT_X list starts empty here and is filled afterwards through SetProperty as child
		/// elements are parsed.
		/// </summary>
		internal static CT_Boolean Read(Core.PartManagers.XmlPartManagerBase partManager, ElementNamespaceContext context)
		{
			bool? val = null;
			bool v;
			bool u;
			bool f;
			string c;
			uint cp;

			Read(partManager, out val, out v, out u, out f, out c, out cp);

			return new CT_Boolean(context)
			{
				C = c,
				Cp = cp,
				F = f,
				U = u,
				V = v,
				Val = val
			};
		}

		/// <summary>
		/// Every output starts at its type's default, so val stays null when absent and later
		/// resolves to true. cp uses uint.Parse, which throws on a negative or malformed value.
		/// </summary>
		private static void Read(Core.PartManagers.XmlPartManagerBase partManager, out bool? val, out bool v, out bool u, out bool f, out string c, out uint cp)
		{
			val = default(bool?);
			v = default(bool);
			u = default(bool);
			f = default(bool);
			c = default(string);
			cp = default(uint);

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var name = attribute.AttributeName;

				string strictName = name.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictName)
				{
					case CommonAttributes.val:
						val = ST_OnOff.ParseBool(attribute.Value);
						break;

					case CommonAttributes.v:
						v = ST_OnOff.ParseBool(attribute.Value);
						break;

					case CommonAttributes.u:
						u = ST_OnOff.ParseBool(attribute.Value);
						break;

					case CommonAttributes.f:
						f = ST_OnOff.ParseBool(attribute.Value);
						break;

					case CommonAttributes.c:
						c = attribute.Value;
						break;

					case CommonAttributes.cp:
						cp = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;

				}
			}
		}

		/// <summary>
		/// ValResolved is passed rather than Val, so an element read without val is written back
		/// with an explicit true value.
		/// </summary>
		internal static void Write(Core.PartManagers.XmlPartManagerBase partManager, string elementName, string nsPrefix, CT_Boolean instance)
		{
			Write(partManager, elementName, nsPrefix, instance.Context, instance.C, instance.Cp, instance.F, instance.U, instance.V, instance.ValResolved);
		}

		/// <summary>
		/// In the SML context only c (when non-null), cp, f, u and v are written, and val is not.
		/// In any other context only val is written. The element is left open in both cases.
		/// </summary>
		internal static void Write(Core.PartManagers.XmlPartManagerBase partManager, string elementName, string nsPrefix, ElementNamespaceContext context, string c, uint cp, bool f, bool u, bool v, bool val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, nsPrefix);

			string value = null;
			string attribute = null;

			if (context == ElementNamespaceContext.SML)
			{
				if (c != null)
				{
					attribute = "c";
					value = c;
					partManager.XmlWriteManager.WriteAttribute(attribute, value);
				}

				attribute = CommonAttributes.cp;
				value = cp.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attribute, value);

				attribute = CommonAttributes.f;
				value = ST_OnOff.ToString(f);
				partManager.XmlWriteManager.WriteAttribute(attribute, value);

				attribute = CommonAttributes.u;
				value = ST_OnOff.ToString(u);
				partManager.XmlWriteManager.WriteAttribute(attribute, value);

				attribute = CommonAttributes.v;
				value = ST_OnOff.ToString(v);
				partManager.XmlWriteManager.WriteAttribute(attribute, value);

				return;
			}
			else
			{
				attribute = CommonAttributes.val;
				value = ST_OnOff.ToString(val);
				partManager.XmlWriteManager.WriteAttribute(attribute, value);
			}
		}

		#endregion //Internal Methods

		#region Public Methods
		/// <summary>
		/// The order matters: the outer element is opened first, each CT_X child is opened and
		/// closed inside it, and the outer element is closed last. Starts go to
		/// partManager.XmlWriteManager while ends go to writer, so both must refer to the same
		/// writer. CT_X children are written only for SML; for other contexts they are dropped.
		/// </summary>
		public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, string elementName, string nsPrefix)
		{
			Write(partManager, elementName, nsPrefix, this);

			var context = this.Context;

			if (context == ElementNamespaceContext.SML && this.X.Count > 0)
			{
				foreach (var x in this.X)
				{
					CT_X.Write(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/v", x.V);
					writer.WriteEndElement();
				}
			}

			writer.WriteEndElement();
		}
		#endregion //Public Methods

		#region ISupportSetProperty
		/// <summary>
		/// Only X is handled; a value that is not a CT_X is added as a null entry.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.X:
					this.X.Add(value as CT_X);
					break;

				default:
					break;
			}
		}
		#endregion //ISupportSetProperty

		#region Overrides
		/// <summary>
		/// For example, an instance with no val prints as "CT_Boolean (True)".
		/// </summary>
		public override string ToString()
		{
			var type = GetType();
			if (type != null)
				return string.Format("{0} ({1})", type.Name, ValResolved);

			return base.ToString();
		}
		#endregion //Overrides

		#endregion //Methods
	}

	internal class CT_UnsignedInt
	{
		#region Properties

		public uint Val { get; set; }

		#endregion //Properties

		#region METHODS

		#region Operator Overloading
		/// <summary>
		/// A null instance converts to 0.
		/// </summary>
		public static implicit operator uint(CT_UnsignedInt instance)
		{
			if (instance == null)
				return 0;

			return instance.Val;
		}

		public static implicit operator CT_UnsignedInt(uint value)
		{
			return new CT_UnsignedInt() { Val = value };
		}
		#endregion //Operator Overloading

		#region Internal Methods

		/// <summary>
		/// allowSignNegation lets a value with a leading minus sign be read as its magnitude
		/// instead of falling back to 0.
		/// </summary>
		internal static CT_UnsignedInt Read(Core.PartManagers.XmlPartManagerBase partManager, bool allowSignNegation = false)
		{
			uint val;

			Read(partManager, out val, allowSignNegation);

			return new CT_UnsignedInt() { Val = val };
		}

		/// <summary>
		/// val starts at 0, and an empty val attribute returns 0 straight away. "5" parses on the
		/// first try and returns 5. "-1" fails the unsigned parse, which also resets val to 0.
		/// Without allowSignNegation the loop then continues and the result stays 0. A successful
		/// parse returns at once, so any later attributes are not examined.
		/// </summary>
		private static void Read(Core.PartManagers.XmlPartManagerBase partManager, out uint val, bool allowSignNegation = false)
		{
			val = 0;

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var name = attribute.AttributeName;

				string strictName = name.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictName)
				{
					case CommonAttributes.val:
						string attrVal = attribute.Value;
						if (string.IsNullOrEmpty(attrVal))
							return;

						// Odd test case, but this was caused by a value of '-1' for a label offset.
						if (uint.TryParse(attrVal, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
							return;

						// If it failed to parse, check whether it has a sign indicator and try stripping it off for signed support
						if (allowSignNegation && attrVal[0] == '-')
						{
							// The sign is dropped, so "-1" becomes "1" and val ends up as 1 rather
							// than a negative number.
							attrVal = attrVal.Substring(1);
							if (uint.TryParse(attrVal, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
								return;
						}

						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// val is always written, zero included. The element is left open.
		/// </summary>
		internal static void Write(Core.PartManagers.XmlPartManagerBase partManager, string elementName, string nsPrefix, uint val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, nsPrefix);

			string value = null;
			string attribute = null;

			attribute = "val";
			value = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribute, value);
		}
		#endregion //Internal Methods

		#region Public Methods
		/// <summary>
		/// Write opens the element with its attribute and the writer closes it, so Write and Save
		/// must not both be used to close one element.
		/// </summary>
		public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, string elementName, string nsPrefix)
		{
			Write(partManager, elementName, nsPrefix, this.Val);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			var type = this.GetType();
			if (type != null)
				return string.Format("{0} ({1})", type.Name, this.Val);

			return base.ToString();
		}
		#endregion //Public Methods

		#endregion //Methods
	}

	internal class CT_Double
	{
		#region Properties

		public double Val { get; set; }

		#endregion //Properties

		#region METHODS

		#region Operator Overloading
		/// <summary>
		/// A null instance converts to 0.
		/// </summary>
		public static implicit operator double(CT_Double instance)
		{
			if (instance == null)
				return 0;

			return instance.Val;
		}

		public static implicit operator CT_Double(double value)
		{
			return new CT_Double() { Val = value };
		}
		#endregion //Operator Overloading

		#region Internal Methods

		internal static CT_Double Read(Core.PartManagers.XmlPartManagerBase partManager)
		{
			double val;
			Read(partManager, out val);

			return new CT_Double() { Val = val };
		}

		/// <summary>
		/// val is 0 when the attribute is absent. double.Parse uses the invariant culture, so "1.5"
		/// reads as 1.5 whatever the current culture is.
		/// </summary>
		private static void Read(Core.PartManagers.XmlPartManagerBase partManager, out double val)
		{
			val = 0;

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var name = attribute.AttributeName;

				string strictName = name.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictName)
				{
					case CommonAttributes.val:
						val = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// The "R" round-trip format makes the text parse back to the same double; 0.1 is written
		/// as "0.1", not as a longer expansion.
		/// </summary>
		internal static void Write(Core.PartManagers.XmlPartManagerBase partManager, string elementName, string nsPrefix, double val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, nsPrefix);

			string value = null;
			string attribute = null;

			attribute = "val";
			value = val.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribute, value);
		}
		#endregion //Internal Methods

		#region Public Methods
		/// <summary>
		/// A null nsPrefix falls back to "c", so callers writing that prefix may omit it.
		/// </summary>
		public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, string elementName, string nsPrefix = null)
		{
			if (nsPrefix == null)
				nsPrefix = "c";

			Write(partManager, elementName, nsPrefix, this.Val);
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			var type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}
		#endregion //Public Methods

		#endregion //Methods
	}

	/// <summary>
	/// Local attribute names that the Read methods compare against the strict qualified names and
	/// that several Write methods use as attribute names.
	/// </summary>
	internal class CommonAttributes
	{
		public const string c = "c";
		public const string cp = "cp";
		public const string f = "f";
		public const string u = "u";
		public const string uri = "uri";
		public const string v = "v";
		public const string val = "val";
	}
}
