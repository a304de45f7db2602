using System;
using System.Diagnostics;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// Defines the Spreadsheetml2006/main (Excel-specific) namespace.
	/// </summary>
	internal sealed class Excel2006Main : XmlNamespaceDefinitionBase
	{
		#region constants

		/// <summary>
		/// The URI of this namespace.
		/// </summary>
		internal const string Namespace = "http://schemas.microsoft.com/office/excel/2006/main";

		/// <summary>
		/// The standard namespace prefix for this namespace.
		/// </summary>
		internal const string _NamespacePrefix = "xm";

		// f element
		/// <summary>
		/// <!-- The value of this element is an Array, Data Table, Conditional Formatting, or Shared Formula formula, in A1 reference form. -->
		/// </summary>
		public const string f = Namespace + "/f";

		// sqref element
		/// <summary>
		/// <!-- The value of this element is an Array, Data Table, Conditional Formatting, or Shared Formula formula, in A1 reference form. -->
		/// </summary>
		public const string sqref = Namespace + "/sqref";
		#endregion //constants

		#region constructors

		/// <summary>
		/// Initializes a new <see cref="Excel2006Main"/> definition.
		/// </summary>
		private Excel2006Main()
		{
		}

		#endregion //constructors

		#region properties

		#region NamespacePrefix

		/// <summary>
		/// Returns the standard namespace prefix for this namespace (overridden).
		/// </summary>
		public override string NamespacePrefix
		{
			// This prefix is also passed directly by WriteFElement and WriteSqrefElement, so they
			// must stay consistent.
			get { return _NamespacePrefix; }
		}

		#endregion //NamespacePrefix

		#endregion //properties

		#region methods

		#region GetNamespaceUri (overridden)

		/// <summary>
		/// Returns the appropriate namespace for the specified conformance (overridden).
		/// </summary>
		/// <param name="conformance">The desired conformance.</param>
		/// <returns>The namespace URI.</returns>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
			}

			// This namespace has a single URI, so every conformance class, Transitional or Strict,
			// maps to it; the empty switch selects nothing.
			return Namespace;
		}

		#endregion //GetNamespaceUri (overridden)

		#region ReadFElement

		/// <summary>
		/// Reads a f element (v2-299) that represents an <see cref="ST_Formula"/>.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		/// <param name="value">The parsed value.</param>
		public static void ReadFElement(XmlPartManagerBase partManager, out string value)
		{
			// No space preservation is applied, so the formula is read as a plain string value.
			ReadXmlStringElement(partManager, f, out value, PreserveSpaceMode.None);
		}

		#endregion //ReadFElement

		#region WriteFElement

		/// <summary>
		/// Writes a f element (v2-299) that represents an <see cref="ST_Formula"/>.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="value">The value to write.</param>
		public static void WriteFElement(XmlPartManagerBase partManager, string value)
		{
			// The null argument and PreserveSpaceMode.None mean no extra attribute is written, and
			// no xml:space handling is applied to the formula text.
			WriteXmlStringElement(partManager, f, _NamespacePrefix, value, null, PreserveSpaceMode.None);
		}

		#endregion //WriteFElement

		#region ReadSqrefElement

		/// <summary>
		/// Reads a sqref element (v2-300) that represents an ST_Sqref.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		/// <param name="value">The parsed value.</param>
		public static void ReadSqrefElement(XmlPartManagerBase partManager, out string value)
		{
			// sqref is read as a raw string holding a space-separated list of cell ranges; no
			// splitting into ranges happens here.
			ReadXmlStringElement(partManager, sqref, out value, PreserveSpaceMode.None);
		}

		#endregion //ReadSqrefElement

		#region WriteSqrefElement

		/// <summary>
		/// Writes a sqref element (v2-300) that represents an ST_Sqref.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="value">The value to write.</param>
		public static void WriteSqrefElement(XmlPartManagerBase partManager, string value)
		{
			// The range list is written exactly as given, under the xm prefix, with no space
			// preservation applied.
			WriteXmlStringElement(partManager, sqref, _NamespacePrefix, value, null, PreserveSpaceMode.None);
		}

		#endregion //WriteSqrefElement

		#endregion //methods

		#region static members

		/// <summary>
		/// Gets the singleton instance of the <see cref="Excel2006Main"/> definition.
		/// </summary>
		public static readonly Excel2006Main Instance = new Excel2006Main();

		#endregion //static members
	}
}
