using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The event arguments of the TabDataInitialized event: the tab made for a row of the data source.
	/// </summary>
	public class TabDataInitializedEventArgs : TabEventArgs
	{
		/// <summary>
		/// Initializes a new instance for the tab.
		/// </summary>
		public TabDataInitializedEventArgs( UltraTab tab ) : base( tab )
		{
		}

		/// <summary>
		/// Returns the list object of the data source the tab shows.
		/// </summary>
		public object ListObject
		{
			get { return this.Tab.ListObject; }
		}
	}

	/// <summary>
	/// The delegate of the TabDataInitialized event.
	/// </summary>
	public delegate void TabDataInitializedEventHandler( object sender, TabDataInitializedEventArgs e );

	/// <summary>
	/// A tab control whose tabs share one page: the shared controls page. Bound to a data source, it shows a tab for
	/// each row, in the order of its sort member, and keeps the data source's position on the selected tab.
	/// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider))]
	public class UltraTabStripControl : UltraTabControlBase, IUltraLicensedComponent
	{
		#region Private Members

		private static readonly object EventTabDataInitialized = new object();

		private UltraLicense license;
		private object dataSource;
		private string dataMember = string.Empty;
		private string displayMember = string.Empty;
		private string sortMember = string.Empty;
		private SortDirection sortDirection = SortDirection.Ascending;
		private CurrencyManager bindingManager;
		private PropertyDescriptor sortMemberDescriptor;
		private PropertyDescriptor displayMemberDescriptor;
		private int sortVersion;
		private bool inPositionChanged;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new tab strip control.
		/// </summary>
		public UltraTabStripControl()
		{
			try
			{
				this.license = LicenseManager.Validate( typeof( UltraTabStripControl ), this ) as UltraLicense;
			}
			catch ( FileNotFoundException )
			{
			}
		}

		#endregion Constructor

		#region Data Binding Properties

		/// <summary>
		/// Returns or sets the data source whose rows the tabs show.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[DefaultValue(null)]
		[AttributeProvider(typeof(IListSource))]
		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				if ( this.dataSource == value )
					return;

				this.dataSource = value;
				this.ResetBinding();
			}
		}

		/// <summary>
		/// Returns or sets the list of the data source the tabs show.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		public string DataMember
		{
			get { return this.dataMember; }
			set
			{
				if ( this.dataMember == value )
					return;

				this.dataMember = value ?? string.Empty;
				this.ResetBinding();
			}
		}

		/// <summary>
		/// Returns or sets the property of a row that gives its tab's text.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		public string DisplayMember
		{
			get { return this.displayMember; }
			set
			{
				if ( this.displayMember == value )
					return;

				this.displayMember = value ?? string.Empty;
				this.ResetBinding();
			}
		}

		/// <summary>
		/// Returns or sets the property of a row by which the tabs are ordered.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		public string SortMember
		{
			get { return this.sortMember; }
			set
			{
				if ( this.sortMember == value )
					return;

				this.sortMember = value ?? string.Empty;
				this.ResetBinding();
			}
		}

		/// <summary>
		/// Returns or sets the direction in which the tabs are ordered by the sort member.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[DefaultValue(SortDirection.Ascending)]
		public SortDirection SortDirection
		{
			get { return this.sortDirection; }
			set
			{
				if ( this.sortDirection == value )
					return;

				this.sortDirection = value;
				this.sortVersion++;
				this.TabManager.Dirty( true, true, false );
			}
		}

		/// <summary>
		/// Occurs when a tab is made for a row of the data source.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		public event TabDataInitializedEventHandler TabDataInitialized
		{
			add { this.Events.AddHandler( EventTabDataInitialized, value ); }
			remove { this.Events.RemoveHandler( EventTabDataInitialized, value ); }
		}

		#endregion Data Binding Properties

		#region Binding State

		/// <summary>
		/// Returns the rows of the data source, or null before the control is bound.
		/// </summary>
		internal IList List
		{
			get { return this.bindingManager == null ? null : this.bindingManager.List; }
		}

		internal PropertyDescriptor SortMemberDescriptor
		{
			get { return this.sortMemberDescriptor; }
		}

		internal int SortVersion
		{
			get { return this.sortVersion; }
		}

		internal bool InPositionChanged
		{
			get { return this.inPositionChanged; }
		}

		internal void VerifyBindingManagerInitialized()
		{
			if ( this.bindingManager != null || this.dataSource == null || this.BindingContext == null )
				return;

			this.bindingManager = this.BindingContext[ this.dataSource, this.dataMember ] as CurrencyManager;
			if ( this.bindingManager == null )
				return;

			this.bindingManager.ListChanged += this.OnListChanged;
			this.bindingManager.PositionChanged += this.OnPositionChanged;

			this.CreateBoundTabs();
		}

		private void ResetBinding()
		{
			if ( this.bindingManager != null )
			{
				this.bindingManager.ListChanged -= this.OnListChanged;
				this.bindingManager.PositionChanged -= this.OnPositionChanged;
				this.bindingManager = null;
			}

			this.sortMemberDescriptor = null;
			this.displayMemberDescriptor = null;
			this.Tabs.Clear();

			if ( this.dataSource != null && this.IsHandleCreated )
				this.VerifyBindingManagerInitialized();
		}

		// Makes a tab for each row, with its text and sort value, then selects the tab of the current row.
		private void CreateBoundTabs()
		{
			PropertyDescriptorCollection properties = this.bindingManager.GetItemProperties();
			this.sortMemberDescriptor = this.sortMember.Length == 0 ? null : properties.Find( this.sortMember, true );
			this.displayMemberDescriptor = this.displayMember.Length == 0 ? null : properties.Find( this.displayMember, true );

			IList list = this.bindingManager.List;
			UltraTab[] tabs = new UltraTab[ list.Count ];

			for ( int i = 0; i < list.Count; i++ )
			{
				UltraTab tab = new UltraTab();
				this.InitTabFromRow( tab, list[ i ] );
				tabs[ i ] = tab;
			}

			this.Tabs.Clear();
			this.Tabs.AddRange( tabs );
			this.sortVersion++;

			foreach ( UltraTab tab in tabs )
				this.RaiseEvent( UltraTabControlEventId.TabDataInitialized, new TabDataInitializedEventArgs( tab ) );

			this.OnPositionChanged( this.bindingManager, EventArgs.Empty );
		}

		// Gives the tab the row, its sort value and its text (the display member's value, else the row's).
		private void InitTabFromRow( UltraTab tab, object row )
		{
			tab.InitListObject( row, this.sortMemberDescriptor == null ? null : this.sortMemberDescriptor.GetValue( row ) );
			object text = this.displayMemberDescriptor == null ? row : this.displayMemberDescriptor.GetValue( row );
			tab.Text = text == null ? string.Empty : text.ToString();
		}

		private void OnListChanged( object sender, ListChangedEventArgs e )
		{
			if ( e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < this.Tabs.Count )
			{
				this.InitTabFromRow( this.Tabs[ e.NewIndex ], this.bindingManager.List[ e.NewIndex ] );
				this.sortVersion++;
				return;
			}

			this.CreateBoundTabs();
		}

		private void OnPositionChanged( object sender, EventArgs e )
		{
			int position = this.bindingManager == null ? -1 : this.bindingManager.Position;
			UltraTab tab = position >= 0 && position < this.Tabs.Count ? this.Tabs[ position ] : null;

			this.inPositionChanged = true;
			try
			{
				if ( this.SelectedTab != tab )
					this.SelectedTab = tab;
			}
			finally
			{
				this.inPositionChanged = false;
			}
		}

		internal void SyncPositionWithSelectedTab()
		{
			if ( this.bindingManager == null || this.inPositionChanged )
				return;

			UltraTab tab = this.SelectedTab;
			if ( tab != null && tab.Index >= 0 && tab.Index < this.bindingManager.Count )
				this.bindingManager.Position = tab.Index;
		}

		internal void RaiseTabDataInitialized( TabDataInitializedEventArgs e )
		{
			TabDataInitializedEventHandler handler = (TabDataInitializedEventHandler)this.Events[ EventTabDataInitialized ];

			if ( handler != null )
				handler( this, e );
		}

		#endregion Binding State

		#region Overrides

		/// <summary>
		/// Binds the control once its binding context is known.
		/// </summary>
		protected override void OnBindingContextChanged( EventArgs e )
		{
			base.OnBindingContextChanged( e );

			if ( this.dataSource != null )
				this.ResetBinding();
		}

		/// <summary>
		/// Creates the application styling role of the control.
		/// </summary>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new WinTabRole( this, StyleUtils.ComponentType.TabStripControl );
		}

		/// <summary>
		/// Releases the licence and the binding.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( this.bindingManager != null )
				{
					this.bindingManager.ListChanged -= this.OnListChanged;
					this.bindingManager.PositionChanged -= this.OnPositionChanged;
					this.bindingManager = null;
				}

				if ( this.license != null )
				{
					this.license.Dispose();
					this.license = null;
				}
			}

			base.Dispose( disposing );
		}

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion Overrides
	}
}
