using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An item laid out by the row layout (a column or a group): its layout info, header and sizes.
	/// </summary>
	public interface IProvideRowLayoutColumnInfo
	{
		/// <summary>The band the item belongs to.</summary>
		UltraGridBand Band { get; }

		/// <summary>The item's row layout info.</summary>
		RowLayoutColumnInfo RowLayoutColumnInfo { get; }

		/// <summary>The item's minimum width.</summary>
		int MinWidth { get; }

		/// <summary>The minimum size of the item's header.</summary>
		Size MinimumHeaderSize { get; }

		/// <summary>The item's minimum size.</summary>
		Size MinimumSize { get; }

		/// <summary>The preferred size of the item's header.</summary>
		Size PreferredHeaderSize { get; }

		/// <summary>The item's preferred size.</summary>
		Size PreferredSize { get; }

		/// <summary>The constraint that places the item's header.</summary>
		Infragistics.Win.Layout.IGridBagConstraint HeaderConstraint { get; }

		/// <summary>The layout item of the item's header.</summary>
		Infragistics.Win.Layout.ILayoutItem HeaderLayoutItem { get; }

		/// <summary>The layout item of the item's content.</summary>
		Infragistics.Win.Layout.ILayoutItem ContentLayoutItem { get; }

		/// <summary>The item's header.</summary>
		HeaderBase Header { get; }

		/// <summary>The layout item that is resized when the item is resized.</summary>
		Infragistics.Win.Layout.ILayoutItem ResizeLayoutItem { get; }
	}
}
