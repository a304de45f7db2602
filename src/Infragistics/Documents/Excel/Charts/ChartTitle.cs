using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The title of a chart or of an axis: its text (or the formula of a cell that gives it) and the text area's
	/// format, and whether it lies over the plot area.
	/// </summary>
	public class ChartTitle : ChartTextAreaBase
	{
		#region Constants

		private const int OverlayID = ChartTextAreaBase.NextID + 0;
		private new const int NextID = ChartTextAreaBase.NextID + 1;

		#endregion // Constants

		#region Member Variables

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		private bool _overlay;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a title to be given to a chart or an axis.
		/// </summary>
		public ChartTitle()
			: base( null )
		{
		}

		internal ChartTitle( IChartObject owner )
			: base( owner )
		{
		}

		#endregion // Constructor

		#region Overlay

		/// <summary>
		/// Returns or sets whether the title lies over the plot area rather than beside it.
		/// </summary>
		public bool Overlay
		{
			get { return _overlay; }
			set
			{
				if ( value != _overlay )
					this.SetProperty( this, OverlayID, ref _overlay, value );
			}
		}

		#endregion // Overlay

		#region GetChangeInfo

		internal override ChangeInfo GetChangeInfo( int index )
		{
			if ( index < OverlayID )
				return base.GetChangeInfo( index );

			return _ChangeInfos[ index - OverlayID ];
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			var infos = new ChangeInfo[ NextID - OverlayID ];
			ChangeInfo.PopulateArray( infos, OverlayID - OverlayID, new ChangeInfo<ChartTitle, bool>( "Overlay", ExcelChangeAction.ChartFormat, d => d.Overlay, ( d, v ) => d.Overlay = v, null, true, WorksheetPermissions.FormatCells ) );
			return infos;
		}

		#endregion // GetChangeInfo
	}
}
