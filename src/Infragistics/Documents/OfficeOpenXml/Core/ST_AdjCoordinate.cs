/*
 * Holds an adjustable coordinate attribute as either an ST_Coordinate or a guide name. Parse
 * prefers the coordinate reading and otherwise treats the whole string as a guide name, so it
 * returns a value whenever the coordinate parser rejects its input. ToString emits the coordinate
 * if one is present, otherwise the guide name.
 */
#region Using directives


using Infragistics.Documents.Excel;
using System.Diagnostics.Contracts;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Providing type safety and some utility for attrbiute value of ST_AdjCoordinate whose attribute type is defined as union of ST_GeomGuideName or ST_Coordinate.
	/// </summary>
	internal struct ST_AdjCoordinate
    {
        #region Member Variables

        /// <summary>
        /// Each constructor sets one of these fields and leaves the other null; the properties
        /// reveal which form is held by which one is non-null.
        /// </summary>
        private readonly ST_Coordinate? _value1;
        private readonly ST_GeomGuideName? _value2;

        #endregion // Member Variables

        #region Constructor

        internal ST_AdjCoordinate( string guideName )
        {
            _value1 = null; 
			_value2 = new ST_GeomGuideName( guideName );
		}
        internal ST_AdjCoordinate( ST_Coordinate coordinate )
        {
            _value1 = coordinate; _value2 = null;
        }

        #endregion // Constructor

		#region Properties

		internal ST_GeomGuideName? GuideName
		{
			get
			{
				return _value2;
			}
		}

		internal ST_Coordinate? Coordinate
		{
			get
			{
				return _value1;
			}
		}

		#endregion Properties

		internal static ST_AdjCoordinate Parse( string value )
        {
			ST_Coordinate? coordinate = ST_Coordinate.TryParse( value );
			if ( coordinate != null )
			{
				return new ST_AdjCoordinate( coordinate.Value ); 
			}
			
			return new ST_AdjCoordinate( value ); 
        }

        internal static string ToString( ST_AdjCoordinate instance )
        {
			if ( instance.Coordinate != null )
			{
				return instance.Coordinate.Value.ToString();
			}

			if ( instance.GuideName != null )
			{
				return instance.GuideName.Value.ToString();
			}

			// Only a default instance, with neither field set, serializes to an empty string.
			return string.Empty;
        }
    }
}
