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
	/// A pattern fill: the pattern type plus its foreground and background colours.
	/// </summary>
	[CLSCompliant( false )]
	internal class CT_PatternFill : ISupportSetProperty
	{
		#region Construction and Destruction

		#region Constructor

		public CT_PatternFill()
		{
		}

		#endregion Constructor
		
		#endregion Construction and Destruction

		#region FgColor

		public Excel2007.ColorInfo FgColor
		{
			get;
			set;
		}

		#endregion FgColor

		#region BgColor

		public Excel2007.ColorInfo BgColor
		{
			get;
			set;
		}

		#endregion BgColor

		#region PatternType

		public ST_PatternType? PatternType
		{
			get;
			set;
		}

		#endregion PatternType

		#region Read

		/// <summary>
		/// Reads an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="patternType">Optional. Is an optional attribute which specifies the pattern which shall be applied to the cell. If a pattern is specified, it can optionally be formatted using the cell's background and foreground color attributes.</param>
		internal static void Read( XmlPartManagerBase partManager, out ST_PatternType? patternType )
		{
			// Null means no patternType attribute, which is kept distinct from an explicit none.
			patternType = null;

			// Parse attributes
			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qualifiedNameInfo = attr.AttributeName;
				string attrName = qualifiedNameInfo.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attrName )
				{
					case "patternType":
						// none is passed to the enum parser as the default value for this
						// attribute.
						patternType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue( attr.Value, ST_PatternType.none );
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
		/// <param name="patternType">Optional. Is an optional attribute which specifies the pattern which shall be applied to the cell. If a pattern is specified, it can optionally be formatted using the cell's background and foreground color attributes.</param>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_PatternType? patternType = null )
		{
			// Write start element
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string value = null;
			string attrName = null;

			// Write optional attributes
			if ( patternType.HasValue )
			{
				// The attribute is only written when a value is set, so a null read back stays
				// absent on write.
				attrName = "patternType";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString( patternType.Value );
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}
		}

		#endregion Write

		#region ISuportSetProperty Members

		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch ( propId )
			{
				// The colours come from child elements through SetProperty, not from Read. Read
				// only handles patternType. A value of the wrong type is stored as null.
				case ElementPropertyIds.BgColor:
					BgColor = value as Excel2007.ColorInfo;
					break;
				case ElementPropertyIds.FgColor:
					FgColor = value as Excel2007.ColorInfo;
					break;
			}
		}

		#endregion ISuportSetProperty Members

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
