using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The parts of a preview's metrics that must be calculated again before they are read.
	/// </summary>
	[Flags]
	internal enum MetricsDirtyStates
	{
		PageNumberSizeInfo = 0x1,
		RulerInfo = 0x2,
		ClientAreaSizeInfo = 0x4,
		PreviewRows = 0x8,
		VertScrollInfo = 0x10,
		HorzScrollInfo = 0x20,
		ScrollInfo = VertScrollInfo | HorzScrollInfo,
		Layout = PreviewRows | ScrollInfo,
		All = PageNumberSizeInfo | RulerInfo | ClientAreaSizeInfo | Layout
	}
}
