using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Automation.Provider;
using System.Windows.Automation;

namespace Infragistics.Win.UltraWinGrid
{
	#region AddNewBoxPromptProvider

	/// <summary>
	/// Prompt provider for the AddNewBox object.
	/// </summary>
	internal class AddNewBoxPromptProvider : TextProviderBase
	{
		/// <summary>
		/// The value this object has been initialized to.
		/// </summary>
		protected string text;

		/// <summary>
		/// Initializes a new instance of the AddNewBoxPromptProvider.
		/// </summary>
		/// <param name="element">The owning element.</param>
		internal AddNewBoxPromptProvider(UIElement element) : base(element)
		{
			// Starts with the default prompt; PositionChildElements overwrites it with the box's
			// Prompt before display.
			this.text = SR.GetString("AddNewBoxDefaultPrompt");
		}

		#region InitElementAppearance

		/// <summary>
		/// Called when resolving appearance information for the specified UIElement.
		/// </summary>
		/// <param name="elem">The UIElement for which appearance information is being initialized.</param>
		/// <param name="appData">The AppearanceData structure to resolve into.</param>
		/// <param name="flags">The requested appearance properties.</param>
		public override void InitElementAppearance(UIElement elem, ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			// Prompt appearance is resolved from the AddNewBox first, then the base fills whatever
			// is still unresolved.
			AddNewBox addNewBox = elem != null ? ((AddNewBox)elem.GetContext(typeof(AddNewBox))) : null;
			if ( addNewBox != null )
				addNewBox.InternalResolvePromptAppearance( ref appData, ref flags );

			base.InitElementAppearance(elem, ref appData, ref flags);
		}
		#endregion

		#region Text
		/// <summary>
		/// Returns or sets the text value for this object.
		/// </summary>
		internal string Text
		{
			get
			{
				return this.text;
			}

			set
			{
				this.text = value;
			}
		}
		#endregion

		#region GetText
		/// <summary>
		/// Returns the text value of the DependentTextUIElement.
		/// </summary>
		/// <param name="element">The element for which the text should be returned.</param>
		/// <returns>The text value of the DependentTextUIElement.</returns>
		public override string GetText(DependentTextUIElement element)
		{
			return this.text;
		}
		#endregion
	}
	#endregion

	/// <summary>
	/// UIElement used by AddNewBox
	/// </summary>
 	public  class AddNewBoxUIElement: UIElement
	{
		#region Private Members

		private System.Windows.Forms.AccessibleObject accessibleObject;

		#endregion Private Members 	
		#region member variables

		private AddNewBoxPromptProvider promptProvider;

		#endregion member variables
	
		#region Constructor

		internal AddNewBoxUIElement( UIElement parent) : base( parent)
		{
			this.promptProvider = new AddNewBoxPromptProvider(this);
		}

		/// <summary>
		/// Constructor for AddNewBoxUIElement.
		/// </summary>
		/// <param name="parent">Parent element reference.</param>
		/// <param name="addNewBox">AddNewBox instance which describes the layout and formatting of an Add New Box within the grid display area.</param>
		public AddNewBoxUIElement(UIElement parent,
			AddNewBox addNewBox) : this( parent )
		{
			this.InitializeAddNewBox( addNewBox );
		}

		#endregion Constructor

		#region ContinueDescendantSearch
		/// <summary>
		/// Determines whether a descendant search is to continue beyond this element.
		/// </summary>
		/// <param name="type">Type of element or object being searched for.</param>
		/// <param name="contexts">List of contexts that represent the element the search is currently on.</param>
		/// <returns>True to continue the descendant search; otherwise, false.</returns>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			// Data-area, group-by and row, cell or scroll-region searches stop here since no such
			// elements appear under this box.
			if ( typeof( DataAreaUIElement ) == type ||
				typeof( GroupByBoxUIElement ) == type )
				return false;

			if ( contexts != null )
			{
				for ( int i=0; i<contexts.Length; i++ )
				{
					object context = contexts[i];

					if ( context != null )
					{
						if ( context is UltraGridRow ||
							context is UltraGridCell ||
							context is RowScrollRegion ||
							context is ColScrollRegion ||
							context is GroupByBox )
							return false;

					}
				}
			}

