using Infragistics.Win;
using System.Drawing;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Provides an element for the text and image of a <see cref="UltraListViewItem"/>
    /// </summary>
    public class UltraListViewMainItemTextAreaUIElement : UltraListViewItemTextAreaUIElementBase
    {
        #region Constructor
        /// <summary>
        /// Constructor. Calls the base class constructor.
        /// </summary>
        /// <param name="parent">The parent of this element</param>
        public UltraListViewMainItemTextAreaUIElement( UltraListViewItemEditorAreaUIElement parent )
            : base( parent )
        {
        }
        #endregion //Constructor

        #region Base class overrides

        #region BorderStyle

        /// <summary>
        /// Inheriting classes can override this property to specify a border style.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                UltraListViewItem item = this.Item;
                // A solid border marks the text while it is being edited.
                return item.IsInEditMode ? UIElementBorderStyle.Solid : UIElementBorderStyle.None;
            }
        }

        #endregion //BorderStyle

        #region SelectableElement
        /// <summary>
        /// Returns the <see cref="Infragistics.Shared.ISelectableItem">SelectableItem</see> that this element represents.
        /// </summary>
        /// <remarks>
        /// <para>This property returns the <see cref="Infragistics.Shared.ISelectableItem">SelectableItem</see> object that this element 
        /// represents. Returning a non-null value from this property will cause the SelectableItemHasFocus property to be set on this element 
        /// when that item has focus.</para>
        /// <seealso cref="Infragistics.Shared.ISelectableItem"/>
        /// </remarks>
        public override Infragistics.Shared.ISelectableItem SelectableItem
        {
            get { return this.Item; }
        }
        #endregion //SelectableElement

		#region DrawsFocusRect

		/// <summary>
		/// Returns a boolean indicating if this element should draw its focus rect.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				UltraListView listView = this.ListView;
				UltraListViewItem item = this.Item;

				// Draws the focus rectangle only when full row select is off, the counterpart of
				// the editor area rule.
				if ( item.IsActive && false == item.IsInEditMode )
					return !listView.ItemSettingsResolved.FullRowSelect;

				return false;
			}
		}

		#endregion // DrawsFocusRect

		#region DrawBackColor

		/// <summary>
		/// Draws the element's background color
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			UltraListViewItem item = this.Item;
			UltraListView listView = this.ListView;

			// With full row select the editor area paints the row background, so painting it here
			// too is skipped.
			if ( !listView.ItemSettingsResolved.FullRowSelect )
				base.DrawBackColor( ref drawParams );
		}
		#endregion //DrawBackColor 

        #region InitAppearance
        /// <summary>
        /// Initializes the appearance for this element.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method initializes the appearance for this element. It is normally called by the framework as appearance 
        /// information is required for drawing or sizing the element and is normally not called by user code. It sets
        /// the background color and background image properties from the <see cref="UltraListView.ItemSettingsResolved">Resolved Settings ItemAppearance</see> property and also
        /// sets the horizontal and vertical position of the background image.
        /// </para>
        /// <para class="body">This method calls the <see cref="UltraListViewItemAppearanceManager.ResolveItemAppearanceHelper"/> 
        /// method of the <see cref="ItemAppearanceResolved.AppearanceManager"/> class</para>
        /// </remarks>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // base implementation handles the appearance init
            //
            base.InitAppearance( ref appearance, ref requestedProps );
        }
        #endregion //InitAppearance 
        
		#region PositionChildElements
		/// <summary>
		/// Positions this element's child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// Store our existing child elements and clear our current elements
			UIElementsCollection childElements = this.ChildElements;
			this.childElementsCollection = null;

			UltraListView listView = this.ListView;
			UltraListViewItem item = this.Item;
			Rectangle subItemTextRect = this.RectInsideBorders;

			bool isInEditMode = item.IsInEditMode;

			// Retrieved resolved settings once and stored in local variable
			// for subsequent use
			ItemSettingsResolved itemSettingsResolved = 
							listView.ItemSettingsResolved;

			EmbeddableEditorBase editor = itemSettingsResolved.Editor;

            EmbeddableEditorOwnerBase editorOwner = listView.ItemSettings.EditorOwner;

			bool blockPositionChildElements = false;

			// The main text element is editable only when CanEditItem allows it for this item.
			bool canEdit = itemSettingsResolved.CanEditItem( item, true );

			EmbeddableUIElementBase embeddableElement = 
				(EmbeddableUIElementBase)UIElement.ExtractExistingElement( childElements, editor.GetEmbeddableElementType(), true );

			// An existing element of the editor's type is reused when found, so editor state
			// survives repositioning.
			embeddableElement = 
				editor.GetEmbeddableElement( this, editorOwner, item, canEdit, canEdit, blockPositionChildElements, embeddableElement );

			// The editor fills the whole area inside the borders.
			embeddableElement.Rect = subItemTextRect;
			this.ChildElements.Add( embeddableElement );
        }		
		#endregion //PositionChildElements

        #endregion // Base class overrides
	}
}
