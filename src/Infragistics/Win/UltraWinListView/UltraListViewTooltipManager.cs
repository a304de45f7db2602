/*
 * Decides and shows tooltips for list view items and subitems. GetToolTipText works out the text
 * from the embeddable element under the mouse, the item or subitem tip style, whether the item is
 * enabled, and whether its data is fully visible. ShowToolTip fires ToolTipDisplaying so handlers
 * can change the text and location, then shows the shared, lazily created ToolTip. It also
 * subscribes to MouseLeaveElement and MouseDown, and each of those handlers unsubscribes itself
 * and hides the tip.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace Infragistics.Win.UltraWinListView
{
    internal class UltraListViewTooltipManager
    {
        private UltraListView listView;

        private ToolTip toolTip;

        /// <summary>
        /// Created on first access and re-verified on any access that finds it dirty, so callers
        /// always receive an up-to-date set.
        /// </summary>
        private VisibleToolTipSubItemColumnsCollection visibleColumns;
        internal VisibleToolTipSubItemColumnsCollection VisibleColumns
        {
            get
            {
                if ( null == this.visibleColumns )
                    this.visibleColumns = new VisibleToolTipSubItemColumnsCollection( this.listView );

                if ( this.visibleColumns.IsDirty )
                    this.visibleColumns.VerifyCollection( );

                return this.visibleColumns;
            }
        }


        internal UltraListViewTooltipManager(UltraListView listView)
        {
            this.listView = listView;
        }

        internal ToolTip ToolTip
        {
            get
            {
                if (this.toolTip == null)
                {
                    // Created on first use and owned by the list view, so a single instance serves
                    // every tip.
                    this.toolTip = new ToolTip(this.listView);
                    this.toolTip.AutoPopDelay = 0;
                }

                return this.toolTip;
            }
        }

        internal void ShowToolTip(string toolTipText, Point location, UltraListViewItem item, UltraListViewSubItemColumn subItemColumn)
        {
            // Empty or null text ends the call before any event is fired.
            if ( toolTipText == null || toolTipText.Length == 0 )
                return;

            // If the mouse button is down, drag drop operation is under way so do not
            // show the tool tip.
            //
            if ( System.Windows.Forms.Control.MouseButtons != MouseButtons.None )
                return;

            ToolTipDisplayingEventArgs args = new ToolTipDisplayingEventArgs( item, toolTipText, subItemColumn, location );
            this.listView.EventManager.FireEvent( UltraListViewEventIds.ToolTipDisplaying, args );

            if ( !args.Cancel || args.ToolTipText.Length == 0 )
            {
                // The text and location come from the event args, so handlers can replace either
                // one.
                this.ToolTip.ToolTipText = args.ToolTipText;
                this.ToolTip.Show( args.Location );

				// Each handler removes itself when it fires, which ends the tip on the next
				// qualifying mouse leave or on any mouse down.
				this.listView.MouseLeaveElement += new UIElementEventHandler(this.OnControlMouseLeaveElement);
				this.listView.MouseDown			+= new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            }
        }

		/// <summary>
		/// Determines the tip text for the given element. If the returned value is String.Empty, a tip will not be shown.
		/// </summary>
		/// <param name="embeddableElement">The embeddable element for which to determine the tool tip text.</param>
		/// <returns>The tool tip text to show. Returns an empty string if a tool tip should not be displayed for the element.</returns>
		internal string GetToolTipText(EmbeddableUIElementBase embeddableElement)
		{
			if (embeddableElement == null)
				return string.Empty;
			
			// No tip is given while the active item is being edited.
			UltraListViewItem item = listView.ActiveItem;
			if (item != null && item.IsInEditMode == true)
				return string.Empty;

			Rectangle dataRect = embeddableElement.RectInsideBorders;
			Rectangle viewable = listView.UIElement.RectInsideBorders;
			bool visible = false;
			EmbeddableEditorOwnerBase owner = embeddableElement.Owner;
			ItemSettingsResolved settings = listView.ItemSettingsResolved;
			SubItemEditorOwner subItemOwner = owner as SubItemEditorOwner;
			ItemEditorOwner itemOwner = owner as ItemEditorOwner;
			UltraListViewItem tipItem = embeddableElement.OwnerContext as UltraListViewItem;

			UltraListViewSubItemColumn subItemColumn = null != subItemOwner ? subItemOwner.Column : null;

			// check if the element is a subitem
			if (subItemColumn != null)
			{
				// For a subitem, visibility depends only on whether its data is fully shown.
				visible = embeddableElement.IsDataFullyVisible;

                // ShowAlways returns the subitem text even for a disabled item. ShowIfNeeded
                // returns it only for an enabled item whose data is cut off, and any other style
                // yields an empty string.
                if ( SubItemTipStyle.ShowAlways == subItemColumn.SettingsResolved.SubItemTipStyle )
				{
					return tipItem.SubItems[subItemColumn].Text;
				}
                else if ( listView.ItemSettingsResolved.IsEnabled( tipItem ) )
                {
                    if ( SubItemTipStyle.ShowIfNeeded == subItemColumn.SettingsResolved.SubItemTipStyle
                        && !visible )
                    {
                        return tipItem.SubItems[subItemColumn].Text;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
			}
			else if (itemOwner != null)
			{
				// An item counts as visible only if its data is fully shown and its rectangle lies
				// inside the control's inner area, so an item scrolled partly out of view is
				// treated as not visible.
				visible = embeddableElement.IsDataFullyVisible &&
					viewable.Contains(dataRect); 

				// after this point we assume we're dealing with an item
				ItemTipStyle tipStyle = listView.ItemSettings.TipStyle;

				if (tipStyle != ItemTipStyle.Hide)
				{
					if (tipStyle == ItemTipStyle.ShowAlways)
						return tipItem.Text;
					else if (listView.ItemSettingsResolved.IsEnabled (tipItem))
					{
						if (tipStyle == ItemTipStyle.ShowIfNeeded)
						{
							if (!visible)
								return tipItem.Text;
						}
						else if (tipStyle == ItemTipStyle.ShowAllColumns)
						{
							// Builds a multi-line tip. If the item text is not fully visible, the
							// first line is that text, followed by one "Header: value" line per
							// visible column, with no newline after the last. For example, a
							// truncated item "Report" with columns Size and Date gives "Report",
							// then "Size: …", then "Date: …".
							StringBuilder sb = new StringBuilder(256);
							bool appendTabs = false;
                            if (false == visible)
                            {
                                appendTabs = true;
                                sb.Append(tipItem.Text);
                            }

                            // Use the VisibleColumns collection instead of the SubItemColumns collection
                            // directly. 
                            // 
                            VisibleToolTipSubItemColumnsCollection columns = this.VisibleColumns;
                            for ( int i = 0; i < columns.Count; i++ )
							{
								UltraListViewSubItemColumn column = columns[i];

								// The newline between the item text and the first column is
								// written only when the item text was added.
								if (appendTabs)
								{
									appendTabs = false;
									sb.Append(Environment.NewLine);
								}
															
								// The label is the column's resolved text.
								sb.Append(column.SettingsResolved.Text);
								sb.Append(": ");

                                sb.Append( tipItem.SubItems[column].Text );

								if (i != columns.Count - 1)
									sb.Append(Environment.NewLine);
							}

							return sb.ToString();
						}
					}
				}
			}
		
			// Reached for the Hide style, for disabled items, when an enabled item's visibility
			// means no tip is needed, and for owners that are neither an item nor a subitem.
			return string.Empty;
		}
		  
		private void OnControlMouseLeaveElement(object sender, UIElementEventArgs args)
		{
			// only close the tip if we're no longer over an item
			if (args.Element is UltraListViewItemUIElement)
			{
				// Leaving any other element keeps both the tip and this subscription.
				listView.MouseLeaveElement -= new UIElementEventHandler(this.OnControlMouseLeaveElement);
				this.HideToolTip();
			}
		}

		private void OnControlMouseDown(object sender, MouseEventArgs args)
		{
			// A mouse down of any kind hides the tip; the leave handler stays attached until it
			// fires.
			listView.MouseDown -= new MouseEventHandler(this.OnControlMouseDown);
			this.HideToolTip();
		}	

		private void HideToolTip()
		{
			// close the tip
			this.ToolTip.Hide();
		}
    }
}
