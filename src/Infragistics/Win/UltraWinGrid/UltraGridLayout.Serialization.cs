/*
 * Provides two read-only internal flags, keyboard-style backward cycling through the grid's scroll
 * regions, and the ISerializable writer for the layout. ActivatePreviousRegion reads the grid's
 * active column and row scroll regions and steps back through this layout's region collections.
 * When it runs out of column regions, it also steps back one row region. GetObjectData writes
 * layout state into a SerializationInfo under fixed string keys. It consults a ShouldSerialize
 * method before each property and uses PropertyCategories flags from the StreamingContext to
 * choose which collections, appearance holders and the scroll bar look are included.
 */
#region Using directives

using Infragistics.Shared;
using System;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

#endregion // Using directives
namespace Infragistics.Win.UltraWinGrid
{
	#region UltraGridLayout Class
	/// <summary>
	/// The UltraGridLayout class is used to contain all of the layout properties of an UltraGrid. 
	/// </summary>
	/// <remarks>
	/// <p class="body">The UltraGridLayout class is used to contain all of the layout properties of an UltraGrid. For example, if you exposed the Appearances property of the UltraGridLayout, you would see property settings such as font, backcolor, forecolor, etc. 
	/// These properties affect the appearance of the grid, but do not govern behavior. Before accessing flat properties off the UltraGridLayout, it is necessary to make sure everything is initialized and created properly. To do this, call the Layout property off 
	/// the appropriate band object which returns the UltraGridLayout objct. </p> 
	/// </remarks>
	public partial class UltraGridLayout : Infragistics.Shared.KeyedSubObjectBase, ICloneable, ISelectionStrategyProvider, ISerializable, IImageListProvider, ISupportPresets
	{
		#region Private/Internal Properties

		/// <summary>
		/// These expose the private fields without a setter, so code outside the class can read the
		/// flags but not change them.
		/// </summary>
		internal bool GettingFirstCell { get { return this.gettingFirstCell; } }
		internal bool TogglingByKybd { get { return this.togglingByKybd; } }

		#endregion // Private/Internal Properties

		#region ActivatePreviousRegion

		/// <summary>
		/// Activates the previous visible column scroll region, moving to the previous
		/// visible row scroll region when the first column scroll region is active.
		/// </summary>
		internal void ActivatePreviousRegion()
		{
			// A layout that is not attached to a grid has no active regions to move between, so
			// the call does nothing.
			if (this.grid == null)
				return;

			// Both the starting column region and the starting row region come from the grid, not
			// from this layout, so they reflect the grid's current focus.
			ColScrollRegion activeColRegion = this.grid.ActiveColScrollRegion;
			RowScrollRegion activeRowRegion = this.grid.ActiveRowScrollRegion;

			// If either region is missing, there is no position to step back from, and the method
			// leaves the grid unchanged.
			if (activeColRegion == null || activeRowRegion == null)
				return;

			// The lookup starts from the active column region. A null result means the active
			// region is the first visible one, and that case triggers the wrap handled below.
			ColScrollRegion previousColRegion = this.colScrollRegions.GetPreviousVisibleRegion(activeColRegion, false);

			if (previousColRegion == null)
			{
				// Wrap around to the previous row scroll region and start from its last column region.
				//
				RowScrollRegion previousRowRegion = this.rowScrollRegions.GetPreviousVisibleRegion(activeRowRegion, true);

				// The wrap can return the active row region itself, for example when only one row
				// region is visible. The inequality check skips assigning the same region back to
				// the grid.
				if (previousRowRegion != null && previousRowRegion != activeRowRegion)
					this.grid.ActiveRowScrollRegion = previousRowRegion;

				// The row region may have changed above, but the column lookup is passed null
				// instead of a current region.
				previousColRegion = this.colScrollRegions.GetPreviousVisibleRegion(null, false);
			}

			// This is the same guard as for rows. Nothing is assigned when no previous region
			// exists or when the lookup returns the region that is already active.
			if (previousColRegion != null && previousColRegion != activeColRegion)
				this.grid.ActiveColScrollRegion = previousColRegion;
		}

		#endregion // ActivatePreviousRegion

		#region ISerializable Members

		/// <summary>
		/// The attribute demands the SerializationFormatter permission, so callers without it are
		/// refused before any layout state is written.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// When no categories are passed in, all of them are serialized.
			//
			PropertyCategories categories = context.Context is PropertyCategories
				? (PropertyCategories)context.Context
				: (PropertyCategories)(-1);

