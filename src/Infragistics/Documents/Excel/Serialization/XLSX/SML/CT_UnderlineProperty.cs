using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel;
using System.Diagnostics.CodeAnalysis;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// Data holder for an underline style element; the underline kind is its only attribute.
	/// </summary>
	[CLSCompliant( false )]
	internal class CT_UnderlineProperty
	{
		#region Val

		public ST_UnderlineValues? Val
		{
			get;
			set;
		}

		#endregion Val

		/// <summary>
		/// Reads an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="val">Required.</param>
		internal static void Read( XmlPartManagerBase partManager, out ST_UnderlineValues? val )
		{
			// Null means the attribute was absent. The caller tells "no val" apart from an
			// explicit value by this, so don't give it a non-null default.
			val = null;
			// Parse attributes
			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qualifiedNameInfo = attr.AttributeName;
				string attrName = qualifiedNameInfo.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attrName )
				{
					case "val":
						// _single is passed to the enum parser as the default value for this
						// attribute.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue( attr.Value, ST_UnderlineValues._single );
						break;
				}
			}
		}

		/// <summary>
		/// Writes an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName">The element name of the content that will be written.</param>
		/// <param name="val">Optional.</param>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_UnderlineValues? val = null )
		{
			// Write start element
			partManager.XmlWriteManager.WriteStartElement( elementName );

			// Write only opens the element and adds attributes. Closing the element is left to the
			// caller.
			string value = null;
			string attrName = null;

			// Write optional attributes
			if ( val.HasValue )
			{
				attrName = "val";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString( val.Value );
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}
		}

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
