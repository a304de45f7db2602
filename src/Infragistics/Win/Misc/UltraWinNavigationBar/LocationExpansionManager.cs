/*
 * Opens and closes the drop-down list that shows a navigation bar location's child locations.
 * ExpandLocation fires the cancelable LocationExpanding event, closes any open list and hands the
 * list control to DropDownManager. The list counts as expanded only while the manager's current
 * drop-down for this bar is that control. Closing, from Collapse or from the manager's close-up
 * callback, goes through CloseDropDown, which clears the list's parent location, fires
 * LocationCollapsed and notifies the bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	internal class LocationExpansionManager
	{
		private UltraNavigationBar navigationBar;
		
		/// <summary>
		/// Created on first use and cached, so every drop-down receives the same delegate.
		/// </summary>
		private System.EventHandler defaultCloseUpHandler = null;

		internal static LocationListItemUIElement hotTrackingItem;

		/// <summary>
		/// Guards CloseDropDown against nested entry, since the close-up handler given to the
		/// drop-down manager also calls CloseDropDown.
		/// </summary>
		private bool isInCloseDropDown = false;

		/// <summary>
		/// Recorded only after a successful expand so LocationCollapsed can report it after the
		/// list has lost its parent location; cleared in CloseDropDown's finally.
		/// </summary>
		private UltraNavigationBarLocation lastExpandedLocation;


		public LocationExpansionManager( UltraNavigationBar navigationBar )
		{
			this.navigationBar = navigationBar;
		}

		public System.EventHandler CloseUpHandler
		{
			get 
			{
				if ( this.defaultCloseUpHandler == null )
					this.defaultCloseUpHandler = new System.EventHandler( this.OnDefaultCloseUp );

				return this.defaultCloseUpHandler;
			}
		}

		private void OnDefaultCloseUp( object sender, System.EventArgs e )
		{
			this.CloseDropDown( false );
		}

		public bool ExpandLocation( UltraNavigationBarLocation parentLocation )
		{
			if ( parentLocation == null )
				throw new ArgumentNullException( "parentLocation" );

			LocationUIElement locationElement = parentLocation.UIElement;

			// A location with no UI element is first selected with the Expanded kind, then its
			// element is read again; if there is still none, nothing opens.
			if ( locationElement == null )
			{
				this.navigationBar.SetSelectedLocationHelper( parentLocation, SelectedLocationChangeKind.Expanded, true, true );
				locationElement = parentLocation.UIElement;
			}

			if ( locationElement == null )
				return false;

			return ExpandLocation( parentLocation, locationElement.DropDownLocation );
		}

		public bool ExpandLocation( UltraNavigationBarLocation parentLocation, System.Drawing.Point screenLocation )
		{
			if ( parentLocation == null )
				throw new ArgumentNullException( "parentLocation" );

			// Expanding the location already shown is a no-op that reports success.
			if (this.ExpandedLocation == parentLocation)
				return true;

			this.navigationBar.SetActiveLocationHelper( null, true, true );
			LocationUIElement.ClearHighlightedLocation();

			LocationExpandingEventArgs beforeExpandArgs = new LocationExpandingEventArgs( parentLocation );

			this.navigationBar.EventManager.FireEvent( UltraNavigationBarEventIds.LocationExpanding, beforeExpandArgs );

			if ( beforeExpandArgs.Cancel )
				return false;

			// Any open list is closed before the children check, so expanding a location with no
			// visible children still closes the current list and returns false.
			if ( this.IsExpanded( ) )
				this.Collapse();

			if ( !parentLocation.HasLocations || parentLocation.Locations.VisibleCountForDropDownList == 0 )
				return false;

			NavigationBarMetrics metrics = this.navigationBar.Metrics;

			UltraLocationsDropDownListControl listControl = this.navigationBar.GetLocationsDropDownListControl( parentLocation );
			Size dropDownSize = metrics.GetLocationsDropDownListSize( parentLocation );

			DropDownManagerParameters parameters = new DropDownManagerParameters( navigationBar, listControl, null, CloseUpHandler, Rectangle.Empty, dropDownSize, screenLocation, false );
			
			DropDownManager.DropDown( parameters );

			// Success is judged by whether the manager's current drop-down is this list; only then
			// is the location recorded and LocationExpanded fired.
			if (DropDownManager.GetCurrentDropDownControl( this.navigationBar ) == listControl )
			{
				this.lastExpandedLocation = parentLocation;

				listControl.ShowShadows();

				this.navigationBar.UIElement.DirtyChildElements( true );

				LocationExpandedEventArgs afterExpandArgs = new LocationExpandedEventArgs( parentLocation );
			
				this.navigationBar.EventManager.FireEvent( UltraNavigationBarEventIds.LocationExpanded, afterExpandArgs );

				this.navigationBar.NotifyExpandedLocationChanged();

				return true;
			}

			return false;
		}

		public UltraNavigationBarLocation ExpandedLocation
		{
			get
			{
				if ( !this.IsExpanded() )
					return null;

				return this.navigationBar.LocationsDropDownListControl.ParentLocation;
			}
		}

		public bool IsExpanded( UltraNavigationBarLocation location )
		{
			if ( location == null )
				return false;

			return this.ExpandedLocation == location;
		}

		public bool IsExpanded()
		{
			UltraLocationsDropDownListControl listControl = this.navigationBar.LocationsDropDownListControl;

			return listControl != null ? DropDownManager.GetCurrentDropDownControl( this.navigationBar ) == listControl : false;
		}

		public void Dispose()
		{
			if ( this.IsExpanded() )
				DropDownManager.CloseDropDown( this.navigationBar );
		}

		public void Collapse()
		{
			if ( this.IsExpanded() )
				this.CloseDropDown( true );

			// The active location is cleared even when nothing was open.
			navigationBar.SetActiveLocationHelper( null, true, true );
		}

		public void CloseDropDown( bool closeDropDownManager )
		{
			if (this.isInCloseDropDown)
				return;

			try
			{
				this.isInCloseDropDown = true;

				// False from the close-up handler, where the manager is already closing; true from
				// Collapse, which must also close the manager's drop-down.
				if ( closeDropDownManager )
					DropDownManager.CloseDropDown( this.navigationBar );

				UltraLocationsDropDownListControl listControl = this.navigationBar.LocationsDropDownListControl;

				listControl.SetParentLocation( null );

				this.navigationBar.UIElement.DirtyChildElements( true );

				LocationCollapsedEventArgs afterCollapseArgs = new LocationCollapsedEventArgs( this.lastExpandedLocation );
			
				this.navigationBar.EventManager.FireEvent( UltraNavigationBarEventIds.LocationCollapsed, afterCollapseArgs );

				this.navigationBar.NotifyExpandedLocationChanged();
			}
			finally
			{
				this.lastExpandedLocation = null;
				this.isInCloseDropDown = false;
			}
		}
	}
}