			// Casting -1 to the flags enum sets every bit, so every category test below passes
			// when the context carries no categories. For example, with only
			// PropertyCategories.Bands passed, serializeGeneral is false. In that case the
			// appearance holders and ScrollBarLook are skipped, Bands is written, and the other
			// collection tests fail.
			bool serializeGeneral = (categories & PropertyCategories.General) != 0;

			// Scalar properties like this one are not gated by the requested categories. They are
			// written whenever their ShouldSerialize method returns true, even on a Bands-only
			// pass.
			if (this.ShouldSerializeBorderStyle())
				SerializationUtils.SerializeProperty(info, "BorderStyle", this.BorderStyle);

			if (this.ShouldSerializeKey())
				SerializationUtils.SerializeProperty(info, "Key", this.Key);

			// SerializeTag is called unconditionally. Whether a Tag entry is actually written is
			// decided inside that helper.
			this.SerializeTag(info);

			if (this.ShouldSerializeAddNewBox())
				SerializationUtils.SerializeProperty(info, "AddNewBox", this.AddNewBox);

			if (this.ShouldSerializeAutoFitStyle())
				SerializationUtils.SerializeProperty(info, "AutoFitStyle", this.autoFitStyle);

			if (this.ShouldSerializeGroupByBox())
				SerializationUtils.SerializeProperty(info, "GroupByBox", this.GroupByBox);

			if (this.ShouldSerializeBorderStyleCaption())
				SerializationUtils.SerializeProperty(info, "BorderStyleCaption", this.BorderStyleCaption);

			// Appearance holders are stored under their index.
			//
			if (serializeGeneral && this.appearanceHolders != null)
			{
				// Each holder is keyed by its array position as a decimal string, so the holder in
				// slot 2 is stored under "2". Reordering the array would change which stored entry
				// belongs to which holder.
				for (int index = 0; index < this.appearanceHolders.Length; index++)
				{
					AppearanceHolder holder = this.appearanceHolders[index];

					// Null slots and holders that report nothing to serialize leave no entry, so
					// the stored indexes can have gaps.
					if (holder != null && holder.ShouldSerialize())
						SerializationUtils.SerializeProperty(info, index.ToString(), holder);
				}
			}

			if (this.ShouldSerializeInterBandSpacing())
				SerializationUtils.SerializeProperty(info, "InterBandSpacing", this.InterBandSpacing);

			if (this.ShouldSerializeMaxColScrollRegions())
				SerializationUtils.SerializeProperty(info, "MaxColScrollRegions", this.MaxColScrollRegions);

			if (this.ShouldSerializeMaxRowScrollRegions())
				SerializationUtils.SerializeProperty(info, "MaxRowScrollRegions", this.MaxRowScrollRegions);

			if (this.ShouldSerializeOverride())
				SerializationUtils.SerializeProperty(info, "Override", this.Override);

			if (this.ShouldSerializeRowConnectorColor())
				SerializationUtils.SerializeProperty(info, "RowConnectorColor", this.RowConnectorColor);

			if (this.ShouldSerializeRowConnectorStyle())
				SerializationUtils.SerializeProperty(info, "RowConnectorStyle", this.RowConnectorStyle);

			if (this.ShouldSerializeScrollbars())
				SerializationUtils.SerializeProperty(info, "Scrollbars", this.Scrollbars);

			if (this.ShouldSerializeTabNavigation())
				SerializationUtils.SerializeProperty(info, "TabNavigation", this.TabNavigation);

			if (this.ShouldSerializeViewStyle())
				SerializationUtils.SerializeProperty(info, "ViewStyle", this.ViewStyle);

			if (this.ShouldSerializeViewStyleBand())
				SerializationUtils.SerializeProperty(info, "ViewStyleBand", this.ViewStyleBand);

			if (this.ShouldSerializeMaxBandDepth())
				SerializationUtils.SerializeProperty(info, "MaxBandDepth", this.MaxBandDepth);

			if (this.ShouldSerializeScrollStyle())
				SerializationUtils.SerializeProperty(info, "ScrollStyle", this.ScrollStyle);

			if (this.ShouldSerializePriorityScrolling())
				SerializationUtils.SerializeProperty(info, "PriorityScrolling", this.PriorityScrolling);

