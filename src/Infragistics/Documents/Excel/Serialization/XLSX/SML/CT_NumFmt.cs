using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// A custom number format: the id that cell styles refer to, and its format code text.
	/// </summary>
	[CLSCompliant( false )]
	internal class CT_NumFmt
	{
		#region NumFmtId

		/// <summary>
		/// NumFmt
		///</summary>
		public uint NumFmtId
		{
			get;
			set;
		}

		#endregion NumFmtId

		#region FormatCode

		/// <summary>
		/// FormatCode
		///</summary>
		public string FormatCode
		{
			get;
			set;
		}

		#endregion FormatCode

		#region Construction and Destruction
		#region Read

		/// <summary>
		/// Reads an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="numFmtId">Required. Specifies the number format for which a format code is specified.</param>
		/// <param name="formatCode">Required. Specifies the number format code for the defined number format.
		/// This number format code is a string that specifies the exact formatting which shall be applied to a cell's data when displayed via the UI.
		/// For example, if the value for this attribute was "#,##0.00" for this defined number format, then this numFmt element would cause the application to display numbers with a thousands separator and 2 digits of precision to any cell whose format was mapped with this defined number format.
		/// For a full list of all valid and allowable number format codes which can be specified here, please see the documentation for the styleSheet element as well as the documentation for the valid complex type (ST_NumFmt, §18.8.31) for this element.</param>
		internal static void Read( XmlPartManagerBase partManager, out uint numFmtId, out string formatCode )
		{
			// If numFmtId is absent it stays 0. That is indistinguishable from an explicit id of
			// 0.
			numFmtId = 0;
			formatCode = null;
			// Parse attributes
			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qualifiedNameInfo = attr.AttributeName;
				string attrName = qualifiedNameInfo.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attrName )
				{
					case "numFmtId":
						// Parsing uses the invariant culture, so digits read the same on any
						// machine locale. uint.Parse throws on a negative value, on non-digits, or
						// on anything above 4294967295.
						numFmtId = uint.Parse( attr.Value, CultureInfo.InvariantCulture );
						break;
					case "formatCode":
						// The format code is kept verbatim, for example "#,##0.00".
						formatCode = attr.Value;
						break;
				}
			}
		}
		#endregion Read

		#region Write

		/// <summary>
		/// Writes an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName">The element name of the content that will be written.</param>
		/// <param name="formatCode">Required. Specifies the number format code for the defined number format.
		/// This number format code is a string that specifies the exact formatting which shall be applied to a cell's data when displayed via the UI.
		/// For example, if the value for this attribute was "#,##0.00" for this defined number format, then this numFmt element would cause the application to display numbers with a thousands separator and 2 digits of precision to any cell whose format was mapped with this defined number format.
		/// For a full list of all valid and allowable number format codes which can be specified here, please see the documentation for the styleSheet element as well as the documentation for the valid complex type (ST_NumFmt, §18.8.31) for this element.</param>
		/// <param name="numFmtId">Required. Specifies the number format for which a format code is specified.</param>
		internal static void Write( XmlPartManagerBase partManager, string elementName, string formatCode, uint numFmtId )
		{
			// Write start element
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string value = null;
			string attrName = null;

			// Write optional attributes
			if ( formatCode != null )
			{
				attrName = "formatCode";
				value = formatCode;
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write required attributes
			attrName = "numFmtId";
			// The id is always written, using invariant digits, for example 164 becomes "164".
			value = numFmtId.ToString( CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute( attrName, value );
		}
		#endregion Write
		#endregion Construction and Destruction

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		}

		#endregion ToString
	}
}
