/*
 * Draws the navigation toolbar's recent history button and, on a left click, shows a context menu
 * built from the toolbar's history. Picking a menu item calls NavigateToIndex with the
 * RecentHistory source, so BeforeNavigation can still cancel the move. The button is enabled once
 * the history holds any item, and the hot-tracked and pressed looks are used only while it is
 * enabled.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The navigation toolbar's recent history button: it drops down the places of the history, the latest first
	/// and the current one checked; picking one goes there.
	/// </summary>
	public class NavigationToolbarRecentHistoryButtonUIElement : UIElement
	{
		private bool isHotTracked;
		private bool isPressed;

		internal NavigationToolbarRecentHistoryButtonUIElement( ToolbarUIElement parent ) : base( parent )
		{
		}

		internal NavigationToolbar NavigationToolbar
		{
			get
			{
				ToolbarUIElement toolbarElement = this.Parent as ToolbarUIElement;
				return toolbarElement != null ? toolbarElement.ToolbarInternal as NavigationToolbar : null;
			}
		}

		private bool IsButtonEnabled
		{
			get
			{
				NavigationToolbar toolbar = this.NavigationToolbar;
				// HistoryItems copies the list, so this check allocates an array on each call.
				return toolbar != null && toolbar.HistoryItems.Length > 0;
			}
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			NavigationToolbar toolbar = this.NavigationToolbar;
			UltraToolbarsManager manager = toolbar != null ? toolbar.ToolbarsManager : null;
			if ( manager == null )
				return;

			bool enabled = this.IsButtonEnabled;
			Image image = manager.GetNavigationButtonImage( NavigationToolbarButtonType.RecentHistory, enabled && this.isHotTracked, enabled && this.isPressed, enabled );

			if ( image != null )
				drawParams.DrawImage( image, this.Rect, false, null );
		}

		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( e.Button != MouseButtons.Left || !this.IsButtonEnabled )
				return false;

			this.isPressed = true;
			this.Invalidate();

			// The finally block clears the pressed look even when building or showing the menu
			// throws.
			try
			{
				this.ShowHistoryMenu();
			}
			finally
			{
				this.isPressed = false;
				this.Invalidate();
			}

			return true;
		}

		protected internal override void OnMouseEnter()
		{
			this.isHotTracked = true;
			this.Invalidate();
			base.OnMouseEnter();
		}

		protected internal override void OnMouseLeave()
		{
			this.isHotTracked = false;
			this.Invalidate();
			base.OnMouseLeave();
		}

		private void ShowHistoryMenu()
		{
			NavigationToolbar toolbar = this.NavigationToolbar;
			Control control = this.Control;
			if ( toolbar == null || control == null )
				return;

			NavigationHistoryItem[] items = toolbar.HistoryItems;
			NavigationHistoryItem current = toolbar.CurrentItem;

			ContextMenuStrip menu = new ContextMenuStrip();

			// Walks from the newest item down: with three items the menu lists indexes 2, 1, 0.
			for ( int i = items.Length - 1; i >= 0; i-- )
			{
				ToolStripMenuItem menuItem = new ToolStripMenuItem( items[ i ].Text );
				menuItem.Checked = items[ i ] == current;
				// The Tag keeps the index from when the menu was built; if the history has changed
				// since, NavigateToIndex rejects indexes outside the list.
				menuItem.Tag = i;
				menuItem.Click += delegate( object sender, EventArgs e )
				{
					toolbar.NavigateToIndex( (int)( (ToolStripMenuItem)sender ).Tag, NavigationSource.RecentHistory );
				};
				menu.Items.Add( menuItem );
			}

			// A new menu is built on every click, and each one is disposed when it closes.
			menu.Closed += delegate { menu.Dispose(); };
			// Opens below the button's left edge, in the hosting control's coordinates.
			menu.Show( control, new Point( this.Rect.Left, this.Rect.Bottom ) );
		}
	}
}
