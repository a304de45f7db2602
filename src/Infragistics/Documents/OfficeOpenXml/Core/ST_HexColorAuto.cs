/*
 * Represents the keyword auto as a value with no state, so every instance is interchangeable.
 * TryParse accepts only the exact string "auto", ToString writes it back, and any two instances
 * compare equal.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
    using Infragistics.Documents.Core;

    internal struct ST_HexColorAuto
    {
        internal static readonly ST_HexColorAuto Auto = new ST_HexColorAuto();

        public override bool Equals( object obj )
        {
            {
                ST_HexColorAuto? v = obj as ST_HexColorAuto?;
                if ( v == null )
                    return false;

                return this == v.GetValueOrDefault();
            }
        }

        public override int GetHashCode()
        {
            return 0;
        }

        #region Parse/TryParse

        public static ST_HexColorAuto Parse( string value )
        {
            var v = TryParse( value );
            return v.HasValue
                ? v.GetValueOrDefault()
                : throw value.CreateFormatException<ST_HexColorAuto>();
        }

        public static ST_HexColorAuto? TryParse( string value )
        {
            // Ordinal, case-sensitive comparison, so "Auto", "AUTO" or a null string yields null.
            return value != "auto"
                ? null
                : Auto;
        }

        #endregion // Parse/TryParse

        #region ToString

        public override string ToString()
        {
            return "auto";
        }

        #endregion // ToString

        #region Operators

        public static bool operator ==( ST_HexColorAuto a, ST_HexColorAuto b )
        {
            // There are no fields to compare, which is also why GetHashCode returns a constant.
            return true;
        }

        public static bool operator !=( ST_HexColorAuto a, ST_HexColorAuto b )
        {
            return false;
        }

        #endregion // Operators
    }
}
