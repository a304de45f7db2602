using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The display options of a chartsheet (ECMA-376 Part 1, 18.3.1.86 chartsheetView: zoomScale, zoomToFit; a zoom
	/// from 10 to 400 percent).
	/// </summary>
	public class ChartsheetDisplayOptions : DisplayOptionsBase
	{
		private const int MinMagnification = 10;
		private const int MaxMagnification = 400;
		private const int DefaultMagnification = 100;

		private int _magnification = DefaultMagnification;
		private bool _sizeWithWindow;

		internal ChartsheetDisplayOptions( Chartsheet chartsheet )
			: base( chartsheet )
		{
		}

		/// <summary>
		/// The zoom of the chartsheet in percent.
		/// </summary>
		public int Magnification
		{
			get { return _magnification; }
			set
			{
				if ( value < MinMagnification || MaxMagnification < value )
					throw Utilities.CreateArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_MagnificationLevel" ) );

				_magnification = value;
			}
		}

		/// <summary>
		/// Whether the chart is sized with the window.
		/// </summary>
		public bool SizeWithWindow
		{
			get { return _sizeWithWindow; }
			set { _sizeWithWindow = value; }
		}

		internal override DisplayOptionsBase CreateInstance()
		{
			return new ChartsheetDisplayOptions( (Chartsheet)this.Sheet );
		}

		internal override void InitializeFrom( DisplayOptionsBase displayOptionsInternal )
		{
			base.InitializeFrom( displayOptionsInternal );

			ChartsheetDisplayOptions source = displayOptionsInternal as ChartsheetDisplayOptions;
			if ( source == null )
				return;

			_magnification = source._magnification;
			_sizeWithWindow = source._sizeWithWindow;
		}

		protected override void ResetCore()
		{
			base.ResetCore();
			_magnification = DefaultMagnification;
			_sizeWithWindow = false;
		}

		internal override bool IsSheetOptions
		{
			get { return true; }
		}
	}
}
