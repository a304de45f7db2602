using System;
using Infragistics.Documents.Excel.Charts;
using System.Drawing;
using System.Drawing.Imaging;


namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An <see cref="Sheet"/> consisting of a <see cref="WorksheetChart"/>.
	/// </summary>
	/// <seealso cref="Worksheet"/>
	/// <seealso cref="WorksheetChart"/>
	public class Chartsheet : Sheet, IWorksheetShapeOwner, ISheetProvider
	{
		#region Constructor

		static Chartsheet()
		{
			// Chartsheet keeps its own ChangeInfo table, indexed by its own IDs starting at 0. It
			// is separate from the one in Sheet.
			_ChangeInfos = CreateChangeInfos();
		}

		internal Chartsheet( string name, Workbook workbook, ushort sheetId )
			: base( name, workbook, sheetId )
		{
			// Protection and shapes are created before the chart is added, because adding a shape
			// calls back into OnShapeAdded, which reads _shapes.
			this._protection = new ChartsheetProtection( this );
			this._shapes = new WorksheetShapeCollection( this );

			// If the workbook is being loaded, defer adding the chart until the Indexes are loaded
			if ( workbook.IsLoading == false )
			{
			// Automatically add a chart to a chartsheet when it's created.
			this._shapes.AddChart( ChartType.ColumnClustered, new Rectangle(0, 0, 13650, 9915), null );
		}
		}
		#endregion //Constructor

		#region Members

		private readonly WorksheetShapeCollection _shapes;
		private Bitmap imageBackground;
		private ChartsheetDisplayOptions _displayOptions;
		private ChartsheetPrintOptions printOptions;
		private readonly ChartsheetProtection _protection;
		private object _legacyDrawingHFInfo;

		/// <summary>
		/// Default IDs for each property that can be changed.
		/// </summary>
		private const int ImageBackgroundID = 0, NextID = ImageBackgroundID + 1;
		/// <summary>
		/// Hides Sheet._ChangeInfos. Entries here are indexed only by ImageBackgroundID.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos;
		#endregion Members

		#region Non-Public Methods
			
		#region Internal Properties

		internal override DisplayOptionsBase DisplayOptionsInternal
		{
			get { return this.DisplayOptions; }
		}

		internal override void OnCurrentFormatChanged( WorkbookFormat oldFormat )
		{
			// Display options are created lazily, so they are notified only when they already
			// exist.
			if ( this._displayOptions != null )
				this._displayOptions.OnCurrentFormatChanged();

			base.OnCurrentFormatChanged( oldFormat );
		}

		internal override PrintOptionsBase PrintOptionsBase
		{
			get { return this.PrintOptions; }
		}

		internal override WorksheetShapeCollection ShapesInternal
		{
			get { return this._shapes; }
		}

		internal override SheetProtection SheetProtection
		{
			get { return this.Protection; }
		}

		/// <summary>
		/// Gets the type of this sheet (<see cref="SheetType"/> enumeration).
		/// </summary>
		public override SheetType Type
		{
			get { return SheetType.Chartsheet; }
		}
		#endregion Internal Properties

		#region Internal Methods

		internal override DisplayOptionsBase CreateCustomViewDisplayOptions( CustomView owner )
		{
			return new CustomViewChartDisplayOptions( this, owner );
		}

		internal override PrintOptionsBase CreateCustomViewPrintOptions()
		{
			return new ChartsheetPrintOptions( this, true );
		}

		#endregion Internal Methods

		#endregion Non-Public Methods

		#region Public Methods

		/// <summary>
		/// Protects a chart sheet for editing with a password.
		/// </summary>
		/// <param name="password">The password.</param>
		/// <param name="allowEditObjects">Specifies whether the user can edit the chart objects. If not specified, it will default to false.</param>
		/// <param name="allowEditContents">Specifies whether the user can edit the chart contents. If not specified, it will default to false.</param>
		/// <seealso cref="Protect(string,System.Nullable{bool},System.Nullable{bool})"/>
		/// <seealso cref="Protect(System.Nullable{bool},System.Nullable{bool})"/>
		/// <seealso cref="ChartsheetProtection.Protect(String, Nullable{Boolean}, Nullable{Boolean})"/>
		public void Protect( string password, bool? allowEditObjects = null, bool? allowEditContents = null )
		{
			this.Protection.Protect( password, allowEditObjects, allowEditContents );
		}
		/// <summary>
		/// Protects a chart sheet for editing with a password.
		/// </summary>
		/// <param name="password">The password.</param>
		/// <param name="allowEditObjects">Specifies whether the user can edit the chart objects. If not specified, it will default to false.</param>
		/// <param name="allowEditContents">Specifies whether the user can edit the chart contents. If not specified, it will default to false.</param>
		/// <seealso cref="Protect(System.Security.SecureString,System.Nullable{bool},System.Nullable{bool})"/>
		/// <seealso cref="Protect(System.Nullable{bool},System.Nullable{bool})"/>
		/// <seealso cref="ChartsheetProtection.Protect(SecureString, Nullable{Boolean}, Nullable{Boolean})"/>
		public void Protect( System.Security.SecureString password, bool? allowEditObjects = null, bool? allowEditContents = null )
		{
			this.Protection.Protect( password, allowEditObjects, allowEditContents );
		}

		#endregion Public Methods

		#region Non-Public Methods
		private void SetImageBackgroundImpl( System.Drawing.Bitmap value )
		{
			this.imageBackground = value;
			// A new image invalidates any previously preferred encoding format, so the format is
			// cleared with every assignment, including null.
			this.PreferredImageBackgroundFormat = null;
		}
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] changeInfos = new ChangeInfo[NextID];

			ChangeInfo.PopulateArray( changeInfos, ImageBackgroundID, SheetChangeInfoContext.Create<Chartsheet, System.Drawing.Bitmap>( "ImageBackground", ExcelChangeAction.Metadata, ( d ) => d.ImageBackground, ( d, v ) => d.ImageBackground = v, ( d, v ) => d.SetImageBackgroundImpl( v ), true, true, WorksheetPermissions.None ) );

			return changeInfos;
		}

		#endregion Non-Public Methods

		#region Public Methods

		/// <summary>
		/// Protects a chart sheet for editing.
		/// </summary>
		/// <param name="allowEditObjects">Specifies whether the user can edit the chart objects. If not specified, it will default to false.</param>
		/// <param name="allowEditContents">Specifies whether the user can edit the chart contents. If not specified, it will default to false.</param>
		/// <seealso cref="Protect(string,System.Nullable{bool},System.Nullable{bool})"/>
		/// <seealso cref="Protect(System.Security.SecureString,System.Nullable{bool},System.Nullable{bool})"/>
		/// <seealso cref="ChartsheetProtection.Protect(System.Nullable{bool}, System.Nullable{bool})"/>
		public void Protect( bool? allowEditObjects = null, bool? allowEditContents = null )
		{
			// A null password protects the sheet without requiring a password to unprotect it.
			this.Protection.Protect( null, allowEditObjects, allowEditContents );
		}

		#endregion Public Methods

		#region Properties

		#region Public Properties

		#region Chart

		/// <summary>
		/// The chart which is displayed in this sheet.
		/// </summary>
		public WorksheetChart Chart
		{
			get
			{
				// Returns null until a chart exists, which can be the case while a workbook is
				// loading.
				if ( this._shapes.Count == 0 )
					return null;

				return ( WorksheetChart )this._shapes[ 0 ];
			}
		}

		#endregion Chart

		#region DisplayOptions

		/// <summary>
		/// Gets the <see cref="ChartsheetDisplayOptions"/> object.
		/// </summary>
		public ChartsheetDisplayOptions DisplayOptions
		{
			get
			{
				if ( this._displayOptions == null )
					this._displayOptions = new ChartsheetDisplayOptions( this );

				return this._displayOptions;
			}
		}

		#endregion DisplayOptions

		#region ImageBackground

		/// <summary>
		/// Gets or sets a <see cref="Bitmap"/> that will be displayed as the chartsheet background.
		/// </summary>
		public System.Drawing.Bitmap ImageBackground
		{
			get
			{
				return this.imageBackground;
			}

			set
			{
				// The check uses reference equality, so setting a different Bitmap with identical
				// pixels still counts as a change.
				if ( value != this.imageBackground )
					_ChangeInfos[ImageBackgroundID].UpdateProperty( this._changeInfoContext, value );
			}
		}

		#endregion ImageBackground

		#region Other Properties

		internal object LegacyDrawingHFInfo
		{
			get { return this._legacyDrawingHFInfo; }
			set { this._legacyDrawingHFInfo = value; }
		}

		internal ImageFormat PreferredImageBackgroundFormat { get; set; }

		#endregion Other Properties

		#region PrintOptions

		/// <summary>
		/// Gets the <see cref="ChartsheetPrintOptions"/> object.
		/// </summary>		
		public ChartsheetPrintOptions PrintOptions
		{
			get
			{
				if ( this.printOptions == null )
					this.printOptions = new ChartsheetPrintOptions( this, false );

				return this.printOptions;
			}
		}

		#endregion PrintOptions

		#region Protection

		/// <summary>
		/// Gets the object containing the settings for protecting a <see cref="Chartsheet"/>.
		/// </summary>
		public ChartsheetProtection Protection
		{
			get { return this._protection; }
		}

		#endregion Protection

		#endregion Public Properties

		#endregion Properties

		#region IWorksheetShapeOwner Members

		void IWorksheetShapeOwner.OnChildShapeBoundsChanged(
			WorksheetShape childShape,
			WorksheetCellAddress oldTopLeftCell,
			WorksheetCellAddress oldBottomRightCell,
			bool isNotifyOnly )
		{
			throw new NotSupportedException();
		}

		void IWorksheetShapeOwner.OnShapeAdded( WorksheetShape shape )
		{
			// Throw an error if we try to add a non-WorksheetChart to a chartsheet.
			// Note: We create and add a WorksheetChart before the chartsheet is actually added to the
			// workbook so if we try to add a chart here while the workbook is loading, don't throw the exception.
			//
			if ( this.Workbook.IsLoading == false
				&& this._shapes[ 0 ] != shape
				)
				throw new InvalidOperationException();
		}

		void IWorksheetShapeOwner.OnShapeRemoved( WorksheetShape shape )
		{
			// Throw an error if we try to remove a WorksheetChart from a chartsheet.
			throw new InvalidOperationException();
		}

		bool IWorksheetShapeOwner.AreChildrenTopMost
		{
			get
			{
				return true;
			}
		}

		WorksheetShapeCollection IWorksheetShapeOwner.Shapes
		{
			get { return this._shapes; }
		} 

		#endregion IWorksheetShapeOwner Members

		#region ISheetProvider Members

		Sheet ISheetProvider.Sheet
		{
			get { return this; }
		}

		#endregion ISheetProvider Members
	}
}
