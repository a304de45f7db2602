using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// A gradient fill of the styles part (CT_GradientFill, ECMA-376 Part 1, 18.8.24): a linear gradient at an angle
	/// in degrees, or a path gradient from the rectangle given by its left, right, top and bottom edges (fractions of
	/// the cell) to the cell's edges, with its stops.
	/// </summary>
	internal class GradientFillInfo
	{
		#region Member Variables

		private ST_GradientType fillType = ST_GradientType.linear;
		private double degree;
		private double left;
		private double right;
		private double top;
		private double bottom;
		private readonly List<StopInfo> stops = new List<StopInfo>();

		#endregion // Member Variables

		#region Properties

		public double Bottom
		{
			get { return this.bottom; }
			set { this.bottom = value; }
		}

		public double Degree
		{
			get { return this.degree; }
			set { this.degree = value; }
		}

		public ST_GradientType FillType
		{
			get { return this.fillType; }
			set { this.fillType = value; }
		}

		public double Left
		{
			get { return this.left; }
			set { this.left = value; }
		}

		public double Right
		{
			get { return this.right; }
			set { this.right = value; }
		}

		public List<StopInfo> Stops
		{
			get { return this.stops; }
		}

		public double Top
		{
			get { return this.top; }
			set { this.top = value; }
		}

		#endregion // Properties

		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			GradientFillInfo other = obj as GradientFillInfo;
			if (other == null)
				return false;

			if (this.fillType != other.fillType ||
				this.degree != other.degree ||
				this.left != other.left ||
				this.right != other.right ||
				this.top != other.top ||
				this.bottom != other.bottom ||
				this.stops.Count != other.stops.Count)
				return false;

			for (int i = 0; i < this.stops.Count; i++)
			{
				if (Object.Equals(this.stops[i], other.stops[i]) == false)
					return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			int hash = (int)this.fillType ^ this.degree.GetHashCode() ^ this.stops.Count;

			for (int i = 0; i < this.stops.Count; i++)
				hash ^= this.stops[i].GetHashCode() << (i % 16);

			return hash;
		}

		#endregion // Object Overrides
	}
}
