using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.Misc.UltraWinNavigationBar;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A button at the right of an <see cref="UltraNavigationBar"/>, beside its locations; a click
	/// raises the bar's ActionButtonClicked event.
	/// </summary>
	public class UltraNavigationBarActionButton : KeyedSubObjectBase, ISubObjectOwner
	{
		#region Member Variables

		private NavigationBarActionButtonsCollection parentCollection;
		private UltraNavigationBarActionButtonSettings settings;
		private bool visible = true;
		private string toolTipText = string.Empty;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Initializes a new button.
		/// </summary>
		public UltraNavigationBarActionButton()
		{
		}

		/// <summary>
		/// Initializes a new button with the key it is found by in its collection.
		/// </summary>
		public UltraNavigationBarActionButton( string key ) : base( key )
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Whether the button shows.
		/// </summary>
		[DefaultValue( true )]
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if ( this.visible == value )
					return;

				this.visible = value;
				this.NotifyPropChange( NavigationBarPropertyIds.Visible );
			}
		}

		/// <summary>
		/// The tool tip the button shows.
		/// </summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set
			{
				value = value == null ? string.Empty : value;

				if ( this.toolTipText == value )
					return;

				this.toolTipText = value;
				this.NotifyPropChange( NavigationBarPropertyIds.ToolTipText );
			}
		}

		/// <summary>
		/// The appearances of this button.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public UltraNavigationBarActionButtonSettings Settings
		{
			get
			{
				if ( this.settings == null )
				{
					this.settings = new UltraNavigationBarActionButtonSettings( this );
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		internal bool HasSettings
		{
			get { return this.settings != null && this.settings.ShouldSerialize(); }
		}

		/// <summary>
		/// The position of the button in its collection (-1 outside of one).
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int Index
		{
			get { return this.parentCollection != null ? this.parentCollection.IndexOf( this ) : -1; }
		}

		internal NavigationBarActionButtonsCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		internal UltraNavigationBar NavigationBar
		{
			get { return this.parentCollection != null ? this.parentCollection.NavigationBar : null; }
		}

		/// <summary>
		/// Whether the button is pressed or hot tracked, as its element shows it.
		/// </summary>
		internal NavigationBarButtonUIState State
		{
			get
			{
				UltraNavigationBar navigationBar = this.NavigationBar;
				UIElement barElement = navigationBar != null ? navigationBar.UIElement : null;
				ActionButtonUIElement element = barElement != null ? barElement.GetDescendant( typeof( ActionButtonUIElement ), this ) as ActionButtonUIElement : null;

				return element != null ? element.State : NavigationBarButtonUIState.Normal;
			}
		}

		/// <summary>
		/// Every visible button but the last has a separator on its right.
		/// </summary>
		internal bool HasInnerRightBorder
		{
			get
			{
				if ( this.parentCollection == null )
					return false;

				int index = this.parentCollection.VisibleMembers.IndexOf( this );
				return index >= 0 && index < this.parentCollection.VisibleCount - 1;
			}
		}

		#endregion // Properties

		#region Methods

		internal void InitParentCollection( NavigationBarActionButtonsCollection parentCollection )
		{
			this.parentCollection = parentCollection;
		}

		internal void OnRemovedFromCollection()
		{
			this.parentCollection = null;
		}

		/// <summary>
		/// Raises the bar's ActionButtonToolTipDisplaying event, then shows the tool tip as its
		/// handlers left it.
		/// </summary>
		internal void DisplayToolTip( Point screenLocation )
		{
			UltraNavigationBar navigationBar = this.NavigationBar;

			if ( navigationBar == null )
				return;

			ActionButtonToolTipDisplayingEventArgs e = new ActionButtonToolTipDisplayingEventArgs( this.toolTipText, screenLocation, this );
			navigationBar.EventManager.FireEvent( UltraNavigationBarEventIds.ActionButtonToolTipDisplaying, e );

			string text = e.Cancel ? string.Empty : e.ToolTipText;

			if ( !string.IsNullOrEmpty( text ) )
				navigationBar.DisplayToolTip( text, e.ScreenLocation );
		}

		/// <summary>
		/// A change of the settings is this button's Settings change.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			if ( propChange.Source == this.settings )
				this.NotifyPropChange( NavigationBarPropertyIds.Settings, propChange );
		}

		/// <summary>
		/// Unhooks the settings.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.settings != null )
			{
				this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.settings.Dispose();
				this.settings = null;
			}

			base.OnDispose();
		}

		#endregion // Methods

		#region ISubObjectOwner Members

		UltraNavigationBar ISubObjectOwner.Control
		{
			get { return this.NavigationBar; }
		}

		void ISubObjectOwner.DirtyLocationTextButtonMetrics()
		{
		}

		#endregion // ISubObjectOwner Members
	}
}
