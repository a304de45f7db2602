using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A multi-column list that drops down under a cell of a grid column or an editor: the rows of
	/// its data source, of which the picked row gives the value.
	/// </summary>
	[ToolboxItem( true )]
	[DefaultEvent( "InitializeLayout" )]
	[LicenseProvider( typeof( UltraLicenseProvider ) )]
	[GridLicense( "UltraDropDown" )]
	public class UltraDropDown : UltraDropDownBase, IUltraLicensedComponent
	{
		private UltraLicense license;
		private DropDownEventManager eventManager;

		/// <summary>
		/// Creates the drop down. The drop down is a licensed component: without a licence the
		/// constructor throws <see cref="LicenseException"/>.
		/// </summary>
		public UltraDropDown()
		{
			try
			{
				this.license = LicenseManager.Validate( typeof( UltraDropDown ), this ) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}

			this.eventManager = new DropDownEventManager();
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
		public DropDownEventManager EventManager
		{
			get { return this.eventManager; }
		}

		/// <summary>
		/// Raised when the layout is initialized, after the data source is bound.
		/// </summary>
		public event InitializeLayoutEventHandler InitializeLayout
		{
			add { this.EventsOptimized.AddHandler( DropDownEventIds.InitializeLayout, value ); }
			remove { this.EventsOptimized.RemoveHandler( DropDownEventIds.InitializeLayout, value ); }
		}

		/// <summary>
		/// Raised when a row is created or its data changes.
		/// </summary>
		public event InitializeRowEventHandler InitializeRow
		{
			add { this.EventsOptimized.AddHandler( DropDownEventIds.InitializeRow, value ); }
			remove { this.EventsOptimized.RemoveHandler( DropDownEventIds.InitializeRow, value ); }
		}

		/// <summary>
		/// Raised before the list drops down; a handler may cancel it.
		/// </summary>
		public event CancelEventHandler BeforeDropDown
		{
			add { this.EventsOptimized.AddHandler( DropDownEventIds.BeforeDropDown, value ); }
			remove { this.EventsOptimized.RemoveHandler( DropDownEventIds.BeforeDropDown, value ); }
		}

		/// <summary>
		/// Raised after the list dropped down.
		/// </summary>
		public event EventHandler AfterDropDown
		{
			add { this.EventsOptimized.AddHandler( DropDownEventIds.AfterDropDown, value ); }
			remove { this.EventsOptimized.RemoveHandler( DropDownEventIds.AfterDropDown, value ); }
		}

		/// <summary>
		/// Raised after the list closed.
		/// </summary>
		public event EventHandler AfterCloseUp
		{
			add { this.EventsOptimized.AddHandler( DropDownEventIds.AfterCloseUp, value ); }
			remove { this.EventsOptimized.RemoveHandler( DropDownEventIds.AfterCloseUp, value ); }
		}

		/// <summary>
		/// Raised when a row of the list was picked.
		/// </summary>
		public event EventHandler<RowSelectedEventArgs> RowSelected
		{
			add { this.EventsOptimized.AddHandler( DropDownEventIds.RowSelected, value ); }
			remove { this.EventsOptimized.RemoveHandler( DropDownEventIds.RowSelected, value ); }
		}

		private void FireEvent( DropDownEventIds id, EventArgs e )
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
			this.FireEvent( DropDownEventIds.BeforeDropDown, e );
			return e.Cancel;
		}

		/// <summary>
		/// Raises the AfterDropDown event.
		/// </summary>
		protected override void FireAfterDropDown()
		{
			this.FireEvent( DropDownEventIds.AfterDropDown, EventArgs.Empty );
		}

		/// <summary>
		/// Raises the AfterCloseUp event.
		/// </summary>
		protected override void FireAfterCloseUp()
		{
			this.FireEvent( DropDownEventIds.AfterCloseUp, EventArgs.Empty );
		}

		/// <summary>
		/// Raises the RowSelected event.
		/// </summary>
		protected override void FireRowSelected( RowSelectedEventArgs e )
		{
			this.FireEvent( DropDownEventIds.RowSelected, e );
		}

		/// <summary>
		/// Raises the InitializeLayout event.
		/// </summary>
		protected internal override void FireInitializeLayout( InitializeLayoutEventArgs e )
		{
			base.FireInitializeLayout( e );
			this.FireEvent( DropDownEventIds.InitializeLayout, e );
		}

		/// <summary>
		/// Raises the InitializeRow event.
		/// </summary>
		protected internal override void FireInitializeRow( InitializeRowEventArgs e )
		{
			this.FireEvent( DropDownEventIds.InitializeRow, e );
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
			return eventId is DropDownEventIds && this.eventManager.InProgress( (DropDownEventIds)eventId );
		}

		/// <summary>
		/// True while the InitializeLayout event is being raised.
		/// </summary>
		protected internal override bool InInitializeLayout
		{
			get { return this.eventManager.InProgress( DropDownEventIds.InitializeLayout ); }
		}

		#endregion // Events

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

		/// <summary>
		/// The drop down maps no keys of its own; its owner's editor handles them.
		/// </summary>
		protected internal override KeyActionMappingsBase GetKeyActionMappings()
		{
			return null;
		}

		/// <summary>
		/// The drop down has no key states of its own.
		/// </summary>
		protected internal override long GetCurrentState()
		{
			return 0;
		}

		/// <summary>
		/// The drop down performs no key actions of its own.
		/// </summary>
		protected internal override bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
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
