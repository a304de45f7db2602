using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The menu of the ribbon's display options caption button: hide the ribbon automatically, show only its tabs, or
	/// show its tabs and commands. The current display mode is checked; picking one sets it.
	/// </summary>
	internal class RibbonDisplayOptionsMenuAgent : IDisposable
	{
		private Ribbon ribbon;
		private ContextMenuStrip menu;

		internal RibbonDisplayOptionsMenuAgent( Ribbon ribbon )
		{
			this.ribbon = ribbon;
		}

		/// <summary>
		/// Drops the menu down below the display options button.
		/// </summary>
		internal void DropDown()
		{
			UltraToolbarsManager manager = this.ribbon.ToolbarsManager;
			UIElement button = manager != null ? manager.GetUIElement( typeof( RibbonCaptionButtonUIElement ), SystemButtonId.RibbonDisplayOptions ) : null;

			if ( button == null || button.Control == null )
				return;

			if ( this.menu == null )
			{
				this.menu = new ContextMenuStrip();
				this.AddItem( "RibbonDisplayOptions_AutoHide", "Auto-hide Ribbon", RibbonDisplayMode.AutoHide );
				this.AddItem( "RibbonDisplayOptions_TabsOnly", "Show Tabs", RibbonDisplayMode.TabsOnly );
				this.AddItem( "RibbonDisplayOptions_TabsAndTools", "Show Tabs and Commands", RibbonDisplayMode.Full );
			}

			RibbonDisplayMode current = this.ribbon.DisplayModeResolved;

			foreach ( ToolStripMenuItem item in this.menu.Items )
			{
				RibbonDisplayMode mode = (RibbonDisplayMode)item.Tag;
				item.Checked = mode == current || ( mode == RibbonDisplayMode.Full && current == RibbonDisplayMode.TabsAndTools );
				item.Enabled = mode != RibbonDisplayMode.AutoHide || this.ribbon.AllowAutoHideResolved;
			}

			this.menu.Show( button.Control, new Point( button.Rect.Left, button.Rect.Bottom ) );
		}

		private void AddItem( string resourceName, string defaultText, RibbonDisplayMode mode )
		{
			string text = SR.GetString( resourceName );

			ToolStripMenuItem item = new ToolStripMenuItem( string.IsNullOrEmpty( text ) ? defaultText : text );
			item.Tag = mode;
			item.Click += new EventHandler( this.OnItemClick );

			this.menu.Items.Add( item );
		}

		private void OnItemClick( object sender, EventArgs e )
		{
			this.ribbon.DisplayMode = (RibbonDisplayMode)( (ToolStripMenuItem)sender ).Tag;
		}

		public void Dispose()
		{
			if ( this.menu != null )
			{
				this.menu.Dispose();
				this.menu = null;
			}
		}
	}
}
