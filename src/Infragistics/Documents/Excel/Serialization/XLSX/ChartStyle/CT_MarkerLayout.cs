using System;
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;
using XLSX_ChartStyle = Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	///<summary>
	///Marker Layout.
	///This class contains Marker Layout.
	///</summary>
	///<remarks>Represents the following schema fragment.
	///<complexType name="CT_MarkerLayout">
	///  <attribute name="symbol" type="ST_MarkerStyle" />
	///  <attribute name="size" type="ST_MarkerSize" />
	///</complexType></remarks>
	internal class CT_MarkerLayout
	{
#region Private Members

		private ST_MarkerStyle? symbolField;

		private byte? sizeField;

#endregion //Private Members

#region Public Members

		/// <summary>
		/// Gets/Sets a user defined marker symbol.
		/// </summary>
		public ST_MarkerStyle? Symbol
		{
			get
			{
				return this.symbolField;
			}

			set
			{
				this.symbolField = value;
			}
		}

		/// <summary>
		/// Gets/Sets a user defined size for the marker.
		/// </summary>
		public byte? Size
		{
			get
			{
				return this.sizeField;
			}

			set
			{
				this.sizeField = value;
			}
		}

#endregion //Public Members
#region Infragistics Methods

		/// <summary>
		/// Both outputs start as null, so an absent attribute stays unset rather than taking a
		/// default.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_MarkerStyle? symbol, out byte? size )
		{
			symbol = null;
			size = null;
			foreach(AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch(attributeName)
				{
					case "symbol":
						// A symbol value that does not parse falls back to none, which is a
						// non-null value and differs from an absent attribute.
						symbol = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_MarkerStyle>( attribute.Value, ST_MarkerStyle.none );
						break;
					case "size":
						// Size is parsed with the invariant culture. Text that is not an integer
						// from 0 to 255 makes byte.Parse throw, and the exception is not caught
						// here.
						size = byte.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
				}
			}
		}
		/// <summary>
		/// Opens the element in the cs namespace and writes only the attributes that have values;
		/// the caller closes the element. Size is written before symbol, and attribute order
		/// carries no meaning in XML.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, byte? size = null, ST_MarkerStyle? symbol = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "cs" );

			string nodeValue = null;
			string attributeName = null;
			if(size != null)
			{
				attributeName = "size";
				// Uses the invariant culture so the number is written the same way on every
				// machine, matching how Read parses it.
				nodeValue = size.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, nodeValue );
			}
			if(symbol != null)
			{
				attributeName = "symbol";
				nodeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_MarkerStyle>( symbol.Value );
				partManager.XmlWriteManager.WriteAttribute( attributeName, nodeValue );
			}

		}
#endregion // Infragistics Methods
		public override string ToString( )
		{
			Type type = this.GetType( );
			if ( type == null )
				return base.ToString( );

			return type.Name;
		}
#region XML fragments

		#region Base XML Schema Fragment
//  <complexType name="CT_MarkerLayout">
//    <attribute name="symbol" type="ST_MarkerStyle" />
//    <attribute name="size" type="ST_MarkerSize" />
//  </complexType>
//  <complexType name="CT_MarkerLayout">
//   <attribute name="symbol" type="ST_MarkerStyle">
//    <annotation>
//     <documentation>Marker Symbol.</documentation>
//    </annotation>
//   </attribute>
//   <attribute name="size" type="ST_MarkerSize">
//    <annotation>
//     <documentation>User defined Size.</documentation>
//    </annotation>
//   </attribute>
//  </complexType>

		#endregion // Base XML Schema Fragment
#endregion //XML fragments

	}
}
