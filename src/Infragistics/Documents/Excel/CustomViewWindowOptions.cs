using System.Text;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Provides settings for how a given <see cref="CustomView"/> should be started for the first time.
	/// </summary>
	public class CustomViewWindowOptions : WindowOptions
	{
		#region Member Variables

		private CustomView customView;
		/// <summary>
		/// Starts from the shared default of left 10, top 50, width 600, height 400.
		/// </summary>
		private Rectangle					boundsInPixels = defaultBoundsInPixels;
		private bool						maximized = true;
		private bool						showFormulaBar = true;
		private bool						showStatusBar = true;
		internal static readonly Rectangle	defaultBoundsInPixels = new Rectangle( 10, 50, 600, 400 );
		/// <summary>
		/// Reset here does not touch it.
		/// </summary>
		private int							selectedWorksheetTabId;		

		#endregion // Member Variables

		#region Constructor
		internal CustomViewWindowOptions( CustomView customView )
			: base( customView.Workbook )
		{
			this.customView = customView;
		}
		#endregion // Constructor

		#region Base Class Overrides...

		#region AllowNullSelectedSheet
		/// <summary>
		/// A custom view may have no selected sheet.
		/// </summary>
		internal override bool AllowNullSelectedSheet
		{
			get { return true; }
		}
		#endregion // AllowNullSelectedSheet

		#region GetDisplayOptionsForSheet

		internal override DisplayOptionsBase GetDisplayOptionsForSheet( Sheet sheet )
		{
			return customView.GetSheetDisplayOptions( sheet, false );
		}

		#endregion // GetDisplayOptionsForSheet

		#region Reset

		/// <summary>
		/// Resets the object to its as-constructed state.
		/// </summary>
		public override void Reset()
		{
			// Fields are set directly, so no range checks run and no property-changed events are
			// raised for them.
			boundsInPixels = defaultBoundsInPixels;
			maximized = true;
			showFormulaBar = true;
			showStatusBar = true;

			base.Reset();
		}

		#endregion // Reset

		#endregion // Base Class Overrides...

		#region Public Properties
		/// <summary>
		/// Gets or sets the bounds of the workbook window in pixels.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The value for the left and top members are used as the coordinates of the window's upper left
		/// corner relative to the desktop in pixels.  They may be in the range -32768 to 32767 inclusive.
		/// </p>
		/// <p class="body">
		/// The value for the width and height members specify the width and height of the window in
		/// pixels.  They may be in the range 0 to 65535 inclusive.
		/// </p>
		/// </remarks>
		public Rectangle BoundsInPixels
		{   
            get { return this.boundsInPixels; }
			set
			{
				// Assigning the current value skips validation and raises nothing.
				if ( this.boundsInPixels != value )
				{
					// Left and top must fit a signed 16-bit value; a left of -40000 throws.
					if ( value.Left < -32768 || 32767 < value.Left || value.Top < -32768 || 32767 < value.Top )
						throw new System.ArgumentException( Utilities.GetString( "LE_ArgumentException_TopLeftWindowBounds" ), "value" );

					// Width and height must fit an unsigned 16-bit value, 0 to 65535.
					if ( value.Width < 0 || 65535 < value.Width || value.Height < 0 || 65535 < value.Height )
						throw new System.ArgumentException( Utilities.GetString( "LE_ArgumentException_WidthHeightWindowBounds" ), "value" );

					// Stored before the event so handlers reading BoundsInPixels see the new
					// value.
					this.boundsInPixels = value;
					( (IRaisePropChangeEvent)this ).RaisePropertyChanged( "BoundsInPixels" );
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the workbook window is maximized.
		/// </summary>
		public bool Maximized
		{
            get { return this.maximized; }
			set
			{
				// The event is raised only on a real change; the same applies to the two Show
				// properties.
				if ( value != this.maximized )
				{
					this.maximized = value;
					( (IRaisePropChangeEvent)this ).RaisePropertyChanged( "Maximized" );
				}
			}
		}

		/// <summary>
		/// Sets whether the worksheet formula bar is displayed in the Excel UI.
		/// </summary>
		public bool ShowFormulaBar
		{
            get { return this.showFormulaBar; }
			set
			{
				if ( value != this.showFormulaBar )
				{
					this.showFormulaBar = value;
					( (IRaisePropChangeEvent)this ).RaisePropertyChanged( "ShowFormulaBar" );
				}
			}
		}

		/// <summary>
		/// Sets whether the worksheet status bar is displayed in the Excel UI.
		/// </summary>
		public bool ShowStatusBar
		{
            get { return this.showStatusBar; }
			set
			{
				if ( value != this.showStatusBar )
				{
					this.showStatusBar = value;
					( (IRaisePropChangeEvent)this ).RaisePropertyChanged( "ShowStatusBar" );
				}
			}
		}

		internal int SelectedWorksheetTabId
		{
			get { return this.selectedWorksheetTabId; }
			// Unlike the public properties, no validation and no change event.
			set { this.selectedWorksheetTabId = value; }
		}
		#endregion // Public Properties
	}
}
