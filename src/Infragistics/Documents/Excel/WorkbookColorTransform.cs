using System.Linq;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An object that describes a transform applied to a color.
	/// </summary>
	public sealed class WorkbookColorTransform
	{
		private const int SCALE = 100000;

		/// <summary>
		/// Creates a new instance of the <see cref="WorkbookColorTransform"/> class.
		/// </summary>
		/// <param name="alpha">The percentage transparency of the color. Alpha is specified from 0 to 1 (with 0 being completely transparent).</param>
		/// <param name="luminanceModulation">The luminance modulation to be applied. Values are between -1 and 1.</param>
		/// <param name="luminanceOffset">The luminance offset to be applied. Values are between -1 and 1.</param>
		/// <param name="shade">The percentage to shade the color by in the range of 0 to 1.</param>
		public WorkbookColorTransform(double? alpha = null, double? luminanceModulation = null, double? luminanceOffset = null, double? shade = null)
		{
			this.Alpha = alpha;
			this.LuminanceModulation = luminanceModulation;
			this.LuminanceOffset = luminanceOffset;
			this.Shade = shade;
		}

		/// <summary>
		/// Gets or sets the percentage transparency of the color. 
		/// Alpha is specified from 0 to 1 (with 0 being completely transparent).
		/// </summary>
		public double? Alpha { get; internal set; }

		/// <summary>
		/// Gets or sets the luminance modulation to be applied. 
		/// Values are between -1 and 1.
		/// </summary>
		public double? LuminanceModulation { get; internal set; }

		/// <summary>
		/// Gets or sets the luminance offset to be applied. 
		/// Values are between -1 and 1.
		/// </summary>
		public double? LuminanceOffset { get; internal set; }

		/// <summary>
		/// Gets or sets the percentage to shade the color by in the range of 0 to 1.
		/// </summary>
		public double? Shade { get; internal set; }

		/// <summary>
		/// Indicates whether the color transform should be serialized.
		/// </summary>
		/// <returns>True if any of the properties of this object are set; otherwise false.</returns>
		internal bool ShouldSerialize()
		{
			// A null property means "not set". Any value, even 0, counts as set and causes the
			// transform to be written.
			return this.Alpha != null
				|| this.LuminanceModulation != null
				|| this.LuminanceOffset != null
				|| this.Shade != null
				;
		}

		/// <summary>
		/// Indicates whether two color transforms are equivalent.
		/// </summary>
		/// <param name="a">The first <see cref="WorkbookColorTransform"/> object.</param>
		/// <param name="b">The second <see cref="WorkbookColorTransform"/> object.</param>
		/// <returns>True if both objects write out to the same exact excel XML properties.</returns>
		internal static bool AreEquivalent(WorkbookColorTransform a, WorkbookColorTransform b)
		{
			// Two missing transforms count as the same.
			if (a == null && b == null)
				return true;

			// Only one side is missing here, so they cannot match.
			if (a == null || b == null)
				return false;

			// Lifted != on double? treats two nulls as equal and null against any value as
			// unequal, so an unset Alpha never matches an explicit 0. A NaN never equals itself,
			// so a transform holding NaN is not equivalent even to itself.
			if (a.Alpha != b.Alpha)
				return false;

			if (a.LuminanceModulation != b.LuminanceModulation)
				return false;

			if (a.LuminanceOffset != b.LuminanceOffset)
				return false;

			if (a.Shade != b.Shade)
				return false;

			// All four nullable values compared equal.
			return true;
		}
	}
}
