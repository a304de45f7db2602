using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Describes one tracked change of the object model: its name, the kind of change, and whether it can be undone
	/// or belongs to a transaction. The classes of the model keep one static array of these per type (filled with
	/// <see cref="PopulateArray"/> and indexed by ID constants); their setters route every change through it.
	/// </summary>
	/// <remarks>
	/// A change sets the value, then raises PropertyChanged with the change's name on the object the context
	/// stands for (<see cref="IChangeInfoContext.Source"/>, when it implements <see cref="IRaisePropChangeEvent"/>).
	/// The workbook owner that records undo units (<see cref="IWorkbookOwner"/>) is reached through the workbook
	/// of the context when the workbook has one.
	/// </remarks>
	internal abstract class ChangeInfo
	{
		#region Member Variables

		private readonly string _name;
		private readonly ExcelChangeAction _action;
		private readonly bool _isUndoable;
		private readonly bool _isTransactional;
		private readonly WorksheetPermissions _permissionsRequired;

		#endregion // Member Variables

		#region Constructor

		protected ChangeInfo( string name, ExcelChangeAction action, bool isUndoable, WorksheetPermissions permissionsRequired, bool isTransactional )
		{
			_name = name;
			_action = action;
			_isUndoable = isUndoable;
			_permissionsRequired = permissionsRequired;
			_isTransactional = isTransactional;
		}

		#endregion // Constructor

		#region Properties

		internal ExcelChangeAction Action
		{
			get { return _action; }
		}

		internal bool IsTransactional
		{
			get { return _isTransactional; }
		}

		internal bool IsUndoable
		{
			get { return _isUndoable; }
		}

		internal string Name
		{
			get { return _name; }
		}

		internal WorksheetPermissions PermissionsRequired
		{
			get { return _permissionsRequired; }
		}

		#endregion // Properties

		#region Methods

		#region OnAfterChange

		/// <summary>
		/// Ends the transaction <see cref="OnBeforeChange"/> began.
		/// </summary>
		internal void OnAfterChange( Workbook workbook, object beginReturnValue )
		{
			IWorkbookOwner owner = ChangeInfo.GetOwner( workbook );

			if ( owner != null )
				owner.OnTransactionalChangeEnd( beginReturnValue );
		}

		#endregion // OnAfterChange

		#region OnBeforeChange

		/// <summary>
		/// Begins a transaction for a change made up of several steps; the value returned goes to
		/// <see cref="OnAfterChange"/>. Null when nothing records the change.
		/// </summary>
		internal object OnBeforeChange( Workbook workbook, Sheet sheet, string name )
		{
			IWorkbookOwner owner = ChangeInfo.GetOwner( workbook );

			if ( owner == null )
				return null;

			return owner.OnTransactionalChangeBegin( _action, name ?? _name );
		}

		#endregion // OnBeforeChange

		#region OnChangeProcessed

		/// <summary>
		/// Reports a change already made by the caller, so that it is recorded like the changes made through
		/// <see cref="UpdateField"/>.
		/// </summary>
		internal void OnChangeProcessed<TContext, TValue>( TContext context, TValue oldValue, TValue newValue )
		{
			ChangeInfo<TContext, TValue> changeInfo = this as ChangeInfo<TContext, TValue>;

			if ( changeInfo != null )
				changeInfo.OnChange( context, oldValue, newValue );
			else
				ChangeInfo.RaisePropertyChanged( context, _name );
		}

		/// <summary>
		/// Reports a change already made by the caller that has no old value to record (the new value only).
		/// </summary>
		internal void OnChangeProcessed<TContext, TValue>( TContext context, TValue newValue )
		{
			this.OnChangeProcessed( context, default( TValue ), newValue );
		}

		#endregion // OnChangeProcessed

		#region PopulateArray

		internal static void PopulateArray( ChangeInfo[] changeInfos, int index, ChangeInfo changeInfo )
		{
			changeInfos[ index ] = changeInfo;
		}

		#endregion // PopulateArray

		#region UpdateField

		/// <summary>
		/// Sets the field to the value when they differ and reports the change.
		/// </summary>
		internal void UpdateField<TContext, TValue>( TContext context, ref TValue field, TValue value, bool createUndoUnitIfUndoable = true )
		{
			if ( EqualityComparer<TValue>.Default.Equals( field, value ) )
				return;

			TValue oldValue = field;
			field = value;

			this.OnFieldChanged( context, oldValue, value, createUndoUnitIfUndoable );
		}

		#endregion // UpdateField

		#region UpdateProperty

		/// <summary>
		/// Sets a property through the core setter of the change info (which validates and stores the value) when
		/// the value differs from the current one, and reports the change.
		/// </summary>
		internal void UpdateProperty<TContext, TValue>( TContext context, TValue value )
		{
			ChangeInfo<TContext, TValue> changeInfo = (ChangeInfo<TContext, TValue>)this;
			changeInfo.UpdatePropertyCore( context, value );
		}

		#endregion // UpdateProperty

		internal static IWorkbookOwner GetOwner( Workbook workbook )
		{
			return workbook == null ? null : workbook.Owner;
		}

		internal static Workbook GetWorkbook( object context )
		{
			IWorkbookProvider provider = context as IWorkbookProvider;
			return provider == null ? null : provider.Workbook;
		}

		internal static void RaisePropertyChanged( object context, string name )
		{
			IChangeInfoContext changeInfoContext = context as IChangeInfoContext;
			object source = changeInfoContext != null ? changeInfoContext.Source : context;

			IRaisePropChangeEvent raiser = source as IRaisePropChangeEvent;

			if ( raiser != null && name != null )
				raiser.RaisePropertyChanged( name );
		}

		private void OnFieldChanged<TContext, TValue>( TContext context, TValue oldValue, TValue newValue, bool createUndoUnitIfUndoable )
		{
			ChangeInfo<TContext, TValue> changeInfo = this as ChangeInfo<TContext, TValue>;

			if ( changeInfo != null )
				changeInfo.OnChange( context, createUndoUnitIfUndoable, oldValue, newValue );
			else
				ChangeInfo.RaisePropertyChanged( context, _name );
		}

		#endregion // Methods
	}

	/// <summary>
	/// A change info for a value of type <typeparamref name="TValue"/> held by a context of type
	/// <typeparamref name="TContext"/>: the getter reads the value, the setter sets it as the public property does
	/// (used to restore a value), the core setter stores a value that a property setter passes in.
	/// </summary>
	internal class ChangeInfo<TContext, TValue> : ChangeInfo
	{
		#region Member Variables

		private readonly Func<TContext, TValue> _getter;
		private readonly Action<TContext, TValue> _setter;
		private readonly Action<TContext, TValue> _setterCore;
		private readonly Action<TContext, TValue> _beforeChange;
		private readonly Action<TContext, TValue> _afterChange;

		#endregion // Member Variables

		#region Constructor

		internal ChangeInfo( string name, ExcelChangeAction action, Func<TContext, TValue> getter, Action<TContext, TValue> setter,
			Action<TContext, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.None,
			bool isTransactional = false, Action<TContext, TValue> beforeChange = null, Action<TContext, TValue> afterChange = null )
			: base( name, action, isUndoable, permissionsRequired, isTransactional )
		{
			_getter = getter;
			_setter = setter;
			_setterCore = setterCore;
			_beforeChange = beforeChange;
			_afterChange = afterChange;
		}

		#endregion // Constructor

		#region Properties

		internal Func<TContext, TValue> Getter
		{
			get { return _getter; }
		}

		internal Action<TContext, TValue> Setter
		{
			get { return _setter; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Reports a change of the context from the old to the new value.
		/// </summary>
		internal void OnChange( TContext context, TValue oldValue, TValue newValue )
		{
			this.OnChange( context, true, oldValue, newValue );
		}

		/// <summary>
		/// Reports a change whose values the owner reads itself from the context.
		/// </summary>
		internal void OnChange( TContext context )
		{
			this.OnChange( context, true, default( TValue ), default( TValue ) );
		}

		internal void OnChange( TContext context, bool createUndoUnitIfUndoable, TValue oldValue, TValue newValue )
		{
			Workbook workbook = ChangeInfo.GetWorkbook( context );
			IWorkbookOwner owner = ChangeInfo.GetOwner( workbook );

			if ( owner != null )
				owner.OnChange( context, createUndoUnitIfUndoable && this.IsUndoable && !workbook.PreventUndoUnitCreation, oldValue, newValue, this );

			ChangeInfo.RaisePropertyChanged( context, this.Name );
		}

		internal void UpdatePropertyCore( TContext context, TValue value )
		{
			TValue oldValue = _getter( context );

			if ( EqualityComparer<TValue>.Default.Equals( oldValue, value ) )
				return;

			if ( _beforeChange != null )
				_beforeChange( context, value );

			// The core setter validates and stores; without one the public setter is the only way to store.
			if ( _setterCore != null )
				_setterCore( context, value );
			else
				_setter( context, value );

			if ( _afterChange != null )
				_afterChange( context, value );

			this.OnChange( context, oldValue, _getter( context ) );
		}

		#endregion // Methods
	}

	/// <summary>
	/// The array form of <see cref="ChangeInfo.PopulateArray"/> (<c>changeInfos.PopulateArray( id, changeInfo )</c>).
	/// </summary>
	internal static class ChangeInfoArrayExtensions
	{
		internal static void PopulateArray( this ChangeInfo[] changeInfos, int index, ChangeInfo changeInfo )
		{
			ChangeInfo.PopulateArray( changeInfos, index, changeInfo );
		}
	}
}
