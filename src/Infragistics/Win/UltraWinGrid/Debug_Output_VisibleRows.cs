/*
 * Holds debug hooks for building the visible-row list; only AddVisibleRow is Conditional, so its
 * calls vanish without DEBUG_OUTPUT_VISIBLEROWS_ON.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;

namespace Infragistics.Win.UltraWinGrid
{
	internal class Debug_Output_VisibleRows
	{
		[Conditional( "DEBUG_OUTPUT_VISIBLEROWS_ON" )]
		internal static void AddVisibleRow( 
			ref VisibleRowFetchRowContext context,
			VisibleRow vr, UltraGridRow row,
			VisibleRow attachHeadersRow,
			HeadersRow headersRow, 
			bool headersRowIsAttachedheader )
		{	
			
		}

		/// <summary>
		/// This and RecreateRowList_END have no attribute, so their calls always compile.
		/// </summary>
		internal static void RecreateRowList_BEGIN( )
		{
		}

		internal static void RecreateRowList_END( )
		{
		}
	}
}
