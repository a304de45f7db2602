using System;
using System.IO;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		/// <summary>
		/// The application menu's footer toolbar last added to the manager; it has no dock area.
		/// </summary>
		private ApplicationMenuFooterToolbar currentApplicationMenuFooterToolbar;

		/// <summary>
		/// Saves the manager's layout, customizations included, in its settings in the binary format.
		/// </summary>
		private void SaveComponentSettingsAsBinaryHelper( MemoryStream ms )
		{
			this.SaveAsBinary( ms, true );
			this.Settings.BinaryData = ms.ToArray();
			this.Settings.Save();
		}

		/// <summary>
		/// Orders toolbars by their docked position, then by their row and column in it.
		/// </summary>
		private static int CompareToolbarsByDockedPosition( UltraToolbar x, UltraToolbar y )
		{
			int result = x.DockedPosition.CompareTo( y.DockedPosition );

			if ( result == 0 )
				result = x.DockedRow.CompareTo( y.DockedRow );

			if ( result == 0 )
				result = x.DockedColumn.CompareTo( y.DockedColumn );

			return result;
		}
	}
}