			// ScrollBarLook is the only named property here that also requires the General
			// category, matching the gating of the appearance holders.
			if (serializeGeneral && this.ShouldSerializeScrollBarLook())
				SerializationUtils.SerializeProperty(info, "ScrollBarLook", this.ScrollBarLook);

			// Collections are only written when their category was requested.
			//
			if ((categories & PropertyCategories.AppearanceCollection) != 0 && this.ShouldSerializeAppearances())
				SerializationUtils.SerializeProperty(info, "Appearances", this.Appearances);

			// The value stored under "Bands" is SortedBands, not the Bands property. The
			// ShouldSerializeBands check still decides whether anything is written.
			if ((categories & PropertyCategories.Bands) != 0 && this.ShouldSerializeBands())
				SerializationUtils.SerializeProperty(info, "Bands", this.SortedBands);

			if ((categories & PropertyCategories.ColScrollRegions) != 0 && this.ShouldSerializeColScrollRegions())
				SerializationUtils.SerializeProperty(info, "ColScrollRegions", this.ColScrollRegions);

			if ((categories & PropertyCategories.RowScrollRegions) != 0 && this.ShouldSerializeRowScrollRegions())
				SerializationUtils.SerializeProperty(info, "RowScrollRegions", this.RowScrollRegions);

			if ((categories & PropertyCategories.ValueLists) != 0 && this.ShouldSerializeValueLists())
				SerializationUtils.SerializeProperty(info, "ValueLists", this.ValueLists);

			// From here on, the entries are again category-independent and depend only on their
			// ShouldSerialize checks.
			if (this.ShouldSerializeSummaryButtonImage())
				SerializationUtils.SerializeProperty(info, "SummaryButtonImage", this.SummaryButtonImage);

			if (this.ShouldSerializeFilterDropDownButtonImage())
				SerializationUtils.SerializeProperty(info, "FilterDropDownButtonImage", this.FilterDropDownButtonImage);

			if (this.ShouldSerializeFilterDropDownButtonImageActive())
				SerializationUtils.SerializeProperty(info, "FilterDropDownButtonImageActive", this.FilterDropDownButtonImageActive);

			// Some entries, such as this one, pass the backing field instead of the property. They
			// store the field exactly as held, without going through the property getter.
			if (this.ShouldSerializeUseFixedHeaders())
				SerializationUtils.SerializeProperty(info, "UseFixedHeaders", this.useFixedHeaders);

			if (this.ShouldSerializeFixedHeaderOnImage())
				SerializationUtils.SerializeProperty(info, "FixedHeaderOnImage", this.FixedHeaderOnImage);

			if (this.ShouldSerializeFixedHeaderOffImage())
				SerializationUtils.SerializeProperty(info, "FixedHeaderOffImage", this.FixedHeaderOffImage);

			if (this.ShouldSerializeFixedRowOnImage())
				SerializationUtils.SerializeProperty(info, "FixedRowOnImage", this.FixedRowOnImage);

			if (this.ShouldSerializeFixedRowOffImage())
				SerializationUtils.SerializeProperty(info, "FixedRowOffImage", this.FixedRowOffImage);

			if (this.ShouldSerializeColumnScrollbarSmallChange())
				SerializationUtils.SerializeProperty(info, "ColumnScrollbarSmallChange", this.columnScrollbarSmallChange);

			if (this.ShouldSerializeUseScrollWindow())
				SerializationUtils.SerializeProperty(info, "UseScrollWindow", this.useScrollWindow);

			if (this.ShouldSerializeScrollBounds())
				SerializationUtils.SerializeProperty(info, "ScrollBounds", this.scrollBounds);

			if (this.ShouldSerializeLoadStyle())
				SerializationUtils.SerializeProperty(info, "LoadStyle", this.loadStyle);

			if (this.ShouldSerializeCaptionVisible())
				SerializationUtils.SerializeProperty(info, "CaptionVisible", this.captionVisible);

			if (this.ShouldSerializeNewColumnLoadStyle())
				SerializationUtils.SerializeProperty(info, "NewColumnLoadStyle", this.newColumnLoadStyle);

			if (this.ShouldSerializeNewBandLoadStyle())
				SerializationUtils.SerializeProperty(info, "NewBandLoadStyle", this.newBandLoadStyle);

			if (this.ShouldSerializeColumnChooserEnabled())
				SerializationUtils.SerializeProperty(info, "ColumnChooserEnabled", this.ColumnChooserEnabled);

