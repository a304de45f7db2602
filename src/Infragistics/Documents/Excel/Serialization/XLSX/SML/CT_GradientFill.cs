using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// A gradient fill: its stops plus an optional type, angle and focus rectangle.
	/// </summary>
	[CLSCompliant( false )]
	internal class CT_GradientFill : ISupportSetProperty
	{
		#region Par1

		#region Construction and Destruction
		#region Constructor

		public CT_GradientFill()
		{
			// The list is created up front so SetProperty can append stops without a null check.
			this.Stop = new List<DML.CT_GradientStop>();
		}
		#endregion Constructor
		#endregion Construction and Destruction

		#region Stop

		public List<DML.CT_GradientStop> Stop
		{
			get;
			private set;
		}
		#endregion Stop

		#region Type

		private ST_GradientType DefaultType;

		public ST_GradientType? Type
		{
			get;
			set;
		}

		#endregion Type

		#region Degree

		internal const double DefaultDegree = 0;

		public double? Degree
		{
			get;
			set;
		}

		#endregion Degree

		#region Left

		internal const double DefaultLeft = 0;

		public double? Left
		{
			get;
			set;
		}

		#endregion Left

		#region Right

		internal const double DefaultRight = 0;

		public double? Right
		{
			get;
			set;
		}

		#endregion Right

		#region Top

		internal const double DefaultTop = 0;

		public double? Top
		{
			get;
			set;
		}

		#endregion Top

		#region Bottom

		internal const double DefaultBottom = 0;

		public double? Bottom
		{
			get;
			set;
		}

		#endregion Bottom
		#endregion Par1

		#region Construction and Destruction
		#region Read

		/// <summary>
		/// Reads an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="bottom">Optional. Specifies the bottom coordinate, as a ratio with respect to the bounds specified by the ST_RelSizeRect element, which anchors the focus point for the path.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="degree">Optional.Foramt Special Features - Specifies the angle of the color gradient. 
		/// When CT_GradientFill (§18.8.24) is used by rPr (Run Text Properties) element of cfRule (Differential Point) element this attribute shall be ignored.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="left">Optional. Specifies the left coordinate, as a ratio with respect to the bounds specified by the ST_RelSizeRect element, which anchors the focus point for the path.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="right">Optional. Specifies the right coordinate, as a ratio with respect to the bounds specified by the ST_RelSizeRect element, which anchors the focus point for the path.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="top">Optional. Specifies the top coordinate, as a ratio with respect to the bounds specified by the ST_RelSizeRect element, which anchors the focus point for the path.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="type">XMLForm Special Features - Specifies the type of the gradient. Foramt Special Features - If CT_GradientFill (§18.8.24) is used by rPr (Run Text Properties) element of cfRule (Differential Point) this attribute shall be ignored.</param>
		internal static void Read(
			XmlPartManagerBase partManager,
			out ST_GradientType? type,
			out double? degree,
			out double? left,
			out double? right,
			out double? top,
			out double? bottom )
		{
			// Null means the attribute was absent. The Default* constants record the value 0 that
			// applies in that case.
			type = null;
			degree = null;
			left = null;
			right = null;
			top = null;
			bottom = null;

			// Parse attributes
			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qualifiedNameInfo = attr.AttributeName;
				string attrName = qualifiedNameInfo.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attrName )
				{
					case "type":
						// linear is passed to the enum parser as the default value for the type
						// attribute.
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue( attr.Value, ST_GradientType.linear );
						break;
					case "degree":
						// Invariant culture means "0.5" always parses with a dot as the decimal
						// separator. Malformed text throws a FormatException and ends the read.
						degree = double.Parse( attr.Value, CultureInfo.InvariantCulture );
						break;
					case "left":
						left = double.Parse( attr.Value, CultureInfo.InvariantCulture );
						break;
					case "right":
						right = double.Parse( attr.Value, CultureInfo.InvariantCulture );
						break;
					case "top":
						top = double.Parse( attr.Value, CultureInfo.InvariantCulture );
						break;
					case "bottom":
						bottom = double.Parse( attr.Value, CultureInfo.InvariantCulture );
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
		/// <param name="bottom">Optional. Specifies the bottom coordinate, as a ratio with respect to the bounds specified by the ST_RelSizeRect element, which anchors the focus point for the path.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="degree">Optional.Foramt Special Features - Specifies the angle of the color gradient. 
		/// When CT_GradientFill (§18.8.24) is used by rPr (Run Text Properties) element of cfRule (Differential Point) element this attribute shall be ignored.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="left">Optional. Specifies the left coordinate, as a ratio with respect to the bounds specified by the ST_RelSizeRect element, which anchors the focus point for the path.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="right">Optional. Specifies the right coordinate, as a ratio with respect to the bounds specified by the ST_RelSizeRect element, which anchors the focus point for the path.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="top">Optional. Specifies the top coordinate, as a ratio with respect to the bounds specified by the ST_RelSizeRect element, which anchors the focus point for the path.
		/// When this attribute is unspecified, its value shall be assumed to be 0.0.</param>
		/// <param name="type">XMLForm Special Features - Specifies the type of the gradient. Foramt Special Features - If CT_GradientFill (§18.8.24) is used by rPr (Run Text Properties) element of cfRule (Differential Point) this attribute shall be ignored.</param>
		internal static void Write(
			XmlPartManagerBase partManager,
			string elementName,
			double? bottom = null,
			double? degree = null,
			double? left = null,
			double? right = null,
			double? top = null,
			ST_GradientType? type = null )
		{
			// Write start element
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string value = null;
			string attrName = null;
			double doubleProp;

			// Write optional attributes
			if ( bottom.HasValue )
			{
				attrName = "bottom";
				doubleProp = bottom.Value;
				// The "R" round-trip format writes enough digits for the text to parse back to the
				// same double. For example, 0.1 writes "0.1" and 1.0/3 writes its full digit
				// string.
				value = doubleProp.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write optional attributes
			if ( degree.HasValue )
			{
				attrName = "degree";
				doubleProp = degree.Value;
				value = doubleProp.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write optional attributes
			if ( left.HasValue )
			{
				attrName = "left";
				doubleProp = left.Value;
				value = doubleProp.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write optional attributes
			if ( right.HasValue )
			{
				attrName = "right";
				doubleProp = right.Value;
				value = doubleProp.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write optional attributes
			if ( top.HasValue )
			{
				attrName = "top";
				doubleProp = top.Value;
				value = doubleProp.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write optional attributes
			if ( type.HasValue )
			{
				attrName = "type";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString( type.Value );
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}
		}
		#endregion Write
		#endregion Construction and Destruction

		#region ISuportSetProperty Members

		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch ( propId )
			{
				case ElementPropertyIds.Stop:
					// Stops are appended in document order, and that order defines the gradient
					// sequence.
					this.Stop.Add( value as DML.CT_GradientStop );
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
