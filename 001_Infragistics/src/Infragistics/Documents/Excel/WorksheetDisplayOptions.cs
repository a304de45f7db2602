using System;

namespace Infragistics.Documents.Excel
{
	// Written from its callers (Worksheet : Sheet, CustomViewDisplayOptions, the .xlsx worksheet part manager): the
	// display options of a worksheet, with the view it is shown in and the zoom of each view (ECMA-376 Part 1,
	// 18.3.1.87 sheetView: view, zoomScaleNormal, zoomScalePageLayoutView, zoomScaleSheetLayoutView; Excel keeps a zoom
	// from 10 to 400 percent).
	public class WorksheetDisplayOptions : DisplayOptions
	{
		private const int MinMagnification = 10;
		private const int MaxMagnification = 400;
		private const int DefaultMagnification = 100;

		private readonly bool _isSheetOptions;
		private WorksheetView _view = WorksheetView.Normal;
		private int _magnificationInNormalView = DefaultMagnification;
		private int _magnificationInPageLayoutView = DefaultMagnification;
		private int _magnificationInPageBreakView = DefaultMagnification;

		internal WorksheetDisplayOptions( Worksheet worksheet, bool isSheetOptions )
			: base( worksheet )
		{
			_isSheetOptions = isSheetOptions;
		}

		/// <summary>
		/// The zoom, in percent, of the normal view.
		/// </summary>
		public int MagnificationInNormalView
		{
			get { return _magnificationInNormalView; }
			set { _magnificationInNormalView = VerifyMagnification( value ); }
		}

		/// <summary>
		/// The zoom, in percent, of the page break preview.
		/// </summary>
		public int MagnificationInPageBreakView
		{
			get { return _magnificationInPageBreakView; }
			set { _magnificationInPageBreakView = VerifyMagnification( value ); }
		}

		/// <summary>
		/// The zoom, in percent, of the page layout view.
		/// </summary>
		public int MagnificationInPageLayoutView
		{
			get { return _magnificationInPageLayoutView; }
			set { _magnificationInPageLayoutView = VerifyMagnification( value ); }
		}

		/// <summary>
		/// The view the worksheet is shown in.
		/// </summary>
		public WorksheetView View
		{
			get { return _view; }
			set
			{
				Utilities.VerifyEnumValue( value );
				_view = value;
			}
		}

		internal override DisplayOptionsBase CreateInstance()
		{
			return new WorksheetDisplayOptions( this.Worksheet, _isSheetOptions );
		}

		internal override void InitializeFrom( DisplayOptionsBase displayOptionsInternal )
		{
			base.InitializeFrom( displayOptionsInternal );

			WorksheetDisplayOptions source = displayOptionsInternal as WorksheetDisplayOptions;
			if ( source == null )
				return;

			_view = source._view;
			_magnificationInNormalView = source._magnificationInNormalView;
			_magnificationInPageLayoutView = source._magnificationInPageLayoutView;
			_magnificationInPageBreakView = source._magnificationInPageBreakView;
		}

		internal override bool IsSheetOptions
		{
			get { return _isSheetOptions; }
		}

		private static int VerifyMagnification( int value )
		{
			if ( value < MinMagnification || MaxMagnification < value )
				throw Utilities.CreateArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_MagnificationLevel" ) );

			return value;
		}
	}
}
