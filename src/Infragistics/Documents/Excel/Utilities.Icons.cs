using System;

using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel
{
	// The icon sets of the conditional formats as the icon filters and icon sort conditions name them.
	internal static partial class Utilities
	{
		/// <summary>
		/// True when the cell, whose conditional format is given (null: none), shows the icon of the set at the index;
		/// a null index, or the set of no icons, stands for a cell that shows no icon.
		/// </summary>
		internal static bool CompareIconsForSortOrFilter( CellConditionalFormat conditionalFormat, ST_IconSetType iconSet, uint? iconIndex )
		{
			CellIconInfo iconInfo = conditionalFormat != null ? conditionalFormat.IconInfo : null;
			bool showsIcon = iconInfo != null && iconInfo.Icon != FormatConditionIcon.NoCellIcon;

			if ( iconIndex.HasValue == false || iconSet == ST_IconSetType._NoIcons )
				return showsIcon == false;

			return showsIcon &&
				iconInfo.IconSet == Utilities.ToFormatConditionIconSet( iconSet ) &&
				iconInfo.IconIndex == iconIndex.Value;
		}

		/// <summary>
		/// The icon set of the ECMA-376 name (ST_IconSetType, 18.18.42).
		/// </summary>
		internal static FormatConditionIconSet ToFormatConditionIconSet( ST_IconSetType iconSet )
		{
			if ( iconSet == ST_IconSetType._NoIcons )
				return FormatConditionIconSet.IconSetNoIcon;

			// _3Arrows is IconSet3Arrows, and so on.
			return (FormatConditionIconSet)Enum.Parse( typeof( FormatConditionIconSet ), "IconSet" + iconSet.ToString().Substring( 1 ) );
		}

		/// <summary>
		/// The ECMA-376 name (ST_IconSetType, 18.18.42) of the icon set.
		/// </summary>
		internal static ST_IconSetType FromFormatConditionIconSet( FormatConditionIconSet iconSet )
		{
			if ( iconSet == FormatConditionIconSet.IconSetNoIcon )
				return ST_IconSetType._NoIcons;

			// IconSet3Arrows is _3Arrows, and so on.
			return (ST_IconSetType)Enum.Parse( typeof( ST_IconSetType ), "_" + iconSet.ToString().Substring( "IconSet".Length ) );
		}
	}
}
