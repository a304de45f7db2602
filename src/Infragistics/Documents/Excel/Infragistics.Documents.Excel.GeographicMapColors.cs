/*
 * Holds the series color choice and optional minimum, midpoint and maximum colors for a geographic
 * map, all fixed at construction. Each Resolved property returns the stored color when one is set.
 * When it is null, the property returns a new opaque color built from the matching default byte
 * triple, so callers always get a color.
 */
using System.Drawing;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	public class GeographicMapColors
	{
		/// <summary>
		/// Red, green and blue components in that order, passed to Color.FromArgb with alpha 255.
		/// </summary>
		internal readonly byte[] DEFAULT_MINIMUM = new byte[3]
		{
			218,
			227,
			243
		};

		internal readonly byte[] DEFAULT_MIDPOINT = new byte[3]
		{
			237,
			125,
			49
		};

		internal readonly byte[] DEFAULT_MAXIMUM = new byte[3]
		{
			47,
			85,
			151
		};

		public WorkbookColorInfo Minimum
		{
			get;
			private set;
		}

		internal WorkbookColorInfo MinimumResolved
		{
			get
			{
				if (!(Minimum != null))
				{
					// Builds a new instance on every call rather than caching one.
					return new WorkbookColorInfo(Color.FromArgb(255, DEFAULT_MINIMUM[0], DEFAULT_MINIMUM[1], DEFAULT_MINIMUM[2]));
				}
				return Minimum;
			}
		}

		public WorkbookColorInfo Midpoint
		{
			get;
			private set;
		}

		internal WorkbookColorInfo MidpointResolved
		{
			get
			{
				if (!(Midpoint != null))
				{
					return new WorkbookColorInfo(Color.FromArgb(255, DEFAULT_MIDPOINT[0], DEFAULT_MIDPOINT[1], DEFAULT_MIDPOINT[2]));
				}
				return Midpoint;
			}
		}

		public WorkbookColorInfo Maximum
		{
			get;
			private set;
		}

		internal WorkbookColorInfo MaximumResolved
		{
			get
			{
				if (!(Maximum != null))
				{
					return new WorkbookColorInfo(Color.FromArgb(255, DEFAULT_MAXIMUM[0], DEFAULT_MAXIMUM[1], DEFAULT_MAXIMUM[2]));
				}
				return Maximum;
			}
		}

		public GeographicMapSeriesColor SeriesColor
		{
			get;
			private set;
		}

		public GeographicMapColors(GeographicMapSeriesColor seriesColor, WorkbookColorInfo minimum, WorkbookColorInfo midpoint, WorkbookColorInfo maximum)
		{
			SeriesColor = seriesColor;
			Minimum = minimum;
			Midpoint = midpoint;
			Maximum = maximum;
		}
	}
}
