using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A panel for editing one row of a band: its <see cref="UltraGridCellProxy"/> controls show
	/// the cells of the row, in a dialog or beside the grid.
	/// </summary>
	[ToolboxItem( true )]
	public class UltraGridRowEditTemplate : ContainerControl, IUltraControl
	{
		#region Member Variables

		private UltraGridBand band;
		private UltraGrid grid;
		private UltraGridRow row;
		private RowEditTemplateDisplayMode displayMode = RowEditTemplateDisplayMode.Modal;
		private Appearance appearance;
		private Form dialog;
		private bool isShown;
		private int bandHierarchyLevel = -1;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The band whose rows the template edits.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>
		/// The grid of the band.
		/// </summary>
		internal UltraGrid Grid
		{
			get { return this.grid; }
		}

		/// <summary>
		/// The hierarchy level of the band, -1 until the band is known.
		/// </summary>
		[Browsable( false )]
		[DefaultValue( -1 )]
		public int BandHierarchyLevel
		{
			get { return this.bandHierarchyLevel; }
			set { this.bandHierarchyLevel = value; }
		}

		/// <summary>
		/// The row the template edits, or null. Setting it shows that row's cells in the proxies.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridRow Row
		{
			get { return this.row; }
			set
			{
				if ( value == this.row )
					return;

				this.row = value;
				this.DirtyAllProxies();
				this.VerifyProxyEnabledStates();
			}
		}

		/// <summary>
		/// Whether the template is shown in a dialog or beside the grid.
		/// </summary>
		[DefaultValue( RowEditTemplateDisplayMode.Modal )]
		public RowEditTemplateDisplayMode DisplayMode
		{
			get { return this.displayMode; }
			set { this.displayMode = value; }
		}

		/// <summary>
		/// True while the template is shown.
		/// </summary>
		[Browsable( false )]
		public bool IsShown
		{
			get { return this.isShown; }
		}

		/// <summary>
		/// The template's own appearance.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if ( null == this.appearance )
					this.appearance = new Appearance();

				return this.appearance;
			}
		}

		#endregion // Properties

		#region Band and grid

		/// <summary>
		/// Ties the template to a band, or to none.
		/// </summary>
		internal void Initialize( UltraGridBand band )
		{
			this.band = band;
			this.grid = null == band || null == band.Layout ? null : band.Layout.Grid as UltraGrid;
			this.RefreshBindings( band );
		}

		/// <summary>
		/// Ties the template to a band and its grid once the band is loaded.
		/// </summary>
		internal void SetGrid( UltraGridBand band, UltraGrid grid )
		{
			this.band = band;
			this.grid = grid;
			this.RefreshBindings( band );
		}

		/// <summary>
		/// The columns of the band changed: the proxies find their columns again.
		/// </summary>
		internal void OnBandColumnsChanged()
		{
			this.RefreshBindings( this.band );
		}

		#endregion // Band and grid

		#region Proxies

		private void ForEachProxy( Control.ControlCollection controls, Action<UltraGridCellProxy> action )
		{
			foreach ( Control control in controls )
			{
				UltraGridCellProxy proxy = control as UltraGridCellProxy;

				if ( null != proxy )
					action( proxy );
				else if ( control.HasChildren )
					this.ForEachProxy( control.Controls, action );
			}
		}

		/// <summary>
		/// Ties the proxies to the band's columns.
		/// </summary>
		internal void RefreshBindings( UltraGridBand band )
		{
			if ( band != this.band )
				return;

			this.ForEachProxy( this.Controls, proxy => proxy.Template = this );
		}

		/// <summary>
		/// Shows the current cell texts of the row in the proxies.
		/// </summary>
		internal void DirtyAllProxies()
		{
			this.ForEachProxy( this.Controls, proxy => proxy.Dirty() );
		}

		/// <summary>
		/// Turns each proxy on or off by whether its cell can be edited.
		/// </summary>
		internal void VerifyProxyEnabledStates()
		{
			this.ForEachProxy( this.Controls, proxy => proxy.VerifyEnabledState() );
		}

		/// <summary>
		/// The row's edit was cancelled: the proxies show the row's values again.
		/// </summary>
		internal void OnRowCancelEdit()
		{
			this.DirtyAllProxies();
		}

		/// <summary>
		/// The row's changes were written: the proxies show the written values.
		/// </summary>
		internal void OnRowEndEdit()
		{
			this.DirtyAllProxies();
		}

		#endregion // Proxies

		#region Show and Close

		/// <summary>
		/// Shows the template for the row: in a dialog for Modal, else in a tool window beside the
		/// grid.
		/// </summary>
		public void Show( UltraGridRow row )
		{
			if ( this.isShown )
				return;

			this.Row = row;

			this.dialog = new Form();
			this.dialog.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.dialog.ShowInTaskbar = false;
			this.dialog.ClientSize = this.Size;
			this.Dock = DockStyle.Fill;
			this.dialog.Controls.Add( this );
			this.dialog.FormClosed += delegate { this.OnDialogClosed(); };
			this.isShown = true;

			if ( RowEditTemplateDisplayMode.Modal == this.displayMode )
				this.dialog.ShowDialog( this.grid );
			else
				this.dialog.Show( this.grid );
		}

		private void OnDialogClosed()
		{
			this.isShown = false;

			if ( null != this.dialog )
			{
				this.dialog.Controls.Remove( this );
				this.dialog = null;
			}
		}

		/// <summary>
		/// Closes the template. With saveChanges the row's changes are written, otherwise they are
		/// cancelled; with force the template closes even when the row refuses the change.
		/// Returns true when the template closed.
		/// </summary>
		public bool Close( bool saveChanges, bool force )
		{
			if ( !this.isShown )
				return true;

			UltraGridRow row = this.row;

			if ( null != row && !row.Disposed )
			{
				bool done = true;

				if ( saveChanges )
					done = row.Update();
				else
					row.CancelEdit();

				if ( !done && !force )
					return false;
			}

			if ( null != this.dialog )
				this.dialog.Close();

			this.isShown = false;
			this.Row = null;
			return true;
		}

		#endregion // Show and Close

		#region Appearance

		/// <summary>
		/// Resolves the template's appearance: its own, then the control colours.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( null != this.appearance )
				this.appearance.MergeData( ref appData, ref requestedProps );

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = this.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = this.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		#endregion // Appearance

		#region IUltraControl

		// The template's elements are part of the grid's UI: it shares the grid's filters, selection, style and
		// element events.

		private IUltraControl GridControl
		{
			get { return this.grid; }
		}

		ISelectionManager IUltraControl.SelectionManager
		{
			get { return null != this.GridControl ? this.GridControl.SelectionManager : null; }
		}

		bool IUltraControl.IsFlatMode
		{
			get { return null != this.GridControl && this.GridControl.IsFlatMode; }
		}

		bool IUltraControl.SupportThemes
		{
			get { return null != this.GridControl && this.GridControl.SupportThemes; }
		}

		Cursor IUltraControl.DefaultCursor
		{
			get { return null != this.GridControl ? this.GridControl.DefaultCursor : Cursors.Default; }
		}

		void IUltraControl.FireMouseEnterElement( UIElementEventArgs e )
		{
			if ( null != this.GridControl )
				this.GridControl.FireMouseEnterElement( e );
		}

		void IUltraControl.FireMouseLeaveElement( UIElementEventArgs e )
		{
			if ( null != this.GridControl )
				this.GridControl.FireMouseLeaveElement( e );
		}

		IUIElementDrawFilter IUltraControl.DrawFilter
		{
			get { return null != this.GridControl ? this.GridControl.DrawFilter : null; }
		}

		IUIElementCreationFilter IUltraControl.CreationFilter
		{
			get { return null != this.GridControl ? this.GridControl.CreationFilter : null; }
		}

		IUIElementCursorFilter IUltraControl.CursorFilter
		{
			get { return null != this.GridControl ? this.GridControl.CursorFilter : null; }
		}

		Infragistics.Win.AppStyling.ComponentRole IUltraControl.ComponentRole
		{
			get { return null != this.GridControl ? this.GridControl.ComponentRole : null; }
		}

		#endregion // IUltraControl
	}
}
