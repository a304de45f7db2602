using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Abstract class providing the 'texting area' functionality for <seealso cref="UltraListView"/> elements that
    /// need to draw listview item texts.
    /// </summary>
	public abstract class UltraListViewItemTextAreaUIElementBase: UltraListViewItemConstituentUIElementBase
	{
        #region Constructor
        /// <summary>
		/// Constructor. Calls the base class constructor.
		/// </summary>
		/// <param name="parent">The parent of this element</param>
		public UltraListViewItemTextAreaUIElementBase( UIElement parent ) : base( parent )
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

        #region ShouldDrawImageBackground
        /// <summary>
        /// Protected property used to determine if the UIElement's image background should be drawn
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property is usually used to determine if the area the object represents should be drawn
        /// transparently that is using <see cref="AppearancePropFlags.ImageBackground">ImageBackground</see> appearance property.
        /// The property is used by the framework but can be overridden by derived classes in order to change the default
        /// behavior.
        /// </para>
        /// </remarks>
        protected internal override bool ShouldDrawImageBackground
        {
            get
            {
                UltraListView listView = this.ListView;

                // With full row select the editor area owns the row background, so no image
                // background is drawn here.
                if ( listView != null && listView.ItemSettingsResolved.FullRowSelect )
                    return false;

                return true;
            }
        }
        #endregion //ShouldDrawImageBackground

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
			UltraListViewItem item = this.Item;

			ItemStates itemStates = item.GetItemState( true );

			// Only call ResolveItemAppearance if the item is in edit mode -or- if one
			// or more states are set.
			//
			if ( ( itemStates & ItemStates.InEditMode ) == ItemStates.InEditMode ) 
			{
				UltraListViewItemAppearanceManager.MakeBackColorTransparent( ref appearance, ref requestedProps );
				requestedProps &= UltraListViewItemAppearanceManager.BorderProperties;
				this.ListView.ItemSettingsResolved.AppearanceManager.ResolveItemAppearanceHelper( item, ref appearance, ref requestedProps, itemStates, ItemAppearanceResolutionContext.TextArea );
			}
			else if ( itemStates != ItemStates.None ) 
			{
				AppearancePropFlags allowedProps = UltraListViewItemAppearanceManager.BackgroundProperties
					                             | UltraListViewItemAppearanceManager.ImageBackgroundProperties;

				requestedProps   &= allowedProps;				
				this.ListView.ItemSettingsResolved.AppearanceManager.ResolveItemAppearanceHelper( item, ref appearance, ref requestedProps, itemStates, ItemAppearanceResolutionContext.TextArea );
			}
			else
			{
				UltraListViewItemAppearanceManager.MakeBackColorTransparent( ref appearance, ref requestedProps );
			}
		}
        #endregion //InitAppearance

        #region PositionChildElements
        /// <summary>
        /// Positions this element's child elements.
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

			ItemSettingsResolved itemSettingsResolved = listView.ItemSettingsResolved;
			EmbeddableEditorBase editor = itemSettingsResolved.Editor;
			EmbeddableEditorOwnerBase editorOwner = listView.ItemSettings.EditorOwner;

			bool blockPositionChildElements = false;

			// The same editor reuse pattern as the main text area: old children are kept, matched
			// by element type, then replaced.
			bool canEdit = itemSettingsResolved.CanEditItem( item, true );
			EmbeddableUIElementBase embeddableElement = 
				(EmbeddableUIElementBase)UIElement.ExtractExistingElement( childElements, editor.GetEmbeddableElementType(), true );

			embeddableElement = 
				editor.GetEmbeddableElement( this, editorOwner, item, canEdit, canEdit, blockPositionChildElements, embeddableElement );

            embeddableElement.Rect = subItemTextRect;
			this.ChildElements.Add( embeddableElement );
		}
        #endregion //PositionChildElements

		#endregion // Base class overrides
	}
}
