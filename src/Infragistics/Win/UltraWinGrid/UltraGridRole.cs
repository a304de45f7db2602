using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The component role of a grid, drop down or combo: the grid's roles, indexed by their
	/// StyleUtils.Role value, and the cache of its styles and custom properties.
	/// </summary>
	public class UltraGridRole : UltraControlRole
	{
		/// <summary>
		/// Initializes a new <see cref="UltraGridRole"/> for the grid.
		/// </summary>
		public UltraGridRole( UltraGridBase grid )
			: base( grid, GetComponentRoleName( grid ) )
		{
			this.PropertiesCacheCount = StyleUtils.PropertiesCacheCount;
		}

		private static string GetComponentRoleName( UltraGridBase grid )
		{
			if ( grid is UltraCombo )
				return "UltraCombo";

			if ( grid is UltraDropDown )
				return "UltraDropDown";

			return "UltraGrid";
		}

		/// <summary>
		/// Returns the names of the grid's roles.
		/// </summary>
		protected override string[] GetRoleNames( )
		{
			return StyleUtils.GetSortedRoleNamesForCaching( );
		}
	}
}