			return true;
		}
		#endregion

		#region AddNewBox
		/// <summary>
		/// Returns the AddNewBox represented by this element.
		/// </summary>
		public AddNewBox AddNewBox
		{
			get
			{
				// Assumes the parent element is the grid's UltraGridUIElement; any other parent
				// throws an InvalidCastException.
				return ((UltraGridUIElement)this.parentElement).Layout.AddNewBox;
			}
		}


		#endregion

		#region InitializeAddNewBox
		
		internal void InitializeAddNewBox( AddNewBox addNewBox )
		{
			this.PrimaryContext = addNewBox;

		}

		#endregion InitializeAddNewBox

		#region GetContext

		/// <summary>
		/// Returns the specified context object associated with the element.
		/// </summary>
		/// <param name="type">The type of the object to return from the context.</param>
		/// <param name="checkParentElementContexts">Determines whether or not to check the context of this element's parent element in addition to this element's contexts.</param>
		/// <returns>An object context that represents the specified type, or null if the specified type is null or the context doesn't contain an object of the specified type.</returns>
		/// <remarks>
		/// <p class="body">GetContext provides properties &amp; methods access to all of the objects that an element is associated with such as row, layout, etc.</p>
		/// <p class="body">When you create your own UIElements, you can pass any context, including contexts provided by grid, to child elements you create by calling <b>AddChildElement</b>. Your element can access the contexts by calling <b>GetContext</b>.</p>
		/// </remarks>
		public override object GetContext(System.Type type, bool checkParentElementContexts)
		{
			// Both AddNewBox and SpecialBoxBase requests return the primary context set by
			// InitializeAddNewBox.
			if ( typeof( AddNewBox )  == type )
				return this.PrimaryContext;

			if ( typeof( SpecialBoxBase )  == type )
				return this.PrimaryContext;

			return base.GetContext( type, checkParentElementContexts );
		}

		#endregion GetContext

		#region BorderStyle

		/// <summary>
		/// Returns the border style with which the element will be drawn by its parent.<b>BorderStyle</b> refers to the border style that will be used by the element's 
		/// parent element if the element's DrawBorders property returns <b>Inherit</b> (the default).
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// An unset or Default border style is shown as Inset.
				if ( null == this.AddNewBox ||
					UIElementBorderStyle.Default == this.AddNewBox.BorderStyle )
					return UIElementBorderStyle.Inset;

