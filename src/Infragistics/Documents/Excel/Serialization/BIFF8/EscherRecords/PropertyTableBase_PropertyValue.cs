using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// One property of an Office Art property table ([MS-ODRAW] OfficeArtFOPTE): its identifier, whether it is a
	/// BLIP identifier or a complex property, and its value - the 32-bit value, or for a complex property the
	/// <see cref="Infragistics.Documents.Core.BinaryData"/> of its data once that is read (before, the data's length).
	/// Properties order by their identifier, the order in which a table holds them.
	/// </summary>
	internal class PropertyTableBase_PropertyValue : IComparable<PropertyTableBase_PropertyValue>
	{
		#region Member Variables

		private readonly PropertyType propertyType;
		private readonly bool isComplex;
		private readonly bool isBlipId;
		private object value;

		#endregion // Member Variables

		#region Constructors

		public PropertyTableBase_PropertyValue( PropertyType propertyType, object value )
			: this( propertyType, value, value is Infragistics.Documents.Core.BinaryData, false )
		{
		}

		public PropertyTableBase_PropertyValue( PropertyType propertyType, object value, bool isComplex, bool isBlipId )
		{
			this.propertyType = propertyType;
			this.value = value;
			this.isComplex = isComplex;
			this.isBlipId = isBlipId;
		}

		#endregion // Constructors

		#region Properties

		public PropertyType PropertyType
		{
			get { return this.propertyType; }
		}

		public object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		public bool IsComplex
		{
			get { return this.isComplex; }
		}

		public bool IsBlipId
		{
			get { return this.isBlipId; }
		}

		/// <summary>
		/// True for the complex properties whose data is an IMsoArray ([MS-ODRAW] IMsoArray: a count, the count allocated
		/// and the size of an element, then the elements): the vertices, segments, handles, guides, inscribed rectangles
		/// and connection sites of a geometry, the shade colours of a fill, the dash style of a line, the wrap polygon
		/// and the relation table of a shape.
		/// </summary>
		public bool IsIMsoArray
		{
			get
			{
				switch ( (ushort)this.propertyType )
				{
					case 0x0145:	// pVertices
					case 0x0146:	// pSegmentInfo
					case 0x0151:	// pConnectionSites
					case 0x0152:	// pConnectionSitesDir
					case 0x0155:	// pAdjustHandles
					case 0x0156:	// pGuides
					case 0x0157:	// pInscribe
					case 0x0197:	// fillShadeColors
					case 0x01CE:	// lineDashStyle
					case 0x0383:	// pWrapPolygonVertices
					case 0x03A5:	// pRelationTbl
						return true;
				}

				return false;
			}
		}

		#endregion // Properties

		#region IComparable<PropertyTableBase_PropertyValue> Members

		public int CompareTo( PropertyTableBase_PropertyValue other )
		{
			return ( (ushort)this.propertyType ).CompareTo( (ushort)other.propertyType );
		}

		#endregion // IComparable<PropertyTableBase_PropertyValue> Members
	}
}
