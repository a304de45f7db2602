/*
 * A context menu for the masked editor with cut, copy, paste, a separator and select all, each
 * item's click being forwarded to the matching handler on the editor passed to the constructor.
 * Each time the menu pops up, OnPopup recomputes every item's Enabled state from the editor's edit
 * mode and the EditInfo of the element being edited, and reloads the item texts from resources. An
 * exception while checking the clipboard or the selection disables the cut, copy or paste item
 * instead of failing the popup.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Shared;

using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
#endregion // Using directives

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Context menu offering cut, copy, paste and select all for the masked editor.
	/// </summary>
	internal class EditContextMenu : ContextMenu
	{
		/// <summary>
		/// The handlers and OnPopup use this editor without a null check, so it must be non-null.
		/// </summary>
		private EditorWithMask maskedEdit;

		private MenuItem cutMenuItem;
		private MenuItem copyMenuItem;
		private MenuItem pasteMenuItem;
		private MenuItem selectAllMenuItem;
		
		internal EditContextMenu(EditorWithMask maskedEdit) : base()
		{
			this.maskedEdit = maskedEdit;

			this.MenuItems.Add( this.cutMenuItem = new MenuItem (SR.GetString("EditContextMenuCut"), new System.EventHandler( this.CutEventHandler ) ) );
			this.MenuItems.Add( this.copyMenuItem = new MenuItem (SR.GetString("EditContextMenuCopy"), new System.EventHandler( this.CopyEventHandler ) ) );
			this.MenuItems.Add( this.pasteMenuItem = new MenuItem (SR.GetString("EditContextMenuPaste"), new System.EventHandler( this.PasteEventHandler ) ) );
			
			// A "-" caption adds a separator line between the clipboard items and select all.
			this.MenuItems.Add( "-" );
			
			this.MenuItems.Add( this.selectAllMenuItem = new MenuItem(SR.GetString("EditContextMenuSelectAll"), new System.EventHandler( this.SelectAllEventHandler ) ) );
		}

		private void CutEventHandler (object sender, System.EventArgs e)
		{
			this.MaskedEdit.ContextMenu_CutEventHandler();
		}

		private void CopyEventHandler (object sender, System.EventArgs e)
		{
			this.MaskedEdit.ContextMenu_CopyEventHandler();
		}

		private void PasteEventHandler (object sender, System.EventArgs e)
		{
			this.MaskedEdit.ContextMenu_PasteEventHandler();
		}

		private void SelectAllEventHandler (object sender, System.EventArgs e)
		{
			this.MaskedEdit.ContextMenu_SelectAllEventHandler();
		}

		private EditorWithMask MaskedEdit
		{
			get
			{
				return this.maskedEdit;
			}
		}

		
		protected override void OnPopup (EventArgs e)
		{
			// No element may be being edited when the menu pops up, in which case editInfo
			// stays null.
			EditInfo editInfo = null != this.MaskedEdit.MaskedEditElementBeingEdited
				? this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo : null;

			// Handle paste menu item
			// 
			if ( null != this.pasteMenuItem )
			{
				try
				{
					// Since ?: binds looser than &&, the whole conjunction is the condition: paste
					// needs clipboard data, edit mode and an EditInfo, and then is enabled only if
					// the editor is not read-only.
					pasteMenuItem.Enabled = 
						null != Clipboard.GetDataObject ( ) &&
						this.MaskedEdit.IsInEditMode && editInfo != null ? 
						!editInfo.ReadOnly : false;
				}
				catch
				{
					pasteMenuItem.Enabled = false;
				}
				pasteMenuItem.Text = SR.GetString("EditContextMenuPaste");
			}

			// Handle copy menu item
			// 
			if ( null != this.copyMenuItem)
			{
				try
				{
					copyMenuItem.Enabled = this.MaskedEdit.IsInEditMode && editInfo != null ? editInfo.IsAnyTextSelected : false;
				}
				catch
				{
					copyMenuItem.Enabled = false;
				}
				copyMenuItem.Text = SR.GetString("EditContextMenuCopy");
			}
			

			if ( null != this.cutMenuItem )
			{
				try
				{
					// Unlike copy, cut also removes text, so it needs both a selection and a
					// writable editor.
					this.cutMenuItem.Enabled =  this.MaskedEdit.IsInEditMode && editInfo != null && editInfo.IsAnyTextSelected ? 
						!editInfo.ReadOnly : false;
				}
				catch
				{
					this.cutMenuItem.Enabled = false;
				}
				this.cutMenuItem.Text = SR.GetString("EditContextMenuCut");
			}

			// Handle SelectAll menu item.
			// 
			if ( null != this.selectAllMenuItem)
			{
				// Enabled only when not everything is selected: with 10 display chars, start 0 and
				// length 10 disables it, while start 0 and length 4 enables it.
				this.selectAllMenuItem.Enabled = this.MaskedEdit.IsInEditMode && editInfo != null && editInfo.IsInitialized
					? ( editInfo.SelectionStart > 0 || editInfo.SelectionLength < editInfo.GetTotalNumberOfDisplayChars() )
					: false;
				this.selectAllMenuItem.Text = SR.GetString("EditContextMenuSelectAll");
			}

			// The base call comes last so Popup event handlers see the updated item states.
			base.OnPopup( e );
		}

	}
}
