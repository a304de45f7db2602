using Infragistics.Documents.OfficeOpenXml.Core;
using System.Globalization;
using System.Text;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Unsigned Int 3
    ///
    /// This simple type is used to represent a 3 byte unsigned integer. This simple
    /// type's contents are a hex-coded string as defined in §5.1.2.1.25 ST_HexBinary,
    /// limited to exactly 3 bytes.
    /// </summary>
    internal class ST_HexBinary3
    {
        #region constructors

        /// <summary>
        /// Creates an ST_HexBinary3 from the specified byte values.
        /// </summary>
        /// <param name="r">The first byte.</param>
        /// <param name="g">The second byte.</param>
        /// <param name="b">The third byte.</param>
        private ST_HexBinary3(int r, int g, int b)
        {
            // The casts keep the low eight bits. Parse only ever passes two hex digits per byte,
            // so the values are already in 0 to 255.
            this.R = (byte)r;
            this.G = (byte)g;
            this.B = (byte)b;
        }

        /// <summary>
        /// Parses the specifed value to an ST_HexBinary3 if it has
        /// a valid ST_HexBinary3 value.
        /// </summary>
        /// <param name="attributeValue"></param>
        /// <returns></returns>
        public static ST_HexBinary3 Parse(string attributeValue)
        {
            // Null or empty input returns null instead of throwing, so callers must check the
            // result.
            if (string.IsNullOrEmpty(attributeValue))
                return null;

            // Exactly six characters are required, two hex digits per byte. For example, "1F80C0"
            // gives R = 31, G = 128 and B = 192.
            if (attributeValue.Length != 6)
                return null;

            int R, G, B;

            // Any pair that is not valid hex makes the whole value fail, and the method returns
            // null.
            if ( // test for each value, they should be hex-coded bytes
                int.TryParse(attributeValue.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out R) &&
                int.TryParse(attributeValue.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out G) &&
                int.TryParse(attributeValue.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out B)
                )
            {
                return new ST_HexBinary3(R, G, B);
            }

            return null;
        }
        #endregion // constructors

        #region properties

        public byte R 
        {
            get;
            private set;
        }
        public byte G
        {
            get;
            private set;
        }
        public byte B
        {
            get;
            private set;
        }

        /// <summary>
        /// "X2" always gives two uppercase digits per byte, so R = 31, G = 128, B = 192 becomes
        /// "1F80C0". Parsing this result gives the same three bytes back.
        /// </summary>
        public string ToXLSX()
        {
            StringBuilder sb = new StringBuilder(6);
            sb.Append(this.R.ToString("X2"));
            sb.Append(this.G.ToString("X2"));
            sb.Append(this.B.ToString("X2"));

            return sb.ToString();
        }

        public override string ToString()
        {
            return this.ToXLSX();
        }
        #endregion // properties
    }
}
