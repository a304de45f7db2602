using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Defines border info
	/// </summary>
	internal class BorderStyleInfo
	{
		/// <summary>
		/// The colour may stay null. IsDefault treats a null colour the same as a default one.
		/// </summary>
		CellBorderLineStyle		style = CellBorderLineStyle.Default;
		ColorInfo				colorInfo;

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
		/// <returns>True if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// The same instance is equal without comparing fields.
			if (this == obj)
				return true;

			BorderStyleInfo other = obj as BorderStyleInfo;

			// check if the object to compare is null or has a wrong type
			if (other == null)
				return false;

			// first check the primitive properties
			if (style != other.style)
				return false;

			// now call Equals on reference properties	
			return Object.Equals(this.colorInfo, other.colorInfo);
		}

		/// <summary>
		/// Returns a hash code for the <see cref="Object"/>.
		/// </summary>
		/// <returns>A hash code for the <see cref="Object"/>.</returns>
		public override int GetHashCode()
		{
			int returnValue = style.GetHashCode();
			// A null colour adds nothing to the hash. Two null colours are equal in Equals.
			if (colorInfo != null)
				returnValue = returnValue ^ colorInfo.GetHashCode();
			return returnValue;
		}

		/// <summary>
		/// Gets whether the formatting is default
		/// </summary>
		public bool IsDefault
		{
			get 
			{
				if (colorInfo != null && !colorInfo.IsDefault)
					return false;

				if (style != CellBorderLineStyle.Default)
					return false;

				return true;
			}
		}

		/// <summary>
		/// Gets/sets the color info
		/// </summary>
		public ColorInfo ColorInfo
		{
			get 
			{
				// Reading the colour creates it on first access. The object then no longer equals
				// one whose colour is still null.
				if (colorInfo == null)
					colorInfo = new ColorInfo();

				return colorInfo; 
			}
			set { colorInfo = value; }
		}
		
		/// <summary>
		/// Gets/sets line style
		/// </summary>
		public CellBorderLineStyle BorderStyle
		{
			get { return style; }
			set { style = value; }
		}
	}
}
