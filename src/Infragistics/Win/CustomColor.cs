using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// A colour bucket of the custom colour box: its colour, which a customizable bucket lets the user change.
	/// Buckets are told apart by identity, so two buckets of the same colour stay two.
	/// </summary>
	public class CustomColor
	{
		private Color color;

		/// <summary>Creates a bucket with no colour.</summary>
		public CustomColor()
		{
		}

		/// <summary>Creates a bucket of the colour.</summary>
		public CustomColor(Color color)
		{
			this.color = color;
		}

		/// <summary>The colour; Color.Empty for a bucket with none (such as "more colours").</summary>
		public Color Color
		{
			get { return this.color; }
			set { this.color = value; }
		}

		/// <summary>The colour's name.</summary>
		public override string ToString()
		{
			return this.color.IsEmpty ? string.Empty : this.color.Name;
		}
	}
}