				return this.AddNewBox.BorderStyle;
			}
		}

		#endregion BorderStyle

		#region InitAppearance

		/// <summary>
		/// InitAppearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.AddNewBox.ResolveAppearance( ref appearance, requestedProps );
		}

		#endregion InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Called when the element's rectangle has been adjusted to allow the element to position its child elements.
		/// </summary>
		/// <remarks>
		/// <p class="body">Note that within this method, <b>ClipRectChildren</b> may return a clip rectangle which is based on the original non-adjusted UIElement rectangle and not the rectangle which the UIElement will return after PositionChildElements is called.</p>
		/// <p class="body">To work around this unintended behavior, we create a local copy of the clipping rectangle that this method works with.  If this object is separated from the parent UIElement, then we will have to store off this initial clipping rectangle to use it again.</p>
		/// </remarks>
		protected override void PositionChildElements()
		{
			// Get hold of the child elements collection using the ChildElements
			// property so we preverify if it needs to be created. Otherwise we
			// the ChildElementsCollection property below will create an element
			// collection before it s created by the ChildElements property.
			//
			UIElementsCollection childElements = this.ChildElements;

			// Children are re-added from the extracted list; elements not reused in this pass are
			// dropped.
			this.childElementsCollection = null;

			AddNewBox addNewBox = this.AddNewBox;
			UltraGridLayout layout = addNewBox != null ? addNewBox.Layout : null;

			if ( addNewBox != null )
			{
				Rectangle rect = this.RectInsideBorders;
				Size promptSize = addNewBox.PromptSize;

				Size buttonSize = new Size( addNewBox.GetButtonWidth( "WWWWy" ), addNewBox.ButtonHeight );
				int thickness   = layout.GetButtonThickness( addNewBox.GetButtonStyleResolved( null ) );
				// Button height is text height plus 3 pixels plus the border thickness on both
				// sides; for example text 13, thickness 2 gives 20.
				int buttonHeight = buttonSize.Height + 3 + 2 * thickness;

				Rectangle clipRect = this.ClipRectChildren;

				// position the prompt UIElement
				//
				if ( promptSize.Height > 0 && promptSize.Width > 0 )
				{
					Rectangle promptRect = new Rectangle();

					// The prompt sits 4 pixels in; its top is 4 pixels down in Full style, 2
					// otherwise.
					promptRect.X = clipRect.Left + 4;
					if ( null != this.AddNewBox && 
						 AddNewBoxStyle.Full == this.AddNewBox.Style )
						promptRect.Y = clipRect.Top + 4;
					else
						promptRect.Y = clipRect.Top + 2;

					promptRect.Width = promptSize.Width + 2;
					promptRect.Height = promptSize.Height + 2;

					// Make sure the button center is always aligned horiz irrespective of
					// the prompt text height

					if ( buttonHeight > promptSize.Height )
						promptRect.Offset( 0, buttonHeight - promptSize.Height );

					DependentTextUIElement promptElement = (DependentTextUIElement)UIElement.ExtractExistingElement(childElements, typeof(DependentTextUIElement), true);
					if (null == promptElement)
					{
						promptElement = new DependentTextUIElement(this, this.promptProvider);

						promptElement.SetUIRole( StyleUtils.GetRole( layout, StyleUtils.Role.AddNewBoxPrompt ) );
					}

					this.promptProvider.Text = addNewBox.Prompt;

					promptElement.Rect = promptRect;

					this.ChildElements.Add(promptElement);

					// adjust the clipRect
					//
					clipRect.X = promptRect.Right + 4;
				}

				// create the appropriate ui elements
				//
				if ( null != layout.SortedBands )
				{
					Rectangle bandRect = clipRect;
					Rectangle lastRect = new Rectangle();
					Rectangle connectorRect = new Rectangle();
					UltraGridBand lastBand = null;
					// parents[level] holds the last button placed at each hierarchy level;
					// connectors attach to the one at level - 1.
					UIElement [] parents = new UIElement[layout.MaxBandDepthEnforced];
					int level = 0;

                    // Buttons start below the prompt's overhang or the minimum offset, whichever
                    // is larger.
                    if (this.AddNewBox != null && AddNewBoxStyle.Full == this.AddNewBox.Style)
                        bandRect.Y += Math.Max(AddNewBox.ADDNEWBTN_BAND_HEIGHT_OFFSET, promptSize.Height - buttonHeight);
                    else
                        bandRect.Y += Math.Max(AddNewBox.ADDNEWBTN_BAND_HEIGHT_OFFSET_COMPACT, promptSize.Height - buttonHeight);

					for ( int i = 0; i < layout.SortedBands.Count; i++ )
					{
						UltraGridBand band = layout.SortedBands[i];

						if ( !band.HiddenResolved )
						{
							string caption = band.AddButtonCaptionResolved;
							int captionWidth;

							// calculate caption width
							//
							if ( caption.Length > 0 )
								captionWidth = this.AddNewBox.GetButtonWidth( caption );
							else
								captionWidth = buttonSize.Width;

							// calculate new rect
							//
							bandRect.Width = Math.Max( captionWidth, buttonSize.Width ) + AddNewBox.ADDNEWBTN_CONNECTOR_LEFT_INDENT + 2 * thickness;
							bandRect.Height = buttonHeight;
							
							// is this a child band?
							//
							level = band.HierarchicalLevel;
							if ( null != lastBand )
							{
								// A child whose parent level has no button (for example a hidden
								// parent band) is skipped.
								if ( null == parents[level - 1] )
									continue;

								Rectangle parentRect = parents[level - 1].Rect;

								// is this a sibling band?
								//
								if ( lastBand.ParentBand == band.ParentBand )
								{
									// parents[level] is set here because the previous sibling was
									// placed at this same level.
									Rectangle lastSibling = parents[level].Rect;

									// sibling bands should be directly under each other
									if ( null != addNewBox && AddNewBoxStyle.Full == addNewBox.Style )
										bandRect.Offset( lastSibling.Left - bandRect.Left, 
											lastRect.Bottom + AddNewBox.ADDNEWBTN_BAND_HEIGHT_OFFSET - 2 - bandRect.Top );
									else
										bandRect.Offset( lastRect.Width + AddNewBox.ADDNEWBTN_MIN_SPACING_HORZ, 0 );
								}
								else if ( level < lastBand.HierarchicalLevel )
								{
									// band must line up with one of its parents
									//
									Rectangle bandParent = parents[level].Rect;

									if ( null != addNewBox && AddNewBoxStyle.Full == addNewBox.Style )
										bandRect.Offset( bandParent.Left - bandRect.Left, 
										lastRect.Bottom + AddNewBox.ADDNEWBTN_BAND_HEIGHT_OFFSET - 2 - bandRect.Top );
									else
										bandRect.Offset( lastRect.Width + AddNewBox.ADDNEWBTN_MIN_SPACING_HORZ, 0 );
								}
								else
								{
									// regardless of the connector band is set 1 level indented
									//
									if ( null != addNewBox && AddNewBoxStyle.Full == addNewBox.Style )
										bandRect.Offset( lastRect.Width + AddNewBox.ADDNEWBTN_MIN_SPACING_HORZ, AddNewBox.ADDNEWBTN_BAND_HEIGHT_OFFSET );
									else
										bandRect.Offset( lastRect.Width + AddNewBox.ADDNEWBTN_MIN_SPACING_HORZ, 0 );
								}

								// calculate connector rect {| _]
								//
								if ( null != addNewBox && AddNewBoxStyle.Full == addNewBox.Style )
								{
									// In Full style the connector runs from the parent button's
									// bottom, 8 pixels left of its right edge, down to 4 pixels
									// above this button's bottom, forming an L shape.
									connectorRect.Y = parentRect.Bottom;
									connectorRect.X = parentRect.Right - AddNewBox.ADDNEWBTN_CONNECTOR_LEFT_INDENT;
									connectorRect.Width = bandRect.Left - connectorRect.Left;
									connectorRect.Height = bandRect.Bottom - AddNewBox.ADDNEWBTN_CONNECTOR_BOTTOM_INDENT - connectorRect.Top;
								}
								else
								{
									// In compact style the connector is a 1-pixel horizontal line
									// at mid-height between adjacent buttons.
									connectorRect.Y = bandRect.Top + bandRect.Height / 2 - 1;
									
									connectorRect.X = lastRect.Right;
									connectorRect.Width = bandRect.Left - connectorRect.Left;
									connectorRect.Height = 1;
								}

								ButtonConnectorUIElement connectorElement = 
									(ButtonConnectorUIElement)UIElement.ExtractExistingElement(childElements, typeof(ButtonConnectorUIElement), true);
						
								if (null == connectorElement)
									connectorElement = new ButtonConnectorUIElement(this);

								connectorElement.Rect = connectorRect;

                                // An element crossing the right edge is truncated to the visible
                                // area; one entirely beyond it keeps its full rectangle.
                                if (connectorRect.Right > rect.Right && connectorRect.Left < rect.Right)
                                {
                                    Rectangle rectSrc = connectorRect;
                                    rectSrc.Width = rect.Right - connectorRect.Left;
                                    connectorElement.Rect = rectSrc;
                                }

								this.ChildElements.Add(connectorElement);
								
							}

							// create add new row button element
							//
							AddNewRowButtonUIElement addButton = (AddNewRowButtonUIElement)
								UIElement.ExtractExistingElement(childElements, typeof(AddNewRowButtonUIElement), true);
						
							if (null == addButton)
								addButton = new AddNewRowButtonUIElement(this, band);
							else
								addButton.Initialize( band );

							// set the new rect
							//
							addButton.Rect = bandRect;

                            if (bandRect.Right > rect.Right && bandRect.Left < rect.Right)
                            {
                                Rectangle rectSrc = bandRect;
                                rectSrc.Width = rect.Right - bandRect.Left;
                                addButton.Rect = rectSrc;
                            }

							// set the new text
							//
							addButton.Text = band.AddButtonCaptionResolved;
							
							// add element
							//
							this.ChildElements.Add(addButton);

							// save off parents
							//
							parents[level] = addButton;

							// save off current band
							//
							lastBand = band;

							// lastRect keeps the unclipped rectangle, so later offsets are based
							// on full widths.
							lastRect = bandRect;
						}
					}
				}
			}
		}

		#endregion // PositionChildElements

		
		#region IsAccessibleElement

		/// <summary>
		/// Determines whether this element should be exposed to accessiblity clients.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns true by default.  If a derived class returns <b>false</b>, internal children will not be exposed to accessibility.  So if an element has false for IsAccessibleElementand, for example, has two child strings, those strings would not be available from the AccessibilityObject (continuing the example, they would be two separate UIElements).  If the element's IsAccessibleElement returned <b>true</b>, the element would be included in the tree of accessibility elements, and the two child strings would not be listed.</p>
		/// </remarks>
		public override bool IsAccessibleElement
		{ 
			get
			{
				return true; 
			}
		}

		#endregion IsAccessibleElement

		#region AccessibilityInstance

		/// <summary>
		/// Returns an instance of the System.Windows.Forms.AccessibleObject for this UI Element that is used to interact with Microsoft accessibility. The default is null.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if (this.accessibleObject == null)
				{
					// Created once and cached; AddNewBox and its Layout must be available at first
					// access.
					this.accessibleObject = this.AddNewBox.Layout.Grid.CreateAccessibilityInstance(this);
				}

				return this.accessibleObject;
			}
		}
		#endregion AccessibilityInstance

		#region UIRole

		/// <summary>
		/// Returns the specific type of UI element represented by this UIElement.
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>UIRole</b> provides a way to identify a specific type of portion of the UI being displayed by an element. It returns a UIRole object that can be used to identify a specific scrollbar element or a generic edit element. Normally this property simply returns null, but can be overridden by derived classes  to return a specific object.</para>
		/// </remarks>
		public override UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole( this.AddNewBox.Layout, StyleUtils.Role.AddNewBox ); 
			}
		}
		#endregion

		#region IsUiaElement

		/// <summary>
		/// Determines whether this element is exposed to UI Automation clients.
		/// </summary>
        /// <remarks>
        /// <para class="body">If this property is <b>true</b> (the default value), the element and all of its child elements that have IsUiaElement set to <b>true</b> 
        /// will be exposed via the standard System.Windows.Forms.Control.AccessibleObject instance provided by the System.Windows.Forms.Control to which this UIElement 
        /// belongs. If an element is not exposed, it will not be enumerable by UI Automation clients. This allows creation of elements that may have a default implementation 
        /// provided by the Accessible features of the System.Windows.Forms.Control that should not be exposed via UIAutomation since they are default implementations and not 
        /// the implementations that were defined by the control's author.</para>
        /// <para class="body">Setting this property to <b>false</b> would, therefore, prevent both traditional Accessibility clients and UIAutomation clients from accessing the element.</para>
        /// </remarks>
		/// <seealso cref="Control.AccessibilityObject"/>
		public override bool IsUiaElement
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region ProviderStub

		protected override IRawElementProviderFragment CreateUIAutomationProvider()
		{
			// Each call builds a new stub and returns its provider.
			return new AddNewBoxUIElementUiaProviderStub(this).Provider;
		}

		internal class AddNewBoxUIElementUiaProviderStub : UIElementUIAProviderStub
		{
			internal AddNewBoxUIElementUiaProviderStub(AddNewBoxUIElement addNewBoxUIElement) : base(addNewBoxUIElement) { }

			public AddNewBoxUIElement AddNewBoxUIElement { get { return this.Context as AddNewBoxUIElement; } }

			#region GetAutomationId
			protected override string GetAutomationId()
			{
				return "AddNewBox";
			}
			#endregion GetAutomationId

			#region GetControlType

			public override ControlType GetControlType()
			{
				return ControlType.Group;
			}
			#endregion GetControlType

			#region GetIsKeyboardFocusable

			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}
			#endregion GetIsKeyboardFocusable
		}


		#endregion ProviderStub

	}

}
