using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;


namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// ListViewTextAreaUIElement
	/// </summary>
	public class UltraListViewIconicTextAreaUIElement : UltraListViewItemTextAreaUIElementBase
	{
		/// <summary>
		/// ListViewItemTextAreaUIElement
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		public UltraListViewIconicTextAreaUIElement(UltraListViewItemUIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// Initialize the borderAppearanceData.
		/// </summary>
		/// <param name="appearance">Appearance</param>
		/// <param name="requestedProps">AppearancePropFlags</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// These flags are taken out of the request so they are not cached; the alignment is
			// read fresh to place the editor.
			requestedProps &= ~AppearancePropFlags.ImageAnimate; // don't cache
			requestedProps &= ~AppearancePropFlags.TextHAlign;	// don't cache since we use this to align the editor.
			requestedProps &= ~AppearancePropFlags.TextVAlign;
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Positions its child elements based on the client rectangle.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraListView listView = this.ListView;
			UltraListViewItem item = this.Item;
			Rectangle clientRect = this.RectInsideBorders;
			UltraListViewMainColumn mainCol = listView.MainColumn;
			EmbeddableEditorBase editor = mainCol.SettingsResolved.Editor;

			UltraListViewItemSettings itemSettings = listView.ItemSettings;
			ItemSettingsResolved tlsResolved = itemSettings.SettingsResolved;

			
			Point		mid = new Point(clientRect.X + clientRect.Width / 2, clientRect.Y + clientRect.Height / 2);
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;
			EmbeddableUIElementBase embeddableElement = UIElement.ExtractExistingElement(oldElements, editor.GetEmbeddableElementType(), true) as EmbeddableUIElementBase;
			bool allowEdit = tlsResolved.CanEditItem(item, true);
			// The same editor element serves for display and for editing; allowEdit decides
			// whether it may enter edit mode.
			embeddableElement = editor.GetEmbeddableElement(this, itemSettings.EditorOwner, item, allowEdit, allowEdit, false, embeddableElement);		

			bool inEditMode = item.IsInEditMode;

			Size textSize;
			// In edit mode the editor gets the whole client rectangle, which IconicTextAreaSize
			// sized for editing.
			if (!inEditMode)
				textSize = item.TextSizeIconic;   // don't calculate the size if we're in edit mode
			else
				textSize = clientRect.Size;		// In this case, use the entire rect.

			Rectangle textElementRect = new Rectangle(clientRect.Location, textSize);

			embeddableElement.Rect = textElementRect;
			this.ChildElements.Add(embeddableElement);

			// Move the client rect down.
			//
			Rectangle remainingRect = clientRect;
			remainingRect.Y += textSize.Height;
			remainingRect.Height -= textSize.Height;

			// Check for subitems.
			//
			if (listView.View == UltraListViewStyle.Tiles && !inEditMode)
			{
				VisibleColumnsCollection	visCols = listView.VisibleColumns;
				int			visColsCount	= visCols.Count;

				for (int i = 0; i < visColsCount; i++)
				{
					UltraListViewSubItemColumn visibleColumn = visCols[i] as UltraListViewSubItemColumn;

					if (visibleColumn != null)
					{
						Size subItemSize = listView.ItemMetrics.GetSubItemIconicTextSize(item, visibleColumn);
						// Empty sub-item sizes are skipped, so no element is made and no room is
						// taken for them.
						if (!subItemSize.IsEmpty)
						{
							// Get the proper editor and resolve it.
							EmbeddableEditorBase subEditor = visibleColumn.SettingsResolved.Editor;

							embeddableElement = UIElement.ExtractExistingElement(oldElements, subEditor.GetEmbeddableElementType(), true) as EmbeddableUIElementBase;
							// Sub-item editors are always read-only here; only the main text can
							// be edited in place.
							embeddableElement = subEditor.GetEmbeddableElement(this, visibleColumn.EditorOwner, item, false, false, false, embeddableElement);

							embeddableElement.Rect = new Rectangle(remainingRect.Location, subItemSize);

							this.ChildElements.Add(embeddableElement);

							remainingRect.Y += subItemSize.Height;
							remainingRect.Height -= subItemSize.Height;
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the background color of the element.
		/// </summary>
		/// <param name="drawParams">params used during actual drawing of the element.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Account for the selection appearance flag.
			//
			UltraListViewItem	item = this.Item;
			ItemStates			state = item.GetItemState(true);

			// Draw the background if the item isn't being drawn in the default state the containing UIElement, which 
			// will draw the color for us.
			//
			if (state != ItemStates.None)
				base.DrawBackColor(ref drawParams);
		}

		/// <summary>
		/// Returns true since the text in this element displays the keyboard
		/// focus cue.
		/// </summary>
		/// <remarks>
		/// <p class="body">The FocusUIElement inspects this element and checks 
		/// if it contains the <see cref="Infragistics.Win.ActivationTracker.ActiveSelectableItem"/> which basically indicates
		/// that this element is displaying the keyboard focus cue. In this case the element 
		/// returns true to indicate that it's displaying the focus cue</p>
		/// </remarks>
		protected override bool DrawsFocusRect
		{
			get
			{
				UltraListViewItem item = this.Item;

				// The focus cue is hidden while editing, because the editor draws its own caret.
				return item.IsActive && !item.IsInEditMode;
			}
		}
	}
}
