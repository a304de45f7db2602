/*
 * Holds a rectangle of cells as two corner addresses, each row and column absolute or relative,
 * compared by value. The corners are stored as given and never reordered; the context members read
 * them through the properties, and GetTargetRegion orders them with Min and Max.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// The address of a rectangle of cells in a formula: its top-left and bottom-right cell addresses, each part
	/// absolute or relative (see <see cref="CellAddress"/>).
	/// </summary>
	internal sealed partial class CellAddressRange
	{
		#region Member Variables

		private readonly CellAddress topLeftCellAddress;
		private readonly CellAddress bottomRightCellAddress;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Neither corner is checked or swapped, so a top-left below or right of the bottom-right
		/// is kept as written.
		/// </summary>
		public CellAddressRange( CellAddress topLeftCellAddress, CellAddress bottomRightCellAddress )
		{
			this.topLeftCellAddress = topLeftCellAddress;
			this.bottomRightCellAddress = bottomRightCellAddress;
		}

		#endregion // Constructor

		#region Properties

		public CellAddress TopLeftCellAddress
		{
			get { return this.topLeftCellAddress; }
		}

		public CellAddress BottomRightCellAddress
		{
			get { return this.bottomRightCellAddress; }
		}

		public bool HasRelativeAddresses
		{
			get { return this.topLeftCellAddress.HasRelativeAddresses || this.bottomRightCellAddress.HasRelativeAddresses; }
		}

		#endregion // Properties

		#region Equals, GetHashCode

		public override bool Equals( object obj )
		{
			CellAddressRange other = obj as CellAddressRange;
			return other != null &&
				this.topLeftCellAddress.Equals( other.topLeftCellAddress ) &&
				this.bottomRightCellAddress.Equals( other.bottomRightCellAddress );
		}

		public override int GetHashCode()
		{
			// Multiplying by 31 keeps the XOR from being symmetric, so swapping the corners
			// usually changes the hash.
			return this.topLeftCellAddress.GetHashCode() ^ ( this.bottomRightCellAddress.GetHashCode() * 31 );
		}

		#endregion // Equals, GetHashCode
	}
}
