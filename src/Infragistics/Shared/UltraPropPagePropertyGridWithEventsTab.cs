using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Property Grid with a Properties and Events tab
	/// </summary>
	public class UltraPropPagePropertyGridWithEventsTab : UltraPropPagePropertyGrid
	{
		private bool showEventsTab = true;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of UltraPropPagePropertyGridWithEventsTab
		/// </summary>
		public UltraPropPagePropertyGridWithEventsTab()
		{
            this.DrawFlatToolbar = true;
		}

		/// <summary>
		/// Initializes a new instance of UltraPropPagePropertyGridWithEventsTab
		/// </summary>
		public UltraPropPagePropertyGridWithEventsTab( Component component )
            : base( component )
		{

		}

		#endregion // Constructors

		#region ShowEventsTab Property

		/// <summary>
		/// Determines if the Events tab should be shown. By default the value is true.
		/// </summary>
		public bool ShowEventsTab
		{
			get { return this.showEventsTab; }
			set { this.showEventsTab = value; }
		}

		#endregion // ShowEventsTab Property

		#region CreatePropertyTab

		/// <summary>
		/// If the tab creator requests an EventsTab, return one. Otherwise return the base.CreatePropertyTab.
		/// </summary>
		/// <param name="tabType"></param>
		/// <returns></returns>
		protected override PropertyTab CreatePropertyTab( Type tabType )
		{
			// The events tab is built with this grid so it can reach the site's services through
			// GetService.
			if( tabType == typeof( EventsTab ) )
				return new EventsTab( this );

			return base.CreatePropertyTab( tabType );
		}



		#endregion // CreatePropertyTab

		#region OnSelectedObjectsChanged

		/// <summary>
		/// Governs whether or not the Events tab will be shown.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedObjectsChanged( EventArgs e )
		{
			base.OnSelectedObjectsChanged( e );

			// Overcome the exception which occurs when trying to remove the 
			// tab from the PropertyTabs collection when the tab is not in the PropertyTabs collection.
			try
			{
				// Selecting new objects can leave the events tab registered; it is removed first
				// so it is never added twice. Removing a tab that is absent throws, which is
				// ignored.
				this.PropertyTabs.RemoveTabType( typeof( EventsTab ) );
			}
			catch( Exception )
			{
				// We cannot do anything here.
			}

			this.ShowEventsButton( false );

			// ShowEventsTab is read only here, so a change takes effect at the next change of
			// selected objects.
			if( this.ShowEventsTab )
			{
				this.PropertyTabs.AddTabType( typeof( EventsTab ) );
				this.ShowEventsButton( true );
			}
		}

		#endregion // OnSelectedObjectsChanged
	}
}
