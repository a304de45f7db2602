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

		/// <summary>
		/// Creates the drop down. The drop down is a licensed component: without a licence the
		/// constructor throws <see cref="LicenseException"/>.
		/// </summary>
		public UltraDropDown() : base( new DropDownEventManager() )
		{
			this.license = Infragistics.Win.Misc.Utilities.ValidateLicense( typeof( UltraDropDown ), this );
		}

		UltraLicense IUltraLicensedComponent.License => this.license;

		#region Events

		/// <summary>
		/// The object that counts the events in progress and turns events on and off.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DropDownEventManager EventManager => (DropDownEventManager)this.EventManagerInternal;

		internal override Enum GetEventId( DropDownEventIds id ) => id;

		/// <summary>
		/// Raised when a row of the list was picked.
		/// </summary>
		public event EventHandler<RowSelectedEventArgs> RowSelected
		{
			add { this.EventsOptimized.AddHandler( DropDownEventIds.RowSelected, value ); }
			remove { this.EventsOptimized.RemoveHandler( DropDownEventIds.RowSelected, value ); }
		}

		protected override bool FireBeforeDropDown() => this.FireCancelableEvent( DropDownEventIds.BeforeDropDown );

		protected override void FireAfterDropDown() => this.FireEvent( DropDownEventIds.AfterDropDown, EventArgs.Empty );

		protected override void FireAfterCloseUp() => this.FireEvent( DropDownEventIds.AfterCloseUp, EventArgs.Empty );

		protected override void FireRowSelected( RowSelectedEventArgs e ) => this.FireEvent( DropDownEventIds.RowSelected, e );

		#endregion // Events

		#region Keys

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

		#endregion // Keys
	}
}
