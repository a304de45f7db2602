namespace Infragistics.Win
{
	/// <summary>
	/// Struct representing the border widths of an element.
	/// </summary>
	public struct UIElementBorderWidths
	{
		/// <summary>
		/// Plain fields with no range check, so negative widths are stored as given. A default
		/// instance has all four widths at 0.
		/// </summary>
		private int left;
		private int top;
		private int right;
		private int bottom;

        /// <summary>
        /// Width of the left border
        /// </summary>
		public int Left
		{
			get
			{
				return left;
			}

			set
			{
				left = value;
			}
        }

        /// <summary>
        /// Width of the top border
        /// </summary>
		public int Top
		{
			get
			{
				return top;
			}

			set
			{
				top = value;
			}
        }
        /// <summary>
        /// Width of the right border
        /// </summary>
		public int Right
		{
			get
			{
				return right;
			}

			set
			{
				right = value;
			}
        }

        /// <summary>
        /// Width of the bottom border
        /// </summary>
		public int Bottom
		{
			get
			{
				return bottom;
			}

			set
			{
				bottom = value;
			}
		}
	}
}
