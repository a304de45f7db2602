/*
 * Groups tracing hooks for grid-bag row-layout work. Every method carries the
 * DEBUG_OUTPUT_ROWLAYOUTS_ON conditional, so calls disappear unless that symbol is defined. The
 * bodies shown only read their arguments and write nothing.
 */
using System.Diagnostics;
using System.Linq.Expressions;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using System.Drawing;



namespace Infragistics.Win.UltraWinGrid
{
	internal class Debug_Output_RowLayouts
	{

		/// <summary>
		/// Walks the layout items by index and fetches each one, then discards it. The collection
		/// itself is never changed.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		private static void Output_GridBagLayoutManager_Items(GridBagLayoutManager gridBagLayoutManager)
		{
			for (int index = 0; index < gridBagLayoutManager.LayoutItems.Count; index++)
			{
				ILayoutItem li = gridBagLayoutManager.LayoutItems[index];
			}
		}

		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		private static void Output_GridBagLayoutItemDimensionsCollection(GridBagLayoutItemDimensionsCollection gridBagLayoutItemDimensionsCollection, string variableName)
		{
			// A null collection is skipped, so callers may pass null.
			if (gridBagLayoutItemDimensionsCollection != null)
			{
				foreach (object o in gridBagLayoutItemDimensionsCollection)
				{
				}
			}
		}



		/// <summary>
		/// This hook and the internal hooks after it have empty bodies, so defining the symbol adds
		/// calls but no output.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void GetLayoutItemDimensions(
			KeyedSubObjectBase parentObject,
			GridBagLayoutItemDimensionsCollection gridBagLayoutItemDimensionsCollection,
			string variableName
			)
		{
		}

		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void CreateGridBagLayoutManager(
			KeyedSubObjectBase parentObject,
			GridBagLayoutManager gridBagLayoutManager,
			string variableName
			)
		{
		}

		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void AddLayoutItem(
			KeyedSubObjectBase parentObject,
			GridBagLayoutManager gridBagLayoutManager,
			string variableName
			)
		{
		}


		/// <summary>
		/// The preferred size and both dimension collections are accepted but never read.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void GetLayoutResizeItems(
			KeyedSubObjectBase parentObject,
			GridBagLayoutManager gridBagLayoutManager,
			Size preferredLayoutSize,
			GridBagLayoutItemDimensionsCollection preferredItemDims,
			GridBagLayoutItemDimensionsCollection actualItemDims
			)
		{
		}

		/// <summary>
		/// Takes both the original and the flattened managers, but nothing here compares or alters
		/// them.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void GetFlattenedLayoutManager(
			Infragistics.Shared.KeyedSubObjectBase parentObject,
			Infragistics.Win.Layout.GridBagLayoutManager originalGridBagLayoutManager,
			Infragistics.Win.Layout.GridBagLayoutManager flattenedGridBagLayoutManager,
			string variableName
			)
		{
		}
	}
}
