using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Diagnostics.CodeAnalysis;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// Data holder for the baseline, superscript or subscript position of a text run.
	/// </summary>
	[CLSCompliant( false )]
	internal class CT_VerticalAlignFontProperty
	{
		#region Val

		public ST_VerticalAlignRun Val
		{
			get;
			set;
		}

		#endregion Val

		/// <summary>
		/// Reads an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="val">Required.This element specifies whether text shall be aligned in baseline, superscript, or subscript positions.</param>
		internal static void Read( XmlPartManagerBase partManager, out ST_VerticalAlignRun val )
		{
			// This value is not nullable, so a missing val attribute reads the same as an explicit
			// baseline.
			val = ST_VerticalAlignRun.baseline;
			// Parse attributes
			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qualifiedNameInfo = attr.AttributeName;
				string attrName = qualifiedNameInfo.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attrName )
				{
					case "val":
						// baseline is passed to the enum parser as the default value for this
						// attribute.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue( attr.Value, ST_VerticalAlignRun.@baseline );
						break;
				}
			}
		}

		/// <summary>
		/// Writes an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName">The element name of the content that will be written.</param>
		/// <param name="val">Required.This element specifies whether text shall be aligned in baseline, superscript, or subscript positions.</param>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_VerticalAlignRun val )
		{
			// Write start element
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string value = null;
			string attrName = null;

			// Write required attributes
			attrName = "val";
			// val is required, so it is written every time, including when it is baseline.
			value = XmlNamespaceDefinitionBase.GetEnumAttributeString( val );
			partManager.XmlWriteManager.WriteAttribute( attrName, value );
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
