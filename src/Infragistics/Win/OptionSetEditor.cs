/*
 * Shows a value list as a group of radio buttons inside an owner control, acting both as an
 * embeddable editor and as the value list's owner. GetSize measures each item and flows the items
 * into columns. GetEmbeddableElement creates or reuses the OptionSetEmbeddableUIElement that draws
 * them. While in edit mode the editor keeps a current value and a focused index. A change of
 * selection in the value list reaches OnSelectedItemChanged, which copies the item's value into
 * currentValue and raises SelectionChanged and ValueChanged unless suppressEventFiring is set;
 * SetEditorValueInternal goes the other way by setting SelectedItemIndex. Edit mode loads
 * currentValue from the owner before entry, selects the matching item after entry, clears the
 * selection silently before exit and clears currentValue after it, while the nested classes expose
 * the same items by index to UI Automation and MSAA accessibility.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

using Infragistics.Shared;



namespace Infragistics.Win
{
	/// <summary>
	/// Embeddable editor for the OptionSet element.
	/// </summary>
    public class OptionSetEditor : EmbeddableEditorBase, IValueListOwner
	{
		#region Constants


		// Horizontal and vertical spacing between items.
		//
		private const int defaultHorizontalItemSpacing	= 0;
		private const int defaultVerticalItemSpacing	= 0;
		/// <summary>
		/// Default for TextIndentation; ShouldSerializeTextIndentation compares against it, while
		/// the two spacing ShouldSerialize methods compare against a literal 0 that equals their
		/// defaults.
		/// </summary>
		private const int defaultTextIndentation		= 0;
        /// <summary>
        /// Gap between glyph and text; nothing in this class reads it, and being internal it can be
        /// reached by other types in the assembly.
        /// </summary>
        internal const int OPTION_BUTTON_INTRA_TEXT_PADDING = 4;

		#endregion Constants

		#region Private Members

		// Stores the verticle item spacing
		//
		private int verticalItemSpacing;

		// Stores the horizontal item spacing
		//
		private int horizontalItemSpacing;

		// Text offset of radio buttons
		//
		private int textIndentation;

		// Stores the ItemOrigin property value
		//
		private Point itemOrigin = new Point(0, 0);

		/// <summary>
		/// Column width bounds set through MaxColumnWidth and MinColumnWidth; their setters keep
		/// both non-negative and InitializeFrom copies them to clones.
		/// </summary>
		private int maxColumnWidth;
		private int minColumnWidth;

		/// <summary>
		/// The current value of the editor.
		/// </summary>
		private object currentValue;

		/// <summary>
		/// if true selecting an item from the list will not raise the 
		/// SelectionChanged and ValueChanged events
		/// </summary>
		private bool suppressEventFiring;


		#endregion //Private Members

        #region CreateUIAutomationProvider
        /// <summary>
        /// Gets the uia automation provider for this object.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method will create a new instance of the automation provider stub class.  To customize the behavior of 
        /// the automation stub, apps can derive from this class and then override this method to return an instance of the derive class.</p>
        /// </remarks>
        /// <param name="parent">The parent of the automation provider to be created.</param>
        /// <param name="fragmentRoot">The fragment root of the automation provider to be created.</param>
        /// <param name="owner">The owner of this object.</param>
        /// <param name="ownerContext">The owner context of this object.</param>
        /// <returns>An instance of an automation provider stub class for this embeddable element.  Return null if the automation
        /// provider for this element is the automation provider for the parent element.</returns>
        public override EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub parent, Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Each call builds a new provider bound to this editor and to the given owner and
            // context.
            return new OptionSetEditorUIAutomationProviderStub(parent, fragmentRoot, this, owner, ownerContext);
        }
        #endregion //CreateUIAutomationProvider

        #region Constructor

        /// <summary>
        /// Initializes a new <b>OptionSetEditor</b> 
        /// </summary>
        public OptionSetEditor() : this( null ) { }

		/// <summary>
		/// Initializes a new <b>OptionSetEditor</b> 
		/// </summary>
		public OptionSetEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			// Both constructors end here, and the parameterless one passes a null default owner to
			// the base.
			this.EditorSharedObjectName	= "OptionSetEditor";
		}

		#endregion //Constructor

		#region IValueListOwner Members

		/// <summary>
		/// Left empty; among the value list's notifications only OnSelectedItemChanged does any
		/// work in this editor.
		/// </summary>
		void IValueListOwner.OnCloseUp()
		{
		}


		/// <summary>
		/// Called back by the value list when its selection changes, including when this editor
		/// itself writes SelectedItemIndex; that is why suppressEventFiring exists, so the editor's
		/// own resets do not look like user choices.
		/// </summary>
		void IValueListOwner.OnSelectedItemChanged()
		{
			// Outside edit mode there is no element to take an owner and context from, so the
			// notification is ignored.
			if(this.ElementBeingEdited != null)
			{

				EmbeddableEditorOwnerBase owner				= this.ElementBeingEdited.Owner;
				object context								= this.ElementBeingEdited.OwnerContext;
				IValueList valueList						= owner.GetValueList( context );

				// Don't even bother firing the events if the value list is null.
				//
				if ( null == valueList )
					return;

				// SelectionChanged is raised before ValueChanged and only when not suppressed,
				// while the accessibility Selection notice below is sent even under suppression.
				if(!this.suppressEventFiring)
				{
					this.RaiseSelectionChangedEvent();
				}

				// Notify accessibility that the edit selection has changed.
				//
				owner.AccessibilityNotifyClients( context, AccessibleEvents.Selection );

				// Check the value of the selected item and if different from the current
				// value then update it.
				//
				object valueFromValueList = valueList.SelectedItemIndex != -1
					? valueList.GetValue( valueList.SelectedItemIndex )
					: null;
				// Under suppression currentValue is left as it is, so the reset to -1 in
				// OnBeforeExitEditMode does not wipe the value. Otherwise, moving from the item
				// with value 2 to the one with value 5 stores 5 and raises ValueChanged once, and
				// picking an item whose value already equals currentValue raises nothing; an index
				// of -1 stands for a null value.
				if ( ! this.suppressEventFiring 
					&& ! EmbeddableEditorBase.AreValuesEqual( valueFromValueList, this.CurrentValue ) )
				{
					this.currentValue = valueFromValueList;
					this.RaiseValueChangedEvent( );


				}

				// Checked again because the event handlers raised above run outside code; dirtying
				// the child elements makes the buttons rebuild for the new selection.
				if ( null != this.ElementBeingEdited )
					this.ElementBeingEdited.DirtyChildElements( true );


			}
		}


		void IValueListOwner.OnSelectionChangeCommitted()
		{
		}

		void IValueListOwner.ResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
		{
		}

		/// <summary>
		/// Control and EditControl return null; only UltraControl, ImageList and DisplayStyle are
		/// taken from the element being edited.
		/// </summary>
		Control IValueListOwner.Control
		{
			get 
			{
				return null;
			}
		}

		IUltraControl IValueListOwner.UltraControl
		{
			get 
			{ 
				// Walks from the edited element to its control element to the control; a null at
				// any step, including outside edit mode, gives null.
				ControlUIElementBase ctrlElem = this.ElementBeingEdited != null ? this.ElementBeingEdited.ControlElement : null;

				return ctrlElem != null ? ctrlElem.UltraControl : null;
			}
		}

		Control IValueListOwner.EditControl
		{
			get 
			{ 
				return null;
			}
		}

		ImageList IValueListOwner.ImageList
		{
			get 
			{
				// Item images come from the owner's image list for the current context, and there
				// are none when not editing.
				return this.ElementBeingEdited != null
					? this.ElementBeingEdited.Owner.GetImageList( this.ElementBeingEdited.OwnerContext )
					: null;
			}
		}

		/// <summary>
		/// Reported as not a drop-down list, and images have no fixed size, so each item's image
		/// keeps its own size.
		/// </summary>
		bool IValueListOwner.IsDropDownList
		{
			get 
			{ 
				return false; 
			}
		}

		Size IValueListOwner.SizeOfImages
		{
			get 
			{ 
				return Size.Empty;
			}
		}

		ValueListsCollection IValueListOwner.ValueLists
		{
			get 
			{ 
				return null;
			}
		}

		void IValueListOwner.OnListGotFocus()
		{
		}

		ScrollBarLook IValueListOwner.ScrollBarLook
		{
			get { return null; }
		}

		ScrollBarViewStyle IValueListOwner.ScrollBarViewStyle
		{
			get { return ScrollBarViewStyle.Default; }
		}

		EmbeddableElementDisplayStyle IValueListOwner.DisplayStyle
		{
			get 
			{ 
				// Follows the owner's display style for the edited context and falls back to
				// Default when not editing.
				return this.ElementBeingEdited != null
					? this.ElementBeingEdited.Owner.GetDisplayStyle( this.ElementBeingEdited.OwnerContext )
					: EmbeddableElementDisplayStyle.Default; 
			}
		}

		#endregion // IValueListOwner Members

		#region Base Class Overrides

		#region CanEditType

		/// <summary>
		/// Any data type is accepted, because values are matched to value list items through
		/// GetText rather than parsed.
		/// </summary>
		public override bool CanEditType( Type type )
		{
			return true;
		}

		#endregion // CanEditType

		#region CanFocus

		/// <summary>
		/// The editor never takes focus itself; keys reach it from the owner through
		/// WantsOwnerKeyEvents and OnOwnerKeyDown, and Focus and Focused below agree by always
		/// returning false.
		/// </summary>
		public override bool CanFocus
		{
			get { return false; }
		}

		#endregion // CanFocus

		#region CanRenderType

		public override bool CanRenderType( Type type )
		{
			return true;
		}

		#endregion // CanRenderType

		#region Focus

		public override bool Focus()
		{
			return false;
		}

		public override bool Focused
		{
			get { return false; }
		}

		#endregion // Focused

		#region GetEmbeddableElementType

		/// <summary>
		/// Must name the same type that GetEmbeddableElement creates.
		/// </summary>
		public override Type GetEmbeddableElementType( )
		{
			return typeof( OptionSetEmbeddableUIElement );
		}

		#endregion // GetEmbeddableElementType

		#region GetEmbeddableElement

		/// <summary>
		/// Reuses previousElement where it can: the element being edited is always reinitialized
		/// and returned, even under a different parent; otherwise an element of exactly this type
		/// with the same parent is reused; every other case builds a new element.
		/// </summary>
		public override Infragistics.Win.EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, 
			bool reserveSpaceForEditElements, bool drawOuterBorders,
			bool isToolTip, EmbeddableUIElementBase previousElement )
		{
			// Check the types first and then the parent element.
			// 
			OptionSetEmbeddableUIElement prevElemAsSame = null;
			// The check is on the exact type, so an element of a derived type never counts as
			// reusable here and gets replaced.
			if ( null != previousElement && previousElement.GetType( ) == typeof( OptionSetEmbeddableUIElement ) )
				prevElemAsSame = previousElement as OptionSetEmbeddableUIElement;

			// Look for the previous element that is being edited.
			// 
			if ( null != previousElement && this.ElementBeingEdited == previousElement )
			{
				// The edited element is kept regardless of its parent so the edit session stays
				// attached to the same element.
				previousElement.Initialize( owner, this, ownerContext, includeEditElements,
					reserveSpaceForEditElements, drawOuterBorders, isToolTip );

				return null != previousElement
					? previousElement as OptionSetEmbeddableUIElement : null;
			}

			// Reused only under the same parent element; an element moved to another parent is
			// replaced by a fresh one.
			if ( null != previousElement && null != prevElemAsSame && prevElemAsSame.Parent == parentElement
				&& previousElement is OptionSetEmbeddableUIElement )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements,
					reserveSpaceForEditElements, drawOuterBorders, isToolTip );

				return null != previousElement
					? previousElement as OptionSetEmbeddableUIElement : null;
			}

			return new OptionSetEmbeddableUIElement( parentElement,
				owner, this, ownerContext,
				includeEditElements, reserveSpaceForEditElements, drawOuterBorders,
				isToolTip );
		}

		#endregion // GetEmbeddableElement

		#region GetSize

		/// <summary>
		/// Measures each item as a radio button with its text and image. When MaxHeight is zero or
		/// less the items stack in one column and the size is the widest item by the summed heights
		/// plus spacing. When MaxHeight is positive the items flow into columns no taller than it,
		/// and the width is the sum of column widths plus HorizontalItemSpacing between columns.
		/// </summary>
		protected override Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
		{
			EmbeddableEditorOwnerBase owner = sizeInfo.Owner;
			object ownerContext = sizeInfo.OwnerContext;
			int maxHeight = sizeInfo.MaxHeight;

			// Without an owner there is no value list, control or appearance to measure with.
			if ( null == owner )
				return Size.Empty;

			Size preferredSize = new Size( 0, 0 );

			Control ctrl				= owner.GetControl( ownerContext );

			// The glyph size is resolved once and shared by all items; the main UI element is
			// passed only when the control implements IUltraControlElement.
			Size glyphSize = UIElementDrawParams.GetGlyphSize( 
				GlyphType.RadioButton, owner, ownerContext, ctrl as IUltraControlElement != null ? ( ( IUltraControlElement )ctrl ).MainUIElement : null );

			IValueList vl				= owner.GetValueList( ownerContext );
			
			// If there is no value list, return the size of the radio button glyph.
			//
			if ( null == vl )
			{
				Size outSize = new Size( glyphSize.Width, glyphSize.Height );
				return outSize;
			}

			// The control supplies the default font for every item, so with a value list but no
			// control no text can be measured.
			if ( null == ctrl )
				return Size.Empty;

			// The cached graphics is taken only after every early return, so those returns need no
			// release, and the loop's break still reaches the release at the end.
			Graphics gr					= owner.GetCachedGraphics( ownerContext );

			// maxWidth and totalHeight describe the column being filled and are reset whenever a
			// new column starts.
			int maxWidth				= 0;
			int totalHeight				= 0;

			int textIndentation			= this.TextIndentation;
			int verticalItemSpacing		= this.VerticalItemSpacing;

			// Each entry holds the width of one finished column, its widest item; the capacity is
			// only a starting size of up to 10 when wrapping and 1 otherwise.
			List<int> columnHeights = new List<int>( maxHeight != 0
				? Math.Min( 10, vl.ItemCount ) : 1 );

			// ------------------------------------------------------------------------------
			for ( int i = 0; i < vl.ItemCount; i++ )
			{
				// Only font and image properties are requested, because the text size depends on
				// the font and the image adds its own size.
				AppearanceData itemAppData = new AppearanceData( );
				AppearancePropFlags itemFlags = AppearancePropFlags.FontName | AppearancePropFlags.Image |
					AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline |
					AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;
				// The value list resolves the item's appearance first, and the owner then resolves
				// into the same data with the same flags.
				vl.ResolveItemAppearance( i, ref itemAppData, ref itemFlags,
					Infragistics.Win.AppStyling.StyleUtilities.GetComponentRole( owner, ownerContext ) );

				// ------------------------------------------------------------------------------
				itemFlags &= ~AppearancePropFlags.ImageBackground;
				// ------------------------------------------------------------------------------
				owner.ResolveAppearance( ownerContext, ref itemAppData, ref itemFlags );

				string itemText = vl.GetText( i );

				// Measuring starts from the control's font; a font created from the appearance
				// replaces it and is disposed right after measuring, while the control's own font
				// is never disposed here.
				Font font = ctrl.Font;
				Font allocatedFont = null;

				if ( itemAppData.HasFontData )
				{
					// CreateFont returns null if the appearance has no font properties
					allocatedFont = itemAppData.CreateFont( ctrl.Font );

					if ( null != allocatedFont )
						font = allocatedFont;
				}

				Image image = itemAppData.GetImage( owner.GetImageList( ownerContext ) );

				// Every item is measured with the same glyph size and TextIndentation.
				Size itemSize = OptionButtonWithImageUIElement.GetPreferredSize(
					itemText, font, gr, image, true, glyphSize,
					textIndentation, owner, ownerContext, null );

				if ( null != allocatedFont )
					allocatedFont.Dispose( );

				// If an item doesn't fit on the control, don't render it at all rather
				// than rendering it partially.
				// 
				if ( maxHeight > 0 && itemSize.Height > maxHeight )
					break;

				// Start a new column when the item doesn't fit in the current one.
				//
				if ( maxHeight > 0 && totalHeight + itemSize.Height > maxHeight )
				{
					columnHeights.Add( maxWidth );
					maxWidth = 0;
					totalHeight = 0;
				}
						
				maxWidth		= Math.Max( maxWidth, itemSize.Width );
				// Spacing is added after every item, the last in a column included, so one column
				// of three 20-high items with spacing 4 measures (20+4)*3 = 72.
				totalHeight += itemSize.Height + verticalItemSpacing;
			}

			if ( maxHeight > 0 )
			{
				// maxWidth is zero only when the last column got no item, as with an empty list or
				// a first item too tall to fit, and such a column is not counted.
				if ( maxWidth > 0 )
				{
					columnHeights.Add( maxWidth );
				}

				// Calculate the total width.
				//
				int width = 0;
				int horizSpacing = this.HorizontalItemSpacing;
				for ( int i = 0; i < columnHeights.Count; i++ )
				{
					width += columnHeights[i];
					// Spacing is added before every column after the first. Three columns of 50
					// with spacing 5 give 50+5+50+5+50 = 160, so two gaps are counted.
					if ( i > 0 )
						width += horizSpacing;
				}

				// The height reported is MaxHeight itself, not the height of the tallest column.
				preferredSize = new Size( width, maxHeight );
			}
			else
			{
				// In one column the height already includes the spacing added after the last item.
				preferredSize = new Size( maxWidth, totalHeight );
			}
			// -------------------------------------------------------------------------------

			owner.ReleaseCachedGraphics( gr );

			return preferredSize;

		}

		#endregion // GetSize

		#region IsInputKey

		/// <summary>
		/// Claiming the arrow keys and Space stops the host from treating them as dialog navigation
		/// keys, and OnOwnerKeyDown then gives them their meaning.
		/// </summary>
		public override bool IsInputKey( Keys keyData )
		{
			switch ( keyData ) 
			{
				case Keys.Up :
				case Keys.Right :
				case Keys.Down :
				case Keys.Left :
				case Keys.Space :
					return true;
			}

			return false;
		}

		#endregion // IsInputKey

		#region IsValid

		/// <summary>
		/// Always valid: a value either matches an item and selects it or leaves no item selected.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				return true;
			}
		}

		#endregion // IsValid

		#region Value Property

		/// <summary>
		/// The raw value on the editor's side, read by the accessibility and automation classes
		/// while editing; unlike Value it skips the data filter.
		/// </summary>
		internal object CurrentValue
		{
			get { return this.currentValue; }
		}



		/// <summary>
		/// The getter filters the editor value toward the owner; the setter filters the incoming
		/// value toward the editor and then selects the matching item.
		/// </summary>
		public override object Value
		{
			get
			{
				return this.GetDataFilteredDestinationValue( ConversionDirection.EditorToOwner, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
			}
			set
			{
				// apply editor data filter
				value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
				
				this.SetEditorValueInternal( value );
			}
		}


		/// <summary>
		/// Sets the Value property without doing any checks
        /// </summary>
        /// <param name="newVal"></param>
        [EditorBrowsable( EditorBrowsableState.Never )]
		public override void SetEditorValueInternal( object newVal )
		{
			// Does nothing outside edit mode or when the value equals currentValue. currentValue
			// is not written here; OnSelectedItemChanged updates it when the value list reports
			// the new selection.
			if ( this.ElementBeingEdited != null && !EmbeddableEditorBase.AreValuesEqual( newVal, this.currentValue ) )
			{
				EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
				object context	= this.ElementBeingEdited.OwnerContext;

				IValueList valueList = owner.GetValueList( context );

				if ( null == valueList )
					return;

				// valdiate set value against listitems
				//
				if ( ( null == newVal || DBNull.Value == newVal ) )
				{
					ValueList vl = valueList as ValueList;
					if ( null != vl && !vl.ValueListItems.HasNullDataValues )
					{
						valueList.SelectedItemIndex = -1;
						return;
					}
				}
				
				// listIndex starts at -1 and is passed by reference so that GetText can report the
				// index of the item matching newVal, which then becomes the selection.
				int listIndex = -1;

				valueList.GetText( newVal, ref listIndex );

				valueList.SelectedItemIndex	= listIndex;
			}
		}
		
		#endregion // Value Property

		#region CurrentEditText

		/// <summary>
		/// Returns the selected item's text, or an empty string when there is no list or no
		/// selection; reading it outside edit mode throws.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				if ( !this.IsInEditMode ) 
					throw new ArgumentException( SR.GetString( "LE_ArgumentException_15" ) ); 

				EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
				object context	= this.ElementBeingEdited.OwnerContext;

				IValueList valueList = owner.GetValueList( context );

				if ( null == valueList )
					return string.Empty;

				if ( valueList.SelectedItemIndex != -1 )
					return valueList.GetText( valueList.SelectedItemIndex );

				return string.Empty;
			}
		}

		#endregion // CurrentEditText

		#region Editor Event Handlers



		#region OnBeforeEnterEditMode

		/// <summary>
		/// The base may cancel entry; only when entry goes ahead is currentValue loaded from the
		/// owner through the data filter, ready for OnAfterEnterEditMode to select the matching
		/// item.
		/// </summary>
		protected override void OnBeforeEnterEditMode( ref bool cancel )
		{
			base.OnBeforeEnterEditMode( ref cancel );
			if ( cancel )
				return;

			this.currentValue = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
		}

		#endregion // OnBeforeEnterEditMode

		#region OnAfterEnterEditMode

		protected override void OnAfterEnterEditMode()
		{
			EmbeddableUIElementBase editUIElement	= this.ElementBeingEdited;
			EmbeddableEditorOwnerBase owner			= editUIElement.Owner;
			object context							= editUIElement.OwnerContext;

			IValueList valueList = owner.GetValueList( context );

			// An item is selected only when none is selected yet and the current value is neither
			// null nor DBNull, so an existing selection is kept.
			if ( null != valueList && valueList.SelectedItemIndex == -1 
				&& null != this.currentValue && DBNull.Value != this.currentValue )
			{
				// When the owner's editor context is a boxed int it seeds the index given to
				// GetText; anything else starts the lookup at -1.
				object ownerContextObj = owner.GetEditorContext( context ) as int?;
				int index = ownerContextObj is int ? (int)ownerContextObj : -1;

				valueList.GetText( this.currentValue ?? DBNull.Value, ref index );

				// Only a non-negative result changes the selection, so a value with no matching
				// item leaves every button unchecked.
				if ( index > -1 )
					valueList.SelectedItemIndex = index;
			}

			// Focus moves to the first item when the list has items and none has focus; nothing in
			// this class resets focusedIndex on exit, so an earlier index carries into the next
			// session.
			if ( null != valueList && valueList.ItemCount > 0 && this.FocusedIndex < 0 )
				this.FocusedIndex = 0;
			
			base.OnAfterEnterEditMode( );
		}

		#endregion // OnAfterEnterEditMode

		#region OnAfterExitEditMode

		protected override void OnAfterExitEditMode()
		{
			// Clearing currentValue drops the editor value between sessions; the next
			// OnBeforeEnterEditMode loads it again from the owner.
			this.currentValue = null;
			base.OnAfterExitEditMode( );			
		}

		#endregion // OnAfterExitEditMode

		#region OnBeforeExitEditMode

		/// <summary>
		/// The selection is reset to -1 with suppressEventFiring on, so leaving edit mode raises
		/// neither SelectionChanged nor ValueChanged and does not overwrite currentValue; the
		/// finally block turns events back on even if the setter throws.
		/// </summary>
		protected override void OnBeforeExitEditMode( ref bool cancel, bool forceExit, bool applyChanges )
		{
			base.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );
			if ( cancel )
				return;

			if ( null != this.ElementBeingEdited )
			{
				IValueList valueList = this.ElementBeingEdited.Owner.GetValueList( this.ElementBeingEdited.OwnerContext );

				// suppress the that fire as a result of us setting the Index
				//
				if ( null != valueList )
				{
					try
					{
						this.suppressEventFiring = true;
						valueList.SelectedItemIndex = -1;
					}
					finally
					{
						this.suppressEventFiring	= false;
					}
				}
			}
		}

		#endregion // OnBeforeExitEditMode

		#region OnOwnerKeyDown

		protected override void OnOwnerKeyDown( KeyEventArgs e )
		{
			// Down and Right move focus forward, Up and Left move it back, and Space acts on the
			// focused button; every key, handled or not, still goes on to the base.
			OptionSetEmbeddableUIElement radioButtonListElement = this.ElementBeingEdited as OptionSetEmbeddableUIElement;

			if ( null != radioButtonListElement )
			{
				if ( e.KeyCode == Keys.Down || e.KeyCode == Keys.Right )
				{
					radioButtonListElement.IncrementFocus();
				}
				else if ( e.KeyCode == Keys.Up || e.KeyCode == Keys.Left )
				{
					radioButtonListElement.DecrementFocus();
				}
				else if ( e.KeyCode == Keys.Space )
				{
					radioButtonListElement.ToggleFocusedElement();
				}
			}

			base.OnOwnerKeyDown( e );
		}

		#endregion // OnOwnerKeyDown

		#region WantsOwnerKeyEvents

		/// <summary>
		/// Asks the owner to forward its key events, which is how OnOwnerKeyDown receives keys
		/// while the editor itself never holds focus.
		/// </summary>
		protected override bool WantsOwnerKeyEvents
		{
			get
			{
				return true;
			}
		}

		#endregion // WantsOwnerKeyEvents

		#region SupportsValueList

		public override bool SupportsValueList
		{
			get { return true; }
		}

		#endregion // SupportsValueList

		#endregion // Editor Event Handlers

		#endregion // Base Class Overrides

		#region Properties

        #region Public Properties

        #region FocusedIndex

		/// <summary>
		/// -1 means no item has focus; in this class the value changes only through FocusedIndex,
		/// SetFocusIndexNoDirty and the move to 0 in OnAfterEnterEditMode, and the setter does not
		/// check it against ItemCount.
		/// </summary>
		private int focusedIndex = -1;

		/// <summary>
		/// Index of the value list item that currently has focus.
		/// </summary>
		/// <remarks>
		/// <p class="body"><see cref="FocusedIndex"/> property indicates the zero-based value list index of the value list item that currently has focus.</p>
		/// <seealso cref="FocusedIndex"/>
		/// </remarks>
		public int FocusedIndex
		{
			get
			{
				return this.focusedIndex;
			}
			set
			{
				// Besides storing the index, the public setter dirties the child elements so the
				// focus cue is rebuilt; SetFocusIndexNoDirty alone only invalidates.
				this.SetFocusIndexNoDirty( value );

				if ( null != this.ElementBeingEdited )
					this.ElementBeingEdited.DirtyChildElements( true );
			}
		}

		/// <summary>
		/// Stores the index and, while editing with the host control focused, invalidates the
		/// element and raises an accessibility Focus event; with the control unfocused only the
		/// field changes.
		/// </summary>
		internal void SetFocusIndexNoDirty( int index )
		{
			this.focusedIndex = index;

			if ( this.IsInEditMode )
			{
				Control control = null != this.ElementBeingEdited ? this.ElementBeingEdited.Control : null;
				if ( null != control && control.Focused )
				{
					this.ElementBeingEdited.Invalidate( );

					// If strict accessibility is off then AccessibilityNotifyClients will do 
					// nothing. If the strict accessibility support is on, then only then this
					// will acutally notify clients and get their attention.
					//
					this.ElementBeingEdited.Owner.AccessibilityNotifyClients( this.ElementBeingEdited.OwnerContext, AccessibleEvents.Focus );
				}
			}
		}

		#endregion // FocusedIndex

		#region HorizontalItemSpacing

		/// <summary>
		/// Gets or sets the value of the space between two RadioButton items horizontally.
		/// </summary>
		public int HorizontalItemSpacing
		{
			// No validation or redraw happens here; in this class the value is read only by
			// GetSize, between columns, so it takes effect on the next measure.
			set
			{
				if ( this.horizontalItemSpacing != value )
				{
					this.horizontalItemSpacing = value;
				}
			}
			get
			{
				return this.horizontalItemSpacing;
			}
		}

		#endregion // HorizontalItemSpacing

		#region VerticalItemSpacing

		/// <summary>
		/// Gets or sets the value of the space between two RadioButton items vertically.
		/// </summary>
		public int VerticalItemSpacing
		{
			// Any int is accepted, negatives included; GetSize adds it after every item when
			// summing column heights.
			set
			{
				if ( this.verticalItemSpacing != value )
				{
					this.verticalItemSpacing = value;
				}
			}
			get
			{
				return this.verticalItemSpacing;
			}
		}

		#endregion // VerticalItemSpacing

		#region TextIndentation

		/// <summary>
		/// Gets or sets the value for the horizontal offset of the item texts.
		/// </summary>
		public int TextIndentation
		{
			// Passed unchanged to OptionButtonWithImageUIElement.GetPreferredSize for every item.
			get
			{
				return this.textIndentation;
			}
			set
			{
				if ( this.textIndentation != value )
				{
					this.textIndentation = value;
				}
			}
		}

		#endregion // TextIndentation

		#region ItemOrigin

		/// <summary>
		/// Gets or sets the value for the initial location of the first displayed item in the option set. 
		/// </summary>
		public Point ItemOrigin
		{
			// Point is a value type, so callers get a copy, and changing X or Y on the returned
			// value does not change the editor.
			get
			{
				return this.itemOrigin;
			}
			set
			{
				if ( value != this.itemOrigin )
				{					
					this.itemOrigin = value;
				}
			}
		}

		#endregion // ItemOrigin

		#region MaxColumnWidth

		/// <summary>
		/// Maximum column width. Specifies the maximum width that each column in the value list can have. 
		/// </summary>
		public int MaxColumnWidth
		{
			get
			{
				return this.maxColumnWidth;
			}
			set
			{
				// Negative widths throw, while zero is allowed.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( SR.GetString( "LE_ArgumentOutOfRangeException_111" ) );

				this.maxColumnWidth = value;
			}
		}

		#endregion // MaxColumnWidth

		#region MinColumnWidth

		/// <summary>
		/// Minimum column width. Specifies the minimum width that each column in the value list can have. 
		/// </summary>
		public int MinColumnWidth
		{
			get
			{
				return this.minColumnWidth;
			}
			set
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( SR.GetString( "LE_ArgumentOutOfRangeException_111" ) );

				this.minColumnWidth = value;
			}
		}

		#endregion // MinColumnWidth

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region ShouldSerializeHorizontalItemSpacing

		/// <summary>
		/// Indicates whether the items should have horizontal padding.
		/// </summary>
		/// <returns>True if the property has been modified.</returns>
		public bool ShouldSerializeHorizontalItemSpacing()
		{
			// Comparing with 0 matches defaultHorizontalItemSpacing, so serialization skips
			// exactly the value that ResetHorizontalItemSpacing restores.
			return 0 != this.HorizontalItemSpacing;
		}

		#endregion // ShouldSerializeHorizontalItemSpacing

		#region ResetHorizontalItemSpacing

		/// <summary>
		/// Resets the horizontal padding property.
		/// </summary>
		public void ResetHorizontalItemSpacing()
		{
			this.HorizontalItemSpacing = OptionSetEditor.defaultHorizontalItemSpacing;
		}

		#endregion // ResetHorizontalItemSpacing

		#region ShouldSerializeVerticalItemSpacing

		/// <summary>
		/// Indicates whether the items should have vertical padding.
		/// </summary>
		/// <returns>True if the property has been modified.</returns>
		public bool ShouldSerializeVerticalItemSpacing()
		{
			return 0 != this.VerticalItemSpacing;
		}

		#endregion // ShouldSerializeVerticalItemSpacing

		#region ResetVerticalItemSpacing

		/// <summary>
		/// Resets the vertical padding property.
		/// </summary>
		public void ResetVerticalItemSpacing()
		{
			this.VerticalItemSpacing = OptionSetEditor.defaultVerticalItemSpacing;
		}

		#endregion // ResetVerticalItemSpacing

		#region ShouldSerializeItemOrigin

		/// <summary>
		/// Indicates if the item origin is empty.
		/// </summary>
		/// <returns>True if the property has been modified.</returns>
		public bool ShouldSerializeItemOrigin()
		{
			// IsEmpty is true only for (0, 0), the value that ResetItemOrigin sets.
			return !this.itemOrigin.IsEmpty;

		}

		#endregion // ShouldSerializeItemOrigin

		#region ResetItemOrigin

		/// <summary>
		/// Resets the ItemOrigin value.
		/// </summary>
		public void ResetItemOrigin()
		{
			// Writes the field's coordinates directly, so unlike the other Reset methods it does
			// not go through the property setter.
			this.itemOrigin.X	= 0;
			this.itemOrigin.Y	= 0;
		}

		#endregion // ResetItemOrigin

		#region ShouldSerializeTextPadding

		/// <summary>
		/// Indicates whether the text has padding set.
		/// </summary>
		/// <returns>True if the property has been modified.</returns>
		public bool ShouldSerializeTextIndentation()
		{
			return OptionSetEditor.defaultTextIndentation != this.TextIndentation;
		}

		#endregion // ShouldSerializeTextPadding

		#region ResetTextPadding

		/// <summary>
		/// Resets the text padding property.
		/// </summary>
		public void ResetTextIndentation()
		{
			this.TextIndentation = OptionSetEditor.defaultTextIndentation;
		}

		#endregion // ResetTextPadding

		#region Clone

		/// <summary>
		/// The clone gets the new default owner and copies the layout settings through
		/// InitializeFrom; runtime state such as currentValue, focusedIndex and suppressEventFiring
		/// is not copied.
		/// </summary>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			OptionSetEditor newClone = new OptionSetEditor( defaultOwner );

			// initialize the fields on the new clone
			//
			newClone.InitializeFrom( this );

			return newClone;			
		}

		#region InitializeFrom

		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );
			
			OptionSetEditor sourceRBL = source as OptionSetEditor;
			// When the source is another editor type only the base settings are copied.
			if ( null == sourceRBL )
				return;

			this.horizontalItemSpacing	= sourceRBL.horizontalItemSpacing;
			this.itemOrigin				= sourceRBL.itemOrigin;
			this.textIndentation		= sourceRBL.textIndentation;
			this.verticalItemSpacing	= sourceRBL.verticalItemSpacing;

			this.minColumnWidth			= sourceRBL.minColumnWidth;
			this.maxColumnWidth			= sourceRBL.maxColumnWidth;
		}

		#endregion // InitializeFrom

		#endregion // Clone

        #region CreateAccessibilityInstance

        public override AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Returns the AccessibleObject wrapped by the new object rather than the wrapper
            // itself.
            return new OptionSetEditorAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
        }

        #endregion CreateAccessibilityInstance

        #endregion // Public Methods

        #endregion // Methods

        /// <summary>
        /// currentValue is null outside edit mode, since OnAfterExitEditMode clears it.
        /// </summary>
        protected override object GetEditorValue()
        {
            return this.currentValue;
        }

        protected override object GetAutoConvertedDestinationValue(ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Toward the owner the value goes to ValueToDataValue and is always reported as valid,
            // bypassing the base conversion; toward the editor the base conversion applies.
            if (direction == ConversionDirection.EditorToOwner)
            {
                isValidConversion = true;
                return this.ValueToDataValue(sourceVal, owner, ownerContext);
            }

            return base.GetAutoConvertedDestinationValue(direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext);
        }

        #region OptionSetEditorUIAutomationProviderStub
        /// <summary>
        /// The UIAutomation provider for this EmbeddableEditor.
        /// </summary>
        protected class OptionSetEditorUIAutomationProviderStub : EmbeddableEditorUIAProviderStub,
                                                                  System.Windows.Automation.Provider.ISelectionProvider,
                                                                  System.Windows.Automation.Provider.IItemContainerProvider
        {
            #region Member Variables

            /// <summary>
            /// Made on first use from the value list read at that moment and then kept for the life
            /// of this provider.
            /// </summary>
            private RadioButtonListUIAutomationProviderStub radioButtonListUIAutomationProviderStub;

            #endregion //Member Variables

            #region Constructors
            internal OptionSetEditorUIAutomationProviderStub(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub parent, Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub fragmentRoot, OptionSetEditor optionSetEditor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, fragmentRoot, optionSetEditor, owner, ownerContext)
            { }

            #endregion //Constructors

            #region Properties

            #region CheckedItemIndex
            /// <summary>
            /// While editing, the editor's currentValue decides; otherwise the owner's value is
            /// filtered toward the editor. A null or DBNull value gives -1 when the ValueList has
            /// no null-data items; otherwise GetText looks the value up and its index is returned.
            /// </summary>
            internal int CheckedItemIndex
            {
                get
                {
                    IValueList list = this.ValueList;
                    if (null == list)
                        return -1;

                    object val = null;
                    OptionSetEditor editor = this.Editor as OptionSetEditor;
                    if (this.IsInEditMode)
                    {
                        if (null == editor)
                            return -1;

                        val = editor.CurrentValue;
                    }
                    else
                        val = editor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.EditorOwner, this.EditorOwnerContext);

                    ValueList vl;
                    if (null == val || val is DBNull)
                    {
                        vl = list as ValueList;
                        if (null != vl && !vl.ValueListItems.HasNullDataValues)
                            return -1;
                    }

                    int listIndex = -1;
                    list.GetText(val, ref listIndex);
                    return listIndex;
                }
            }

            #endregion //CheckedItemIndex

            #region OptionSetEditor
            private OptionSetEditor OptionSetEditor
            {
                get
                {
                    return this.Context as OptionSetEditor;
                }
            }

            #endregion //OptionSetEditor

            #region RadioButtonListUIAutomationStub
            private RadioButtonListUIAutomationProviderStub RadioButtonListUIAutomationStub
            {
                get
                {
                    if (null == this.radioButtonListUIAutomationProviderStub)
                        this.radioButtonListUIAutomationProviderStub = new RadioButtonListUIAutomationProviderStub(this.ValueList, this);

                    return this.radioButtonListUIAutomationProviderStub;
                }
            }

            #endregion //RadioButtonListUIAutomationStub

            #region ValueList
            /// <summary>
            /// Only a concrete ValueList is exposed; any other IValueList comes back as null here.
            /// </summary>
            private ValueList ValueList
            {
                get
                {
                    return this.EditorOwner.GetValueList(this.EditorOwnerContext) as ValueList;
                }
            }

            #endregion //ValueList

            #endregion //Properties

            #region Methods

            #region GetBoundingRectangle
            /// <summary>
            /// Returns the size and location of the element in screen coordinates.
            /// </summary>
            /// <returns></returns>
            public override Rectangle GetBoundingRectangle()
            {
                // The rectangle comes from the marshalling control, and a missing or disposing
                // control gives Rectangle.Empty.
                Control parent = this.MarshallingControl;
                if (null != parent && !parent.Disposing && !parent.IsDisposed)
                    return parent.RectangleToScreen(parent.Bounds);
                else
                    return Rectangle.Empty;
            }

            #endregion //GetBoundingRectangle

            #region GetControlType
            /// <summary>
            /// Returns UIA control type, which is used to determine the visual appearance of an element.
            /// </summary>
            /// <returns></returns>	
            public override System.Windows.Automation.ControlType GetControlType()
            {
                // Reported to UI Automation as a ComboBox, while the inner list reports Group and
                // each item RadioButton.
                return System.Windows.Automation.ControlType.ComboBox;
            }

            #endregion //GetControlType

            #region ElementProviderFromPoint
            /// <summary>
            /// Returns UIA element provider based on a point specified.
            /// </summary>
            /// <param name="clientPoint"></param>
            /// <returns></returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment ElementProviderFromPoint(System.Drawing.Point clientPoint)
            {
                // Get element at specified point.
                UIElement element = this.UIElement;
                // Hit-tests the element, climbs from the hit element to its OptionButtonUIElement
                // ancestor, and maps that button's ValueListItem context to its index in the list;
                // a failure at any step falls back to the base.
                if (null != element)
                {
                    UIElement childElement = element.ElementFromPoint(clientPoint);
                    if (null != childElement)
                    {
                        OptionButtonUIElement optionButton = childElement.GetAncestor(typeof(OptionButtonUIElement)) as OptionButtonUIElement;
                        if (null != optionButton)
                        {
                            ValueListItem valueListItem = optionButton.GetContext() as ValueListItem;
                            if (null != valueListItem)
                            {
                                int index = valueListItem.ValueList.ValueListItems.IndexOf(valueListItem);
                                // IndexOf gives -1 for an item no longer in the list, which this
                                // range check turns into the base fallback.
                                if (index >= 0 && index < valueListItem.ValueList.ValueListItems.Count)
                                    return this.RadioButtonListUIAutomationStub.GetItem(index);
                            }
                        }
                    }
                }

                return base.ElementProviderFromPoint(clientPoint);
            }

            #endregion //ElementProviderFromPoint

            #region GetFirstChild

            /// <summary>
            /// Returns the first child fragment in the logical collection of child elements.
            /// </summary>
            /// <returns></returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                // The list provider is the editor's only child, so GetFirstChild and GetLastChild
                // return the same fragment.
                return this.RadioButtonListUIAutomationStub.Provider;
            }

            #endregion //GetFirstChild

            #region GetLastChild

            /// <summary>
            /// Returns the last child fragment in the logical collection of child elements.
            /// </summary>
            /// <returns></returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                return this.RadioButtonListUIAutomationStub.Provider;
            }

            #endregion //GetLastChild

            #region GetChildUIElement
            protected internal override UIElement GetChildUIElement(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub child)
            {
                // The item's index is used as the descendant index among OptionButtonUIElement
                // elements, so item n maps to the n-th such button found.
                if (child is RadioButtonUIAutomationListItem)
                {
                    // Find the carrosponding option button ui element
                    UIElement element = this.UIElement;
                    if (null != element)
                    {
                        return element.GetDescendant(typeof(OptionButtonUIElement), ((RadioButtonUIAutomationListItem)child).Index) as OptionButtonUIElement;
                    }
                }

                return base.GetChildUIElement(child);
            }

            #endregion //GetChildUIElement

            #endregion //Methods

            #region ISelectionProvider<AutomationPatterns>
            bool System.Windows.Automation.Provider.ISelectionProvider.CanSelectMultiple
            {
                get
                {
                    return false;
                }
            }

            System.Windows.Automation.Provider.IRawElementProviderSimple[] System.Windows.Automation.Provider.ISelectionProvider.GetSelection()
            {
                // Returns null rather than an empty array when no item is checked, and otherwise a
                // one-element array, since CanSelectMultiple is false.
                int checkedIndex = this.CheckedItemIndex;
                if (-1 == checkedIndex)
                    return null;

                if (checkedIndex >= 0)
                    return new System.Windows.Automation.Provider.IRawElementProviderSimple[] { this.RadioButtonListUIAutomationStub.GetItem(checkedIndex) };

                return null;
            }

            bool System.Windows.Automation.Provider.ISelectionProvider.IsSelectionRequired
            {
                get
                {
                    return false;
                }
            }
            #endregion //ISelectionProvider<AutomationPatterns>

            #region RadioButtonListUIAutomationProviderStub
            internal class RadioButtonListUIAutomationProviderStub : ValueList.ValueListBaseUIAProviderStub
            {
                #region Constructors
                public RadioButtonListUIAutomationProviderStub(ValueList valueList, OptionSetEditorUIAutomationProviderStub parent)
                    : base(valueList, parent)
                { }

                #endregion //Constructors

                #region Methods
                #region GetControlType

                /// <summary>
                /// Returns UIA control type, which is used to determine the visual appearance of an element.
                /// </summary>
                /// <returns></returns>	
                public override System.Windows.Automation.ControlType GetControlType()
                {
                    // Groups the radio button items under the editor, which reports itself as a
                    // ComboBox.
                    return System.Windows.Automation.ControlType.Group;
                }

                #endregion //GetControlType

                #region GetFragmentRoot
                /// <summary>
                /// Gets the fragment root for the current element.
                /// </summary>
                /// <returns></returns>
                public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
                {
                    // Return the same fragment root as the parent provider.
                    return this.GetParentStub().GetFragmentRoot();
                }

                #endregion //GetFragmentRoot

                #region GetIsEnabled
                protected override bool GetIsEnabled()
                {
                    return true;
                }
                #endregion //GetIsEnabled

                #region CreateValueListItemStub
                protected override ValueListItemUIAProviderStub CreateValueListItemStub(int index)
                {
                    // Each child is a RadioButtonUIAutomationListItem, which gives the items the
                    // RadioButton control type and the selection-item pattern.
                    return new RadioButtonUIAutomationListItem(this, index);
                }

                internal Rectangle GetChildBounds(RadioButtonUIAutomationListItem radioButtonUIAutomationListItem)
                {
                    // Asks the parent editor provider for the item's option button element and
                    // converts its rectangle to screen coordinates; Empty when there is no parent
                    // provider or no matching element.
                    EmbeddableEditorBase.EmbeddableEditorUIAProviderStub parent = this.GetParentStub() as EmbeddableEditorBase.EmbeddableEditorUIAProviderStub;
                    if (null != parent)
                    {
                        UIElement element = parent.GetChildUIElement(radioButtonUIAutomationListItem);
                        if (null == element)
                            return Rectangle.Empty;

                        return this.MarshallingControl.RectangleToScreen(element.Rect);
                    }
                    else
                        return Rectangle.Empty;
                }
                #endregion //CreateValueListItemStub
                #endregion //Methods
            }

            #endregion //RadioButtonListUIAutomationProviderStub

            #region RadioButtonUIAutomationListItem
            internal class RadioButtonUIAutomationListItem : ValueList.ValueListBaseUIAProviderStub.ValueListItemUIAProviderStub,
                                                             System.Windows.Automation.Provider.ISelectionItemProvider
            {
                #region Constructors
                public RadioButtonUIAutomationListItem(RadioButtonListUIAutomationProviderStub parent, int index)
                    : base(parent, index)
                { }
                #endregion //Constructors

                #region ParentEditorStub
                private OptionSetEditorUIAutomationProviderStub parentEditorStub;
                private OptionSetEditorUIAutomationProviderStub ParentEditorStub
                {
                    get
                    {
                        // The lookup runs once and is cached: the direct parent is used when it is
                        // the editor provider, otherwise the parents are walked upward until one
                        // is.
                        if (null == this.parentEditorStub)
                        {
                            Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub parent = this.GetParentStub();
                            if (parent is OptionSetEditorUIAutomationProviderStub)
                                this.parentEditorStub = (OptionSetEditorUIAutomationProviderStub)parent;
                            else
                            {
                                do
                                {
                                    parent = parent.GetParentStub();
                                } while (!(parent is OptionSetEditorUIAutomationProviderStub));

                                this.parentEditorStub = (OptionSetEditorUIAutomationProviderStub)parent;
                            }
                        }

                        return this.parentEditorStub;
                    }
                }

                #endregion //ParentEditorStub

                #region Methods

                #region GetBoundingRectangle
                /// <summary>
                /// Returns the size and location of the element in screen coordinates.
                /// </summary>
                /// <returns></returns>
                public override Rectangle GetBoundingRectangle()
                {
                    // Bounds come from the list provider's GetChildBounds, which may be Empty;
                    // only without that parent does the base rectangle apply.
                    RadioButtonListUIAutomationProviderStub parent = this.GetParentStub() as RadioButtonListUIAutomationProviderStub;
                    if (null != parent)
                    {
                        Rectangle childRectangle = parent.GetChildBounds(this);
                        return childRectangle;
                    }

                    return base.GetBoundingRectangle();
                }
                #endregion //GetBoundingRectangle

                #region GetControlType
                /// <summary>
                /// Returns UIA control type, which is used to determine the visual appearance of an element.
                /// </summary>
                /// <returns></returns>	
                public override System.Windows.Automation.ControlType GetControlType()
                {
                    return System.Windows.Automation.ControlType.RadioButton;
                }

                #endregion //GetControlType

                #region GetIsKeyboardFocusable

                protected override bool GetIsKeyboardFocusable()
                {
                    return true;
                }

                #endregion //GetIsKeyboardFocusable

                #endregion //Methods

                #region Members
                void System.Windows.Automation.Provider.ISelectionItemProvider.AddToSelection()
                {
                    // Enters edit mode first so that the value is applied through the editor
                    // provider; with single selection, adding to the selection checks this item
                    // just as Select does.
                    this.ParentEditorStub.EnterEditMode();
                    this.ParentEditorStub.Value = this.ValueList.GetValue(this.Index);
                }

                bool System.Windows.Automation.Provider.ISelectionItemProvider.IsSelected
                {
                    get
                    {
                        return this.ParentEditorStub.CheckedItemIndex == this.Index;
                    }
                }

                void System.Windows.Automation.Provider.ISelectionItemProvider.RemoveFromSelection()
                {
                    // Only the checked item clears the value; for any other item the call does
                    // nothing.
                    if (((System.Windows.Automation.Provider.ISelectionItemProvider)this).IsSelected)
                    {
                        this.ParentEditorStub.EnterEditMode();
                        this.ParentEditorStub.Value = null;
                    }
                }

                void System.Windows.Automation.Provider.ISelectionItemProvider.Select()
                {
                    this.ParentEditorStub.EnterEditMode();
                    this.ParentEditorStub.Value = this.ValueList.GetValue(this.Index);
                }

                System.Windows.Automation.Provider.IRawElementProviderSimple System.Windows.Automation.Provider.ISelectionItemProvider.SelectionContainer
                {
                    get
                    {
                        // The item's parent is the list provider, which acts as the selection
                        // container.
                        return this.Navigate(System.Windows.Automation.Provider.NavigateDirection.Parent);
                    }
                }
                #endregion //Members
            }

            #endregion //RadioButtonUIAutomationListItem

            #region IItemContainerProvider
            System.Windows.Automation.Provider.IRawElementProviderSimple System.Windows.Automation.Provider.IItemContainerProvider.FindItemByProperty(System.Windows.Automation.Provider.IRawElementProviderSimple startAfter, int propertyId, object value)
            {
                // The search runs forward from the item after startAfter, or from the first item
                // when startAfter is null or not a value list item.
                int startAfterIndex = -1;
                ValueList.ValueListBaseUIAProviderStub.ValueListItemUIAProviderStub startAfterValueListItem = null;

                if (null != startAfter)
                {
                    startAfterValueListItem = UIAutomation.Utilities.GetStub(startAfter as System.Windows.Automation.Provider.IRawElementProviderFragment) as ValueList.ValueListBaseUIAProviderStub.ValueListItemUIAProviderStub;
                    if (null != startAfterValueListItem)
                        startAfterIndex = startAfterValueListItem.Index;
                }

                // Some miscellaneous properties must be handled speical
                if (propertyId == 0)
                {
                    if (null == startAfterValueListItem)
                        return this.RadioButtonListUIAutomationStub.GetFirstChild();
                    else
                        return this.RadioButtonListUIAutomationStub.NavigateChildren(startAfterValueListItem, true);
                }
                else
                    switch ((Infragistics.Win.UIAutomation.AutomationPropertyIds)propertyId)
                    {
                        case Infragistics.Win.UIAutomation.AutomationPropertyIds.NamePropertyId:
                        case Infragistics.Win.UIAutomation.AutomationPropertyIds.AutomationIdPropertyId:
                        case Infragistics.Win.UIAutomation.AutomationPropertyIds.SelectionItemPatternIsSelectedPropertyId:
                            {
                                System.Windows.Automation.Provider.IRawElementProviderFragment currentChild = null;
                                if (null == startAfterValueListItem)
                                    currentChild = this.RadioButtonListUIAutomationStub.GetFirstChild();
                                else
                                    currentChild = this.RadioButtonListUIAutomationStub.NavigateChildren(startAfterValueListItem, true);

                                while (null != currentChild)
                                {
                                    if (object.Equals(currentChild.GetPropertyValue(propertyId), value))
                                        return currentChild;

                                    // Each step moves to the next sibling, and the loop ends when
                                    // NavigateChildren runs out of items.
                                    currentChild = this.RadioButtonListUIAutomationStub.NavigateChildren(Infragistics.Win.UIAutomation.Utilities.GetStub(currentChild), true);
                                }
                            }
                            break;
                    }

                return null;
            }
            #endregion

        }
        #endregion //OptionSetEditorUIAutomationProviderStub

        #region OptionSetEditorAccessibleObject

        /// <summary>
        /// Accessibility object for the OptionSetEditor type embeddable element.
        /// </summary>
        protected class OptionSetEditorAccessibleObject : EmbeddableEditorAccessibleObject
        {
            #region Constructor

            public OptionSetEditorAccessibleObject(AccessibleObject parent, OptionSetEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, editor, owner, ownerContext)
            {
            }

            #endregion // Constructor

            #region Base Class Overrides

            #region Role

            public override AccessibleRole Role
            {
                get
                {
                    // Reported as a grouping whose children are the radio buttons.
                    return AccessibleRole.Grouping;
                }
            }

            #endregion // Role

            #region GetChild

            public override AccessibleObject GetChild(int index)
            {
                // A new child object is built on every call and identified only by its index; no
                // range check is made here.
                return new OptionSetItemAccessibleObject(index, this).AccessibleObject;
            }

            #endregion // GetChild

            #region GetChildCount

            public override int GetChildCount()
            {
                return this.GetValueListCount();
            }

            #endregion // GetChildCount

            #region GetChildUIElement

            internal protected override UIElement GetChildUIElement(AccessibleObjectWrapper child)
            {
                if (child is OptionSetEditor.OptionSetItemAccessibleObject)
                {
                    // The index maps to the n-th OptionSetOptionButtonUIElement descendant of the
                    // editor's element.
                    UIElement thisUIElement = this.UIElement;
                    if (null != thisUIElement)
                        return thisUIElement.GetDescendant(typeof(OptionSetOptionButtonUIElement), ((OptionSetItemAccessibleObject)child).Index);
                }

                return base.GetChildUIElement(child);
            }

            #endregion // GetChildUIElement

            #region PerformChildNavigation

            internal protected override AccessibleObject PerformChildNavigation(AccessibleObjectWrapper child, AccessibleNavigation direction)
            {
                // Up and Down move to the neighbouring index only when that item really lies above
                // or below; Left and Right scan further items for the first one fully on the
                // required side whose vertical span overlaps the child's.
                if (child is OptionSetEditor.OptionSetItemAccessibleObject)
                {
                    switch (direction)
                    {
                        case AccessibleNavigation.Down:
                        case AccessibleNavigation.Left:
                        case AccessibleNavigation.Right:
                        case AccessibleNavigation.Up:
                            {
                                IValueList valueList = this.ValueList;

                                if (null == valueList)
                                    return null;

                                try
                                {
                                    // The UI element is cached for the many Bounds reads below and
                                    // released in finally on every exit path.
                                    this.CacheUIElement();

                                    int index = ((OptionSetItemAccessibleObject)child).Index;
                                    Rectangle bounds = child.Bounds;
                                    bool down = direction == AccessibleNavigation.Down;
                                    bool up = direction == AccessibleNavigation.Up;

                                    if (down || up)
                                    {
                                        // In index order the first item has nothing above it and
                                        // the last nothing below.
                                        if (up && 0 == index
                                            || down && valueList.ItemCount - 1 == index)
                                        {
                                            return null;
                                        }

                                        AccessibleObject otherChild = !up
                                            ? this.GetChild(index + 1)
                                            : this.GetChild(index - 1);

                                        if (null == otherChild)
                                            return null;

                                        Rectangle otherChildBounds = otherChild.Bounds;

                                        // For example, in columns of three, Down from index 2 at
                                        // the bottom of column one finds index 3 at the top of
                                        // column two; its Top is above bounds.Bottom, so null is
                                        // returned and navigation stops at the column end.
                                        if ((up && otherChildBounds.Bottom >= bounds.Top)
                                            || (down && otherChildBounds.Top >= bounds.Bottom))
                                        {
                                            return otherChild;
                                        }
                                        else
                                            return null;
                                    }

                                    bool left = direction == AccessibleNavigation.Left;
                                    bool right = !left;
                                    // For example, with items 0-5 in two columns of three, Right
                                    // from index 1 skips 2 because it is in the same column,
                                    // passes 3 because it is on a different row, and returns 4
                                    // beside it.
                                    int addend = left ? -1 : 1;
                                    int startIndex = index + addend;
                                    int end = left ? -1 : valueList.ItemCount;

                                    for (int i = startIndex; i != end; i += addend)
                                    {
                                        AccessibleObject otherChild = this.GetChild(i);
                                        // A missing child ends the scan with no result.
                                        if (null == otherChild)
                                            return null;

                                        Rectangle otherChildBounds = otherChild.Bounds;

                                        // Only process it if its on the correct side
                                        if ((left && otherChildBounds.Left >= bounds.Left) ||
                                            (right && otherChildBounds.Left < bounds.Right))
                                        {
                                            continue;
                                        }

                                        // Copying X and Width from the child turns the
                                        // intersection test into a check of vertical overlap only.
                                        otherChildBounds.X = bounds.X;
                                        otherChildBounds.Width = bounds.Width;
                                        if (otherChildBounds.IntersectsWith(bounds))
                                            return otherChild;
                                    }
                                }
                                finally
                                {
                                    this.ReleaseCachedUIElement();
                                }

                                return null;
                            }
                    }
                }

                return base.PerformChildNavigation(child, direction);
            }

            #endregion // PerformChildNavigation

            #region IndexOf

            /// <summary>
            /// Returns the index of the given child object within this object's child collection.
            /// </summary>
            /// <param name="child">The child whose index you want.</param>
            /// <returns>The zero-based index of the child managed by this object. -1 if the object provided is not a child of 
            /// this object.</returns>
            protected override int IndexOf(AccessibleObjectWrapper child)
            {
                if (child is OptionSetItemAccessibleObject)
                {
                    // The item's own index is used only for this exact type or while the child
                    // count still equals the value list count; otherwise the base lookup decides.
                    if (this.GetType() == typeof(OptionSetEditorAccessibleObject) || this.GetChildCount() == this.GetValueListCount())
                        return ((OptionSetItemAccessibleObject)child).Index;
                }

                return base.IndexOf(child);
            }

            #endregion // IndexOf

            #region GetFocused

            public override AccessibleObject GetFocused()
            {
                // Null unless the base allows a focused item and the editor has a focused index.
                if (!this.CanContainFocusedItem())
                    return null;

                int index = this.FocusedItemIndex;
                if (-1 == index)
                    return null;

                return this.GetChild(index);
            }

            #endregion // GetFocused

            #region GetSelected

            public override AccessibleObject GetSelected()
            {
                int index = this.CheckedItemIndex;
                if (-1 == index)
                    return null;

                return this.GetChild(index);
            }

            #endregion // GetSelected

            #endregion // Base Class Overrides

            #region Properties

            internal int FocusedItemIndex
            {
                get
                {
                    // -1 outside edit mode, so a focused item is reported only while editing.
                    if (!this.IsInEditMode)
                        return -1;

                    OptionSetEditor optionSetEditor = this.Editor as OptionSetEditor;
                    if (null == optionSetEditor)
                        return -1;

                    return optionSetEditor.FocusedIndex;
                }
            }

            internal int CheckedItemIndex
            {
                // Same lookup as the automation provider's CheckedItemIndex, using this object's
                // owner and context.
                get
                {
                    IValueList valueList = this.ValueList;

                    if (null == valueList)
                        return -1;

                    object value = null;
                    OptionSetEditor optionSetEditor = this.Editor as OptionSetEditor;
                    if (this.IsInEditMode)
                    {
                        if (null == optionSetEditor)
                            return -1;

                        value = optionSetEditor.CurrentValue;
                    }
                    else
                        value = optionSetEditor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);

                    ValueList valList;
                    if (null == value || value is DBNull)
                    {
                        valList = valueList as ValueList;
                        if (null != valList && !valList.ValueListItems.HasNullDataValues)
                            return -1;
                    }

                    int listIndex = -1;
                    valueList.GetText(value, ref listIndex);
                    return listIndex;
                }
            }

            #endregion // Properties

            #region Methods

            /// <summary>
            /// Zero when there is no value list, so the editor then reports no children.
            /// </summary>
            private int GetValueListCount()
            {
                IValueList valueList = this.ValueList;
                if (null == valueList)
                    return 0;
                return valueList.ItemCount;
            }

            /// <summary>
            /// Returns null with no list or an index at or past ItemCount; otherwise the item's
            /// display text.
            /// </summary>
            internal string GetChildItemName(int index)
            {
                IValueList valueList = this.ValueList;
                if (null == valueList)
                    return null;
                if (index >= valueList.ItemCount)
                    return null;
                return valueList.GetText(index);
            }
            /// <summary>
            /// Enters edit mode on the element when needed and gives up if that fails; the value is
            /// then set through SetEditorValueInternal, whose selection change leads
            /// OnSelectedItemChanged to update currentValue.
            /// </summary>
            internal void SetSelectedIndex(int index)
            {
                IValueList valueList = this.ValueList;
                if (null == valueList)
                    return;
                if (index >= valueList.ItemCount)
                    return;

                if (!this.IsInEditMode)
                {
                    EmbeddableUIElementBase elem = this.UIElement;
                    if (null == elem || !this.Editor.EnterEditMode(elem))
                        return;
                }

                // Checked again after the attempt; if edit mode still is not active, nothing is
                // set.
                if (!this.IsInEditMode)
                    return;

                this.Editor.SetEditorValueInternal(valueList.GetValue(index));
            }

            #endregion // Methods
        }

        #endregion // OptionSetEditorAccessibleObject

        #region OptionSetItemAccessibleObject

        protected class OptionSetItemAccessibleObject : EmbeddableEditorAccessibleObject.EditorChildAccessibleObject
        {
            private int index = -1;

            protected internal OptionSetItemAccessibleObject(int index, OptionSetEditorAccessibleObject parent)
                : base(parent)
            {
                this.index = index;
            }

            public int Index
            {
                get
                {
                    return this.index;
                }
            }

            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.RadioButton;
                }
            }

            /// <summary>
            /// Focusable is copied from the parent, Invisible is set for empty bounds, Checked when
            /// the index equals the checked item, and Focused only when focusable and the index
            /// equals the editor's focused index.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    bool focusable = AccessibleStates.Focusable == (this.Parent.State & AccessibleStates.Focusable);
                    if (focusable)
                        state |= AccessibleStates.Focusable;

                    Rectangle r = this.Bounds;
                    if (r.IsEmpty)
                        state |= AccessibleStates.Invisible;

                    OptionSetEditorAccessibleObject optionSetParent = this.InternalParent as OptionSetEditorAccessibleObject;

                    if (this.index == optionSetParent.CheckedItemIndex)
                        state |= AccessibleStates.Checked;

                    if (focusable && this.index == optionSetParent.FocusedItemIndex)
                        state |= AccessibleStates.Focused;

                    return state;
                }
            }

            public override string Name
            {
                get
                {
                    // A name set explicitly wins; otherwise the item's value list text is used.
                    string name = base.Name;
                    if (null == name)
                    {
                        OptionSetEditorAccessibleObject optionSetParent = this.InternalParent as OptionSetEditorAccessibleObject;
                        name = optionSetParent.GetChildItemName(this.index);
                    }
                    return name;
                }
                set
                {
                    base.Name = value;
                }
            }

            public override string DefaultAction
            {
                get
                {
                    return SR.GetString("AccessibleActionCheck");
                }
            }

            public override void DoDefaultAction()
            {
                // Checking goes through the parent's SetSelectedIndex, which enters edit mode when
                // needed.
                OptionSetEditorAccessibleObject optionSetParent = this.InternalParent as OptionSetEditorAccessibleObject;
                optionSetParent.SetSelectedIndex(this.index);
            }

            protected override bool CanPerformDefaultAction
            {
                get
                {
                    // A disabled owner blocks the default action whatever the base would answer.
                    if (!this.InternalParent.Owner.IsEnabled(this.InternalParent.OwnerContext))
                        return false;

                    return base.CanPerformDefaultAction;
                }
            }
        }

        #endregion // OptionSetItemAccessibleObject
    }
}
