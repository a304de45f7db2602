using System;

namespace Infragistics.Documents.Excel
{
	// The display options of a worksheet, with the zoom of each view (ECMA-376 Part 1, 18.3.1.87 sheetView: view,
	// zoomScaleNormal, zoomScalePageLayoutView, zoomScaleSheetLayoutView; Excel keeps a zoom from 10 to 400 percent).
	public class WorksheetDisplayOptions : DisplayOptions
	{
		private const int MinMagnification = 10;
		private const int MaxMagnification = 400;
		private const int DefaultMagnification = 100;

		private readonly bool _isSheetOptions;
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
		/// The zoom, in percent, of the view the worksheet is shown in.
		/// </summary>
		internal int CurrentMagnificationLevel
		{
			get
			{
				switch ( this.View )
				{
					case WorksheetView.PageLayout:
						return _magnificationInPageLayoutView;
					case WorksheetView.PageBreakPreview:
						return _magnificationInPageBreakView;
					default:
						return _magnificationInNormalView;
				}
			}
			set
			{
				switch ( this.View )
				{
					case WorksheetView.PageLayout:
						this.MagnificationInPageLayoutView = value;
						break;
					case WorksheetView.PageBreakPreview:
						this.MagnificationInPageBreakView = value;
						break;
					default:
						this.MagnificationInNormalView = value;
						break;
				}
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

			_magnificationInNormalView = source._magnificationInNormalView;
			_magnificationInPageLayoutView = source._magnificationInPageLayoutView;
			_magnificationInPageBreakView = source._magnificationInPageBreakView;
		}

		protected override void ResetCore()
		{
			base.ResetCore();
			_magnificationInNormalView = DefaultMagnification;
			_magnificationInPageLayoutView = DefaultMagnification;
			_magnificationInPageBreakView = DefaultMagnification;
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