			if (this.ShouldSerializeEmptyRowSettings())
				SerializationUtils.SerializeProperty(info, "EmptyRowSettings", this.EmptyRowSettings);

			// The three clipboard settings are written as separate keys, each with its own
			// ShouldSerialize check. Any one of them can be absent from the output while the
			// others are present.
			if (this.ShouldSerializeClipboardCellDelimiter())
				SerializationUtils.SerializeProperty(info, "ClipboardCellDelimiter", this.clipboardCellDelimiter);

			if (this.ShouldSerializeClipboardCellSeparator())
				SerializationUtils.SerializeProperty(info, "ClipboardCellSeparator", this.clipboardCellSeparator);

			if (this.ShouldSerializeClipboardRowSeparator())
				SerializationUtils.SerializeProperty(info, "ClipboardRowSeparator", this.clipboardRowSeparator);

			if (this.ShouldSerializeCellHottrackInvalidationStyle())
				SerializationUtils.SerializeProperty(info, "CellHottrackInvalidationStyle", this.cellHottrackInvalidationStyle);

			if (this.ShouldSerializeAllowCardPrinting())
				SerializationUtils.SerializeProperty(info, "AllowCardPrinting", this.allowCardPrinting);

			// The selection overlay colors and thickness are written from their fields under their
			// own keys. A renamed key produces an entry under the new name.
			if (this.ShouldSerializeSelectionOverlayBorderColor())
				SerializationUtils.SerializeProperty(info, "SelectionOverlayBorderColor", this.selectionOverlayBorderColor);

			if (this.ShouldSerializeSelectionOverlayColor())
				SerializationUtils.SerializeProperty(info, "SelectionOverlayColor", this.selectionOverlayColor);

			if (this.ShouldSerializeSelectionOverlayBorderThickness())
				SerializationUtils.SerializeProperty(info, "SelectionOverlayBorderThickness", this.selectionOverlayBorderThickness);

			if (this.ShouldSerializeRowSelectorImages())
				SerializationUtils.SerializeProperty(info, "RowSelectorImages", this.rowSelectorImages);

			if (this.ShouldSerializeDefaultSelectedBackColor())
				SerializationUtils.SerializeProperty(info, "DefaultSelectedBackColor", this.defaultSelectedBackColor);

			if (this.ShouldSerializeDefaultSelectedForeColor())
				SerializationUtils.SerializeProperty(info, "DefaultSelectedForeColor", this.defaultSelectedForeColor);

			// The sort indicator and export images are read through their properties, unlike the
			// field-based entries around them.
			if (this.ShouldSerializeSortIndicatorAscendingImage())
				SerializationUtils.SerializeProperty(info, "SortIndicatorAscendingImage", this.SortIndicatorAscendingImage);

			if (this.ShouldSerializeSortIndicatorDescendingImage())
				SerializationUtils.SerializeProperty(info, "SortIndicatorDescendingImage", this.SortIndicatorDescendingImage);

			if (this.ShouldSerializeAsyncExportCompleteImage())
				SerializationUtils.SerializeProperty(info, "AsyncExportCompleteImage", this.AsyncExportCompleteImage);

			if (this.ShouldSerializeAllowCancelAsyncExport())
				SerializationUtils.SerializeProperty(info, "AllowCancelAsyncExport", this.AllowCancelAsyncExport);

			if (this.ShouldSerializeNoDataSourceMessageText())
				SerializationUtils.SerializeProperty(info, "NoDataSourceMessageText", this.noDataSourceMessageText);

			if (this.ShouldSerializeNoDataSourceMessageEnabled())
				SerializationUtils.SerializeProperty(info, "NoDataSourceMessageEnabled", this.noDataSourceMessageEnabled);

			if (this.ShouldSerializeShowDeleteRowsPrompt())
				SerializationUtils.SerializeProperty(info, "ShowDeleteRowsPrompt", this.showDeleteRowsPrompt);

			// This is the last entry. A new layout property needs its own ShouldSerialize check
			// and a key that no other entry here uses, including the numeric keys taken by the
			// appearance holders.
			if (this.ShouldSerializeBandExpansionIndicators())
				SerializationUtils.SerializeProperty(info, "BandExpansionIndicators", this.BandExpansionIndicators);
		}

		#endregion // ISerializable Members
	}
	#endregion // UltraGridLayout Class
}
