using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The base of the objects of a chart (axes, series, titles, fills, ...). An object belongs to an owner (the chart
	/// or another object of the chart) once it is given to it; its changes go through the change infos of its class
	/// and tell the chart that it changed.
	/// </summary>
	public class ChartObject : IChartObject, ISheetProvider, IWorkbookProvider
	{
		#region Constants

		/// <summary>
		/// The first property ID of a derived class; the IDs of a class index its change infos.
		/// </summary>
		internal const int NextID = 0;

		#endregion // Constants

		#region Member Variables

		private IChartObject _owner;

		#endregion // Member Variables

		#region Constructor

		internal ChartObject( IChartObject owner )
		{
			_owner = owner;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns the chart this object belongs to, or null when it belongs to none.
		/// </summary>
		public WorksheetChart Chart
		{
			get { return _owner != null ? _owner.Chart : null; }
		}

		/// <summary>
		/// Whether the chart is being built or loaded: its changes are not recorded for undo.
		/// </summary>
		internal bool IsInitializing
		{
			get
			{
				WorksheetChart chart = this.Chart;
				return chart != null && chart.IsInitializing;
			}
		}

		/// <summary>
		/// The chart or chart object that owns this object.
		/// </summary>
		internal IChartObject Owner
		{
			get { return _owner; }
		}

		/// <summary>
		/// The chart the object tells of its changes (its own owner while it belongs to no chart).
		/// </summary>
		internal IChartObject OwnerResolved
		{
			get
			{
				WorksheetChart chart = this.Chart;
				return chart != null ? chart : _owner;
			}
		}

		internal Sheet Sheet
		{
			get
			{
				WorksheetChart chart = this.Chart;
				return chart != null ? chart.Sheet : null;
			}
		}

		internal Workbook Workbook
		{
			get
			{
				Sheet sheet = this.Sheet;
				return sheet != null ? sheet.Workbook : null;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The font of the object, made in the workbook when first asked for; objects without a font have none.
		/// </summary>
		internal virtual WorkbookFontProxy CreateFont( Workbook wb )
		{
			return null;
		}

		/// <summary>
		/// The change info of a property ID of the object's class; a class with properties that change through
		/// <see cref="SetProperty"/> gives its own.
		/// </summary>
		internal virtual ChangeInfo GetChangeInfo( int index )
		{
			throw new ArgumentOutOfRangeException( "index" );
		}

		/// <summary>
		/// Gives the object to its owner (null takes it from its owner).
		/// </summary>
		internal void Initialize( IChartObject owner )
		{
			_owner = owner;
		}

		/// <summary>
		/// A font for the object in the workbook: with no value set, in the workbook's fonts (the object's own font);
		/// or, not rooted, with the workbook's default font name and height (the defaults the object's font falls back
		/// to).
		/// </summary>
		internal static WorkbookFontProxy GetWorkbookFont( Workbook workbook, bool isOwnFont )
		{
			WorkbookFontData data = new WorkbookFontData( workbook );

			if ( isOwnFont == false )
				data = data.ResolvedFontData( null );

			WorkbookFontProxy font = new WorkbookFontProxy( data );

			if ( isOwnFont && workbook != null )
				font.OnRooted( workbook.Fonts );

			return font;
		}

		internal virtual bool IsReferencingAnythingInRegionImpl( Worksheet ws, WorksheetRegionAddress region )
		{
			return false;
		}

		internal virtual void IterateFormulasImpl( Action<Sheet, Formula> callback )
		{
		}

		internal virtual void OnShiftRegionImpl( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
		}

		/// <summary>
		/// Begins a change made of several steps that undo as one; null while the chart is initializing or nothing
		/// records changes.
		/// </summary>
		internal object OnTransactionalChangeBegin( ExcelChangeAction changeType )
		{
			if ( this.IsInitializing )
				return null;

			Workbook workbook = this.Workbook;
			if ( workbook == null || !workbook.HasOwner )
				return null;

			return workbook.OnTransactionalChangeBegin( this.Sheet, changeType, null );
		}

		internal void OnTransactionalChangeEnd( object beginReturnValue )
		{
			if ( beginReturnValue == null )
				return;

			Workbook workbook = this.Workbook;
			if ( workbook != null )
				workbook.OnTransactionalChangeEnd( beginReturnValue );
		}

		/// <summary>
		/// Sets the field of a property through the change info of the property's ID, after the validation when one is
		/// given, and tells the chart that it changed; no undo is recorded while the chart is initializing.
		/// </summary>
		internal void SetProperty<TContext, TValue>( TContext context, int propertyId, ref TValue field, TValue value, Action<TValue> validate = null )
		{
			this.VerifyIsMutable();

			if ( validate != null )
				validate( value );

			this.GetChangeInfo( propertyId ).UpdateField( context, ref field, value, !this.IsInitializing );

			( (IChartObject)this ).OnPropertyChanged();
		}

		/// <summary>
		/// Sets the field of a property of this object (the object is the context of the change).
		/// </summary>
		internal void SetProperty<TValue>( int propertyId, ref TValue field, TValue value, Action<TValue> validate = null )
		{
			this.SetProperty( this, propertyId, ref field, value, validate );
		}

		/// <summary>
		/// Sets an enum property after checking that the value is one of the enum's.
		/// </summary>
		internal void SetEnumProperty<TContext, TValue>( TContext context, int propertyId, ref TValue field, TValue value ) where TValue : struct
		{
			this.SetProperty( context, propertyId, ref field, value, v => Utilities.VerifyEnumValue( v ) );
		}

		internal virtual object UndoShiftImpl( object context )
		{
			return null;
		}

		internal virtual void VerifyFormulasImpl( Worksheet removedWorksheet )
		{
		}

		/// <summary>
		/// Throws when the chart is of a type whose settings cannot be changed (an unknown chart type).
		/// </summary>
		internal void VerifyChartTypeIsModifiable()
		{
			WorksheetChart chart = this.Chart;

			if ( chart != null )
				WorksheetChart.VerifyChartType( chart.Sheet, chart.ChartType );
		}

		internal void VerifyIsMutable()
		{
			Workbook workbook = this.Workbook;

			if ( workbook != null )
				workbook.VerifyChartSupport();
		}

		/// <summary>
		/// An object that belongs to a chart cannot be given to an object of another chart.
		/// </summary>
		internal static void VerifyOwner( IChartObject currentOwner, IChartObject newOwner )
		{
			if ( currentOwner == null || newOwner == null )
				return;

			if ( currentOwner.Chart != newOwner.Chart )
				throw new InvalidOperationException( Utilities.GetString( "LE_ChartObject_DifferentChart" ) );
		}

		#endregion // Methods

		#region IChartObject

		WorksheetChart IChartObject.Chart
		{
			get { return this.Chart; }
		}

		bool IChartObject.IsReferencingAnythingInRegion( Worksheet ws, WorksheetRegionAddress region )
		{
			return this.IsReferencingAnythingInRegionImpl( ws, region );
		}

		void IChartObject.IterateFormulas( Action<Sheet, Formula> callback )
		{
			this.IterateFormulasImpl( callback );
		}

		void IChartObject.OnPropertyChanged()
		{
			WorksheetChart chart = this.Chart;

			if ( chart != null )
				( (IChartObject)chart ).OnPropertyChanged();
		}

		void IChartObject.OnShiftRegion( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			this.OnShiftRegionImpl( callback, shiftOperation, operationOverride );
		}

		object IChartObject.UndoShift( object context )
		{
			return this.UndoShiftImpl( context );
		}

		void IChartObject.VerifyFormulas( Worksheet removedWorksheet )
		{
			this.VerifyFormulasImpl( removedWorksheet );
		}

		#endregion // IChartObject

		#region ISheetProvider, IWorkbookProvider

		Sheet ISheetProvider.Sheet
		{
			get { return this.Sheet; }
		}

		Workbook IWorkbookProvider.Workbook
		{
			get { return this.Workbook; }
		}

		#endregion // ISheetProvider, IWorkbookProvider
	}
}
