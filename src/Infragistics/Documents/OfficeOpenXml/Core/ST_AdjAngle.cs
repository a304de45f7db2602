/*
 * Holds an adjustable angle attribute as either an ST_Angle or a guide name; the constructors set
 * only one of the two. Parse tries the angle form first and stores any string the angle parser
 * rejects as a guide name, so it returns a value instead of failing; ToString writes back
 * whichever form is set.
 */
#region Using directives


using Infragistics.Documents.Excel;
using System.Diagnostics.Contracts;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Providing type safety and some utility for attrbiute value of ST_AdjAngle whose attribute type is defined as union of ST_GeomGuideName or ST_Angle.
    /// </summary>
    internal struct ST_AdjAngle
    {
        private readonly ST_Angle? _value1;
        private readonly ST_GeomGuideName? _value2;

        internal ST_AdjAngle( string guideName )
        {
            _value1 = null; 
            _value2 = new ST_GeomGuideName( guideName );
        }

        internal ST_AdjAngle( ST_Angle angle )
        {
            _value1 = angle; 
            _value2 = null;
        }

		internal ST_GeomGuideName? GuideName
		{
			get
			{
				return _value2;
			}
		}

		internal ST_Angle? Angle
		{
			get
			{
				return _value1;
			}
		}

		/// <summary>
		/// Example: a string that ST_Angle.TryParse accepts ends up in Angle; any other string,
		/// such as a guide name, is kept verbatim in GuideName.
		/// </summary>
		internal static ST_AdjAngle Parse( string value )
        {
			ST_Angle? v1 = ST_Angle.TryParse( value );
			if ( v1 != null )
			{
				return new ST_AdjAngle( v1.Value );
			}
			
			return new ST_AdjAngle( value ); 
        }

        internal static string ToString( ST_AdjAngle instance )
        {
			if ( instance.Angle != null )
			{
				return instance.Angle.Value.ToString();
			}
			
			if ( instance.GuideName != null )
			{
				return instance.GuideName.Value.ToString();
			}
			
			// Reached only for a default instance, where both fields are null.
			return string.Empty;
        }
    }
}
