using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// The constraint of an item in a grid-bag layout.
	/// </summary>
	public interface IGridBagConstraint
	{
		Infragistics.Win.Layout.AnchorType Anchor { get; }
		Infragistics.Win.Layout.FillType Fill { get; }
		Infragistics.Win.Layout.Insets Insets { get; }
		int OriginX { get; }
		int OriginY { get; }
		int SpanX { get; }
		int SpanY { get; }
		float WeightX { get; }
		float WeightY { get; }
	}
}
