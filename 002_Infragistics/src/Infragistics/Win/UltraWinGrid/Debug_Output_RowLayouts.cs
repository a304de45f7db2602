/*
 * Holds diagnostic hooks for grid-bag row layout work. Every method carries
 * Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON"), so the compiler drops each call to them unless that
 * symbol is defined where the call is compiled. The internal hooks take the layout's owning
 * object, the layout manager or dimension collections involved, and mostly a variable name. None
 * of them returns a value, so keeping or dropping their calls doesn't change what the caller gets
 * back.
 */
using Infragistics.Shared;
using Infragistics.Win;

using Infragistics.Win.CalcEngine;
using System.Diagnostics;
using Utilities=Infragistics.Shared.Utilities;
using Infragistics.Win.Layout;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	internal class Debug_Output_RowLayouts
	{
		/// <summary>
		/// Private and conditional, so calls made from inside this class are kept only when the
		/// symbol is defined.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		private static void Output_GridBagLayoutManager_Items( GridBagLayoutManager gridBagLayoutManager )
		{
			
			for ( int i = 0;
					  i < gridBagLayoutManager.LayoutItems.Count;
					  i++ )
			{
				ILayoutItem item = gridBagLayoutManager.LayoutItems[i];
			}
		}

		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		private static void Output_GridBagLayoutItemDimensionsCollection( 
			GridBagLayoutItemDimensionsCollection gridBagLayoutItemDimensionsCollection,
			string variableName )
		{
			// A null collection is skipped, so callers may pass one that hasn't been built.
			if ( gridBagLayoutItemDimensionsCollection != null )
			{
				foreach ( GridBagLayoutItemDimensions itemDims in gridBagLayoutItemDimensionsCollection )
				{
				}
			}
		}
		
		/// <summary>
		/// Takes the owner, the dimensions collection and the variable name it was stored under.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void GetLayoutItemDimensions( KeyedSubObjectBase parentObject, GridBagLayoutItemDimensionsCollection gridBagLayoutItemDimensionsCollection, string variableName )
		{
		}

		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void CreateGridBagLayoutManager( KeyedSubObjectBase parentObject, GridBagLayoutManager gridBagLayoutManager, string variableName )
		{
		}
		
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void AddLayoutItem( KeyedSubObjectBase parentObject, GridBagLayoutManager gridBagLayoutManager, string variableName )
		{
		}

		/// <summary>
		/// Receives the preferred layout size together with both the preferred and the actual item
		/// dimensions of a resize pass.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void GetLayoutResizeItems( KeyedSubObjectBase parentObject, GridBagLayoutManager gridBagLayoutManager, Size preferredLayoutSize, GridBagLayoutItemDimensionsCollection preferredItemDims, GridBagLayoutItemDimensionsCollection actualItemDims )
		{
		}

		/// <summary>
		/// Takes the original manager and the flattened one as separate arguments.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_ROWLAYOUTS_ON")]
		internal static void GetFlattenedLayoutManager( KeyedSubObjectBase parentObject, GridBagLayoutManager originalGridBagLayoutManager, GridBagLayoutManager flattenedGridBagLayoutManager, string variableName )
		{
		}
	}
}
