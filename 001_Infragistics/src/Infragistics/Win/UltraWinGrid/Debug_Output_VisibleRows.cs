/*
 * Holds hooks for tracing how the visible-row list is built. None of the methods shown reads its
 * arguments or produces any output.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;

namespace Infragistics.Win.UltraWinGrid
{
	internal class Debug_Output_VisibleRows
	{
        /// <summary>
        /// Calls are dropped unless DEBUG_OUTPUT_VISIBLEROWS_ON is defined where they are made. The
        /// ref context is left unchanged.
        /// </summary>
        [Conditional("DEBUG_OUTPUT_VISIBLEROWS_ON")]
        internal static void AddVisibleRow(ref VisibleRowFetchRowContext context, VisibleRow vr, UltraGridRow row, VisibleRow attachHeadersRow, HeadersRow headersRow, Boolean headersRowIsAttachedheader)
        {
        }

        /// <summary>
        /// This method and RecreateRowList_END have no Conditional attribute, so their calls always
        /// run, but they do nothing.
        /// </summary>
        internal static void RecreateRowList_BEGIN()
        {
        }

        internal static void RecreateRowList_END()
        {
        }

    }

}
