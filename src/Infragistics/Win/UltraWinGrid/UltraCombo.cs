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
		public UltraCombo() : base( new ComboEventManager() )
		{
			this.license = Infragistics.Win.Misc.Utilities.ValidateLicense( typeof( UltraCombo ), this );
		}

		UltraLicense IUltraLicensedComponent.License => this.license;

		#region Events

		/// <summary>
		/// The object that counts the events in progress and turns events on and off.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ComboEventManager EventManager => (ComboEventManager)this.EventManagerInternal;

		/// <summary>
		/// The combo's ids of the events it shares with the drop down, in the order of <see cref="DropDownEventIds"/>.
		/// </summary>
		private static readonly ComboEventIds[] SharedEventIds =
		{
			ComboEventIds.InitializeLayout, ComboEventIds.InitializeRow, ComboEventIds.BeforeDropDown,
			ComboEventIds.AfterDropDown, ComboEventIds.AfterCloseUp, ComboEventIds.RowSelected,
		};

		internal override Enum GetEventId( DropDownEventIds id ) => SharedEventIds[ (int)id ];

		/// <summary>
		/// Raised when a row of the list was picked.
		/// </summary>
		public event RowSelectedEventHandler RowSelected
		{
			add { this.EventsOptimized.AddHandler( ComboEventIds.RowSelected, value ); }
			remove { this.EventsOptimized.RemoveHandler( ComboEventIds.RowSelected, value ); }
		}

		protected override bool FireBeforeDropDown() => this.FireCancelableEvent( DropDownEventIds.BeforeDropDown );

		protected override void FireAfterDropDown() => this.FireEvent( DropDownEventIds.AfterDropDown, EventArgs.Empty );

		protected override void FireAfterCloseUp() => this.FireEvent( DropDownEventIds.AfterCloseUp, EventArgs.Empty );

		protected override void FireRowSelected( RowSelectedEventArgs e ) => this.FireEvent( DropDownEventIds.RowSelected, e );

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

		#region Keys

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

		#endregion // Keys
	}
}
