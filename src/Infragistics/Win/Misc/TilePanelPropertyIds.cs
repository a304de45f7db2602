/*
 * Each value names one property of the tile panel, its tiles or their settings; no member sets an
 * explicit value, so each one's number is its position, counting from zero, and inserting a member
 * renumbers every member after it.
 */
using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties of the tile panel and its tiles.
	/// </summary>
	public enum TilePanelPropertyIds
	{
		/// <summary>
		/// Appearance is 0, which is also this enum's default value.
		/// </summary>
		Appearance,
		BorderStyle,
		DropAreaBorderStyle,
		EmptyTileAreaBorderStyle,
		LargeTileOrientation,
		LargeTilePosition,
		MaximumColumns,
		MaximumRows,
		MinimumColumns,
		MinimumRows,
		MaximumVisibleLargeTiles,
		MinimumTileSize,
		ScrollBarLook,
		Tiles,
		LargeTiles,
		HeaderAppearance,
		HeaderButtonsVisible,
		HeaderPadding,
		ShowCloseButton,
		ShowStateChangeButton,
		MaximumSize,
		ShowDropArea,
		TileSettings,
		Appearances,
		AnimationsEnabled,
		ImageList,
		DropAreaAppearance,
		EmptyTileAreaAppearance,
		AllowMoving,
		Caption,
		Control,
		PositionInNormalMode,
		HeaderExtent,
		HeaderMultilineCaption,
		HeaderPosition,
		ShowHeaderButtons,
		ShowTileShadow,
		GroupHeaderButtonAppearance,
		Settings,
		State,
		CloseButtonAppearance,
		CloseButtonHotTrackAppearance,
		StateChangeButtonLargeAppearance,
		StateChangeButtonLargeHotTrackAppearance,
		StateChangeButtonNormalAppearance,
		/// <summary>
		/// A member added after this one leaves every earlier member's number as it is.
		/// </summary>
		StateChangeButtonNormalHotTrackAppearance
	}
}
