using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// A border of the styles part (CT_Border, ECMA-376 Part 1, 18.8.4): the line style and colour of each side and
	/// of the diagonal, whether the diagonal runs up and/or down, and whether the outline applies to the outside of a
	/// range only (true by default). Equal borders share one index in the borders element.
	/// </summary>
	internal class BorderInfo
	{
		#region Member Variables

		private bool diagonalUp;
		private bool diagonalDown;
		private bool outline = true;

		private readonly BorderStyleInfo left = new BorderStyleInfo();
		private readonly BorderStyleInfo right = new BorderStyleInfo();
		private readonly BorderStyleInfo top = new BorderStyleInfo();
		private readonly BorderStyleInfo bottom = new BorderStyleInfo();
		private readonly BorderStyleInfo diagonal = new BorderStyleInfo();

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The bottom side.
		/// </summary>
		public BorderStyleInfo Bottom
		{
			get { return this.bottom; }
		}

		/// <summary>
		/// The diagonal line (drawn down, up, or both, as <see cref="DiagonalDown"/> and <see cref="DiagonalUp"/> say).
		/// </summary>
		public BorderStyleInfo Diagonal
		{
			get { return this.diagonal; }
		}

		public bool DiagonalDown
		{
			get { return this.diagonalDown; }
			set { this.diagonalDown = value; }
		}

		public bool DiagonalUp
		{
			get { return this.diagonalUp; }
			set { this.diagonalUp = value; }
		}

		/// <summary>
		/// The leading side (left, or start, element).
		/// </summary>
		public BorderStyleInfo Left
		{
			get { return this.left; }
		}

		public bool Outline
		{
			get { return this.outline; }
			set { this.outline = value; }
		}

		/// <summary>
		/// The trailing side (right, or end, element).
		/// </summary>
		public BorderStyleInfo Right
		{
			get { return this.right; }
		}

		public BorderStyleInfo Top
		{
			get { return this.top; }
		}

		#endregion // Properties

		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			BorderInfo other = obj as BorderInfo;
			if (other == null)
				return false;

			return
				this.diagonalUp == other.diagonalUp &&
				this.diagonalDown == other.diagonalDown &&
				this.outline == other.outline &&
				this.left.Equals(other.left) &&
				this.right.Equals(other.right) &&
				this.top.Equals(other.top) &&
				this.bottom.Equals(other.bottom) &&
				this.diagonal.Equals(other.diagonal);
		}

		public override int GetHashCode()
		{
			return
				this.left.GetHashCode() ^
				(this.right.GetHashCode() << 1) ^
				(this.top.GetHashCode() << 2) ^
				(this.bottom.GetHashCode() << 3) ^
				(this.diagonal.GetHashCode() << 4) ^
				(this.diagonalUp ? 1 : 0) ^
				(this.diagonalDown ? 2 : 0) ^
				(this.outline ? 4 : 0);
		}

		#endregion // Object Overrides

		#region Methods

		#region ApplyTo

		/// <summary>
		/// Sets the line styles and colours of the sides and of the diagonal on the format.
		/// </summary>
		internal void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
		{
			formatData.LeftBorderStyle = this.left.BorderStyle;
			formatData.RightBorderStyle = this.right.BorderStyle;
			formatData.TopBorderStyle = this.top.BorderStyle;
			formatData.BottomBorderStyle = this.bottom.BorderStyle;
			formatData.DiagonalBorderStyle = this.diagonal.BorderStyle;

			formatData.LeftBorderColorInfo = BorderInfo.ResolveColor(loadManager, this.left);
			formatData.RightBorderColorInfo = BorderInfo.ResolveColor(loadManager, this.right);
			formatData.TopBorderColorInfo = BorderInfo.ResolveColor(loadManager, this.top);
			formatData.BottomBorderColorInfo = BorderInfo.ResolveColor(loadManager, this.bottom);
			formatData.DiagonalBorderColorInfo = BorderInfo.ResolveColor(loadManager, this.diagonal);

			// Without diagonalUp or diagonalDown the format's diagonals stay as they are (not set).
			DiagonalBorders diagonalBorders = DiagonalBorders.None;
			if (this.diagonalUp)
				diagonalBorders |= DiagonalBorders.DiagonalUp;
			if (this.diagonalDown)
				diagonalBorders |= DiagonalBorders.DiagonalDown;

			if (diagonalBorders != DiagonalBorders.None)
				formatData.DiagonalBorders = diagonalBorders;
		}

		private static WorkbookColorInfo ResolveColor(WorkbookLoadManager loadManager, BorderStyleInfo side)
		{
			// A side without a color element keeps the format's default colour.
			if (side.ColorInfo.IsDefault)
				return null;

			return side.ColorInfo.ResolveColorInfo(loadManager);
		}

		#endregion // ApplyTo

		#region CreateBorderInfo

		/// <summary>
		/// The border of the format's resolved values.
		/// </summary>
		public static BorderInfo CreateBorderInfo(WorkbookSaveManager saveManager, WorksheetCellFormatData formatData)
		{
			BorderInfo borderInfo = new BorderInfo();

			BorderInfo.InitializeSide(saveManager, borderInfo.left, formatData.LeftBorderStyleResolved, formatData.LeftBorderColorInfoResolved);
			BorderInfo.InitializeSide(saveManager, borderInfo.right, formatData.RightBorderStyleResolved, formatData.RightBorderColorInfoResolved);
			BorderInfo.InitializeSide(saveManager, borderInfo.top, formatData.TopBorderStyleResolved, formatData.TopBorderColorInfoResolved);
			BorderInfo.InitializeSide(saveManager, borderInfo.bottom, formatData.BottomBorderStyleResolved, formatData.BottomBorderColorInfoResolved);
			BorderInfo.InitializeSide(saveManager, borderInfo.diagonal, formatData.DiagonalBorderStyleResolved, formatData.DiagonalBorderColorInfoResolved);

			DiagonalBorders diagonalBorders = formatData.DiagonalBordersResolved;
			borderInfo.DiagonalUp = (diagonalBorders & DiagonalBorders.DiagonalUp) != 0;
			borderInfo.DiagonalDown = (diagonalBorders & DiagonalBorders.DiagonalDown) != 0;

			return borderInfo;
		}

		private static void InitializeSide(WorkbookSaveManager saveManager, BorderStyleInfo side, CellBorderLineStyle style, WorkbookColorInfo colorInfo)
		{
			side.BorderStyle = style;

			// A side without a line needs no colour.
			if (style != CellBorderLineStyle.None && colorInfo != null)
				side.ColorInfo = ColorInfo.CreateColorInfo(saveManager, colorInfo, ColorableItem.CellBorder);
		}

		#endregion // CreateBorderInfo

		#endregion // Methods
	}
}
