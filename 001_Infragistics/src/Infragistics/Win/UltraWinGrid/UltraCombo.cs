using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A combo box whose list is a multi-column grid of its data source's rows; the picked row gives
	/// the value and the text.
	/// </summary>
	[ToolboxItem( true )]
	[DefaultEvent( "InitializeLayout" )]
	[LicenseProvider( typeof( UltraLicenseProvider ) )]
	[GridLicense( "UltraCombo" )]
	public class UltraCombo : UltraDropDownBase, IUltraLicensedComponent
	{
		private UltraLicense license;
		private ComboEventManager eventManager;
		private Appearance appearance;
		private CheckedListSettings checkedListSettings;
		private DefaultableBoolean allowNull = DefaultableBoolean.Default;
		private string nullText = string.Empty;
		private UltraComboStyle dropDownStyle = UltraComboStyle.DropDown;

		/// <summary>
		/// True while the combo takes the focus without handing it to its text box.
		/// </summary>
		internal bool dontGiveFocusToTextBox;

		/// <summary>
		/// The value the combo shows before its data source is loaded.
		/// </summary>
		internal object dontLoadDataSource_initialDataValue;

		/// <summary>
		/// The text the combo shows before its data source is loaded.
		/// </summary>
		internal string dontLoadDataSource_initialDisplayText;

		/// <summary>
		/// Creates the combo. The combo is a licensed component: without a licence the constructor
		/// throws <see cref="LicenseException"/>.
		/// </summary>
		public UltraCombo()
		{
			try
			{
				this.license = LicenseManager.Validate( typeof( UltraCombo ), this ) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}

			this.eventManager = new ComboEventManager();
		}

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#region Events

		/// <summary>
		/// The object that counts the events in progress and turns events on and off.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ComboEventManager EventManager
		{
			get { return this.eventManager; }
		}

		/// <summary>
		/// Raised when the layout is initialized, after the data source is bound.
		/// </summary>
		public event InitializeLayoutEventHandler InitializeLayout
		{
			add { this.EventsOptimized.AddHandler( ComboEventIds.InitializeLayout, value ); }
			remove { this.EventsOptimized.RemoveHandler( ComboEventIds.InitializeLayout, value ); }
		}

		/// <summary>
		/// Raised when a row is created or its data changes.
		/// </summary>
		public event InitializeRowEventHandler InitializeRow
		{
			add { this.EventsOptimized.AddHandler( ComboEventIds.InitializeRow, value ); }
			remove { this.EventsOptimized.RemoveHandler( ComboEventIds.InitializeRow, value ); }
		}

		/// <summary>
		/// Raised before the list drops down; a handler may cancel it.
		/// </summary>
		public event CancelEventHandler BeforeDropDown
		{
			add { this.EventsOptimized.AddHandler( ComboEventIds.BeforeDropDown, value ); }
			remove { this.EventsOptimized.RemoveHandler( ComboEventIds.BeforeDropDown, value ); }
		}

		/// <summary>
		/// Raised after the list dropped down.
		/// </summary>
		public event EventHandler AfterDropDown
		{
			add { this.EventsOptimized.AddHandler( ComboEventIds.AfterDropDown, value ); }
			remove { this.EventsOptimized.RemoveHandler( ComboEventIds.AfterDropDown, value ); }
		}

		/// <summary>
		/// Raised after the list closed.
		/// </summary>
		public event EventHandler AfterCloseUp
		{
			add { this.EventsOptimized.AddHandler( ComboEventIds.AfterCloseUp, value ); }
			remove { this.EventsOptimized.RemoveHandler( ComboEventIds.AfterCloseUp, value ); }
		}

		/// <summary>
		/// Raised when a row of the list was picked.
		/// </summary>
		public event RowSelectedEventHandler RowSelected
		{
			add { this.EventsOptimized.AddHandler( ComboEventIds.RowSelected, value ); }
			remove { this.EventsOptimized.RemoveHandler( ComboEventIds.RowSelected, value ); }
		}

		private void FireEvent( ComboEventIds id, EventArgs e )
		{
			if ( !this.eventManager.IsEnabled( id ) )
				return;

			this.eventManager.IncrementInProgress( id );

			try
			{
				this.InvokeEventHandlers( id, e );
			}
			finally
			{
				this.eventManager.DecrementInProgress( id );
			}
		}

		/// <summary>
		/// Raises the BeforeDropDown event; returns true when a handler cancelled it.
		/// </summary>
		protected override bool FireBeforeDropDown()
		{
			CancelEventArgs e = new CancelEventArgs();
			this.FireEvent( ComboEventIds.BeforeDropDown, e );
			return e.Cancel;
		}

		/// <summary>
		/// Raises the AfterDropDown event.
		/// </summary>
		protected override void FireAfterDropDown()
		{
			this.FireEvent( ComboEventIds.AfterDropDown, EventArgs.Empty );
		}

		/// <summary>
		/// Raises the AfterCloseUp event.
		/// </summary>
		protected override void FireAfterCloseUp()
		{
			this.FireEvent( ComboEventIds.AfterCloseUp, EventArgs.Empty );
		}

		/// <summary>
		/// Raises the RowSelected event.
		/// </summary>
		protected override void FireRowSelected( RowSelectedEventArgs e )
		{
			this.FireEvent( ComboEventIds.RowSelected, e );
		}

		/// <summary>
		/// Raises the InitializeLayout event.
		/// </summary>
		protected internal override void FireInitializeLayout( InitializeLayoutEventArgs e )
		{
			base.FireInitializeLayout( e );
			this.FireEvent( ComboEventIds.InitializeLayout, e );
		}

		/// <summary>
		/// Raises the InitializeRow event.
		/// </summary>
		protected internal override void FireInitializeRow( InitializeRowEventArgs e )
		{
			this.FireEvent( ComboEventIds.InitializeRow, e );
		}

		internal override bool FireCommonEvent( CommonEventIds id, EventArgs e, bool checkInProgress )
		{
			this.RaiseCommonEvent( id, e );

			// The event was raised; a handler's Cancel is read from the event data.
			return true;
		}

		/// <summary>
		/// Returns true while the event with the id is being raised.
		/// </summary>
		protected internal override bool IsEventInProgress( Enum eventId )
		{
			return eventId is ComboEventIds && this.eventManager.InProgress( (ComboEventIds)eventId );
		}

		/// <summary>
		/// True while the InitializeLayout event is being raised.
		/// </summary>
		protected internal override bool InInitializeLayout
		{
			get { return this.eventManager.InProgress( ComboEventIds.InitializeLayout ); }
		}

		#endregion // Events

		#region Settings

		/// <summary>
		/// The combo's own appearance.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if ( null == this.appearance )
					this.appearance = new Appearance();

				return this.appearance;
			}
			set { this.appearance = value; }
		}

		/// <summary>
		/// True once the combo's appearance exists.
		/// </summary>
		internal bool HasAppearance
		{
			get { return null != this.appearance; }
		}

		/// <summary>
		/// How the combo shows its rows with check boxes.
		/// </summary>
		public CheckedListSettings CheckedListSettings
		{
			get
			{
				if ( null == this.checkedListSettings )
					this.checkedListSettings = new CheckedListSettings();

				return this.checkedListSettings;
			}
		}

		/// <summary>
		/// True once the checked list settings exist.
		/// </summary>
		internal bool HasCheckedListSettings
		{
			get { return null != this.checkedListSettings; }
		}

		/// <summary>
		/// Whether an empty text, or the NullText, sets the value to null.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowNull
		{
			get { return this.allowNull; }
			set { this.allowNull = value; }
		}

		/// <summary>
		/// The text that stands for a null value.
		/// </summary>
		[DefaultValue( "" )]
		public string NullText
		{
			get { return this.nullText; }
			set { this.nullText = null == value ? string.Empty : value; }
		}

		/// <summary>
		/// Whether the text can be typed or only picked from the list.
		/// </summary>
		[DefaultValue( UltraComboStyle.DropDown )]
		public UltraComboStyle DropDownStyle
		{
			get { return this.dropDownStyle; }
			set { this.dropDownStyle = value; }
		}

		/// <summary>
		/// Whether touch gestures scroll the combo's list.
		/// </summary>
		internal bool GesturesEnabledResolved
		{
			get { return UltraControlBase.GesturesEnabled; }
		}

		/// <summary>
		/// Picks the row at the data source's current position once the data source is bound.
		/// </summary>
		internal void InternalDataSourceInitialized()
		{
			this.SyncSelectedRowWithCurrencyManager( false );
		}

		/// <summary>
		/// Makes the row at the binding manager's position the selected row. With force the row is
		/// picked even when one is selected already.
		/// </summary>
		internal void SyncSelectedRowWithCurrencyManager( bool force )
		{
			BindingManagerBase bindingManager = this.BindingManager;

			if ( null == bindingManager || bindingManager.Position < 0 )
				return;

			if ( !force && null != this.SelectedRow )
				return;

			UltraGridRow row = this.Rows.GetRowWithListIndex( bindingManager.Position );

			if ( null != row && row != this.SelectedRow )
				this.SelectedRow = row;
		}

		#endregion // Settings

		#region Active row and keys

		/// <summary>
		/// The drop down has no row to write back when another row becomes active.
		/// </summary>
		protected internal override bool OnActiveRowCleared( bool update )
		{
			this.currentActiveRow = null;
			return true;
		}

		/// <summary>
		/// Makes the row the active row and scrolls it into view when asked.
		/// </summary>
		protected internal override bool OnActiveRowChange( UltraGridRow newActiveRow, bool scrollIntoView )
		{
			this.currentActiveRow = newActiveRow;

			if ( null != newActiveRow && scrollIntoView && null != this.ActiveRowScrollRegion )
				this.ActiveRowScrollRegion.ScrollRowIntoView( newActiveRow );

			return true;
		}

		private ComboKeyActionMappings keyActionMappings;

		/// <summary>
		/// The keys the combo maps to its actions.
		/// </summary>
		protected internal override KeyActionMappingsBase GetKeyActionMappings()
		{
			if ( null == this.keyActionMappings )
				this.keyActionMappings = new ComboKeyActionMappings();

			return this.keyActionMappings;
		}

		/// <summary>
		/// Returns the combo's current <see cref="UltraComboState"/> flags.
		/// </summary>
		protected internal override long GetCurrentState()
		{
			UltraComboState state = UltraComboState.Default;

			if ( null != this.SelectedRow )
				state |= UltraComboState.Row;

			if ( UltraComboStyle.DropDown == this.dropDownStyle )
				state |= UltraComboState.HasEdit;

			if ( ( (IValueList)this ).IsDroppedDown )
				state |= UltraComboState.IsDroppedDown;

			return (long)state;
		}

		/// <summary>
		/// Performs a combo action: moves the selected row or drops the list down or closes it.
		/// </summary>
		protected internal override bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			if ( !( actionCode is UltraComboAction ) )
				return false;

			IValueList valueList = this;

			switch ( (UltraComboAction)actionCode )
			{
				case UltraComboAction.NextRow:
					valueList.MoveNextItemPreviousItem( false );
					return true;
				case UltraComboAction.PrevRow:
					valueList.MoveNextItemPreviousItem( true );
					return true;
				case UltraComboAction.FirstRow:
					valueList.MoveFirstItemLastItem( false );
					return true;
				case UltraComboAction.LastRow:
					valueList.MoveFirstItemLastItem( true );
					return true;
				case UltraComboAction.PageDown:
					valueList.ScrollPageUpPageDown( false );
					return true;
				case UltraComboAction.PageUp:
					valueList.ScrollPageUpPageDown( true );
					return true;
				case UltraComboAction.CloseDropdown:
					valueList.CloseUp();
					return true;
			}

			return false;
		}

		/// <summary>
		/// The drop down's main element.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.DisplayLayout.GetUIElement( false ) as ControlUIElementBase; }
		}

		#endregion // Active row and keys
	}
}
