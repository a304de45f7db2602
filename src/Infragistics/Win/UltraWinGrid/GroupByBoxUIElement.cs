using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Drawing;

using System.Windows.Forms;
using System.Collections;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A UIElement for a GroupByBox.
	/// </summary>
	public class GroupByBoxUIElement : UIElement
    {
        #region Nested Data Members

        /// <summary>
        /// Created on first use by AccessibilityInstance and then kept.
        /// </summary>
        System.Windows.Forms.AccessibleObject accessibleObject;
        /// <summary>
        /// Created on first use by PromptProvider and reused on every layout pass.
        /// </summary>
        private GroupByBoxPromptProvider promptProvider;

        #endregion //Nested Data Members

        #region IsUIAElement

        /// <summary>
        /// IsUIAElement
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                return true;
            }
        }

        #endregion //IsUIAElement

        #region CreateUIAutomationProvider
        /// <summary>
        /// Creates a UIAutomation provider for this element.
        /// </summary>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return (new GroupByBoxUIElementUiaProviderStub(this)).Provider;
        }
        #endregion  //CreateUIAutomationProvider

        /// <summary>
        /// The primary context stays unset until InitializeGroupByBox runs, and GroupByBox returns
        /// null until then.
        /// </summary>
        internal GroupByBoxUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        /// <param name="groupByBox"></param>
        public GroupByBoxUIElement(UIElement parent, GroupByBox groupByBox)
            : this(parent)
        {
            // Store the grid
            //
            this.InitializeGroupByBox(groupByBox);

        }

        /// <summary>
        /// Returns false to indicate if descendant search should stop
        /// </summary>
        /// <param name="type"></param>
        /// <param name="contexts"></param>
        /// <returns></returns>
        protected override bool ContinueDescendantSearch(Type type, object[] contexts)
        {
            // if we ware searching for a dataareaelement
            // or addnewboxelement return false
            // if we find one
            if (typeof(DataAreaUIElement) == type ||
                typeof(AddNewBoxUIElement) == type)
            {
                // Searches for the data area or the add-new box stop here, since neither is placed
                // under this element.
                return false;
            }

            // Rows, cells, scroll regions and the add-new box are never under the group-by box, so
            // contexts of those types end the search.
            if (contexts != null)
            {
                for (int i = 0; i < contexts.Length; i ++)
                {
                    object context = contexts[i];

                    if (context != null)
                    {
                        // if we have any of these then return false
                        if (context is UltraGridRow ||
                            context is UltraGridCell ||
                            context is RowScrollRegion ||
                            context is ColScrollRegion ||
                            context is AddNewBox)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Used for the Prompt UIElement 
        /// </summary>
        private TextProviderBase PromptProvider
        {
            get
            {
                if (this.promptProvider == null)
                    this.promptProvider = new GroupByBoxPromptProvider(this);

                return promptProvider;
            }
        }

		/// <summary>
		/// Returns the GroupByBox exposed by the Grid
		/// </summary>
		public GroupByBox GroupByBox
		{
			get { return (GroupByBox)this.PrimaryContext; }
		}

        internal void InitializeGroupByBox(GroupByBox groupByBox)
        {
            this.PrimaryContext = groupByBox;
        }

        /// <summary>
        /// Gets an object that represents a type specified as a parameter.
        /// </summary>
        /// <param name="type">The Type of object we are looking for.</param>
        /// <param name="checkParentElements">Determines wether the search recursively traerses up the UIElement tree.</param>
        /// <returns>an object of the appropriate type or null if not found</returns>
        public override object GetContext(System.Type type, bool checkParentElements)
        {
            // GroupByBox and SpecialBoxBase queries are both answered with the primary context,
            // without walking up the tree.
            if ( typeof( GroupByBox ) == type )
                return this.PrimaryContext;

			if ( typeof( SpecialBoxBase ) == type )
				return this.PrimaryContext;

            return base.GetContext (type, checkParentElements );
        }

        /// <summary>
        /// Indicates the border style of the element. When overridden in a derived class, returns the style of the border of the object.
        /// </summary>
        public override Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get
            {

                // A missing box gives no border as well.
                if ( this.GroupByBox == null ||
                    this.GroupByBox.BorderStyle == UIElementBorderStyle.None )
                    return UIElementBorderStyle.None;

                return this.GroupByBox.BorderStyle;
            }
        }

        /// <summary>
        /// Initializes the appearance of the element.
        /// </summary>
        /// <param name="appearance">An initialized AppearanceData structure that contains the current resolved property values.</param>
        /// <param name="requestedProps">Identifies the properties that still need to be resolved leading up to this point.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            this.GroupByBox.ResolveAppearance(ref appearance, requestedProps);
        }


        /// <summary>
        /// Positions child elements
        /// </summary>
        protected override void PositionChildElements()
        {	
            // The old children are detached so ChildElements starts a fresh collection. Kept in
            // elements, they are recycled below and the rest are cleared at the end.
            UIElementsCollection elements = this.childElementsCollection;
            this.childElementsCollection = null;

            // Create the child buttons for the group by box band indexes
            GroupByBox bg = GroupByBox;
            Size promptSize = bg.PromptSize;

            GroupByBox.ButtonDefinition[] buttons = bg.GetButtons();
            System.Drawing.Rectangle textRect = Rectangle.Empty;

            // With no buttons only the prompt is laid out. With buttons, no prompt is added.
            if ( buttons.Length == 0 )
            {
                GroupByBoxPromptUIElement promptElem = (GroupByBoxPromptUIElement)UIElement.ExtractExistingElement(
                    (ArrayList)elements, typeof(GroupByBoxPromptUIElement), true);

                if ( null == promptElem )
                    promptElem = new GroupByBoxPromptUIElement(this, this.PromptProvider );

                // The provider is set on every pass, including on a recycled prompt.
                promptElem.InitProvider(this.PromptProvider);

                // We start with our rect
                //
                System.Drawing.Rectangle rectInsideBorders = this.RectInsideBorders;

                // Set up the text rect to start out from the left.
                //
                textRect = new Rectangle(
                    rectInsideBorders.Left + this.GroupByBox.BTN_BAND_HEIGHT_OFFSET,
                    rectInsideBorders.Top,
                    promptSize.Width,
                    rectInsideBorders.Height);

                // Indent the text from the left border on the top and bottom
                //
                textRect.Inflate( 0, - this.GroupByBox.BTN_BAND_HEIGHT_OFFSET );

                // Apply vertical and horizontal alignment here.
                //
                if ( bg.HasPromptAppearance )
                {
                    // A Default alignment leaves the prompt at its left offset, inset from the top
                    // and bottom.
                    HAlign hAlign = bg.PromptAppearance.TextHAlign;
                    if ( HAlign.Default != hAlign )
                        DrawUtility.AdjustHAlign( hAlign, ref textRect, Rectangle.Inflate( rectInsideBorders, -this.GroupByBox.BTN_BAND_HEIGHT_OFFSET, 0 ) );

                    VAlign vAlign = bg.PromptAppearance.TextVAlign;
                    if ( VAlign.Default != vAlign )
                        DrawUtility.AdjustVAlign( vAlign, ref textRect, rectInsideBorders );
                }

                // Give it its rect and add it to the child elements collection
                //
                promptElem.Rect = textRect;
                this.ChildElements.Add( promptElem );
            }
            else
            {
                // With buttons, textRect is a zero-width band at the top. Its Bottom plus 2 is
                // where the button row starts.
                textRect = this.Rect;
                textRect.Width = 0;
                textRect.Height = this.GroupByBox.BTN_BAND_HEIGHT_OFFSET - 2;
            }
            
            // Get an elements collection so we can add to it as we loop
            // and then add it to our child elements collection at the end.            
            //
            UIElementsCollection tempChildren = new UIElementsCollection( buttons.Length );

            // position the indexes and connectors
            //
            System.Drawing.Rectangle rect = this.Rect;
            // Acts as a zero-width previous button. The first button then starts at left + offset
            // + horizontal spacing.
            System.Drawing.Rectangle lastButtonRect = new Rectangle(
                rect.Left + this.GroupByBox.BTN_BAND_HEIGHT_OFFSET,
                textRect.Bottom + 2,
                2 + promptSize.Width,
                2 + promptSize.Height );
            lastButtonRect.Width = 0;
            // Full style staggers the buttons, each one half the previous height lower. This
            // initial half-step up cancels for the first button, so it starts at textRect.Bottom +
            // 2.
            if( GroupByBoxStyle.Full == bg.Style )
                lastButtonRect.Y -= lastButtonRect.Height / 2;

            // foreach button in buttons
            //
            if( buttons != null  && buttons.Length > 0 )
            {
                // Buttons with a null caption are skipped entirely: they take no space and get no
                // connector.
                for( int i = 0; i < buttons.Length; i++ )
                {
                    // Skip buttons without captions.
                    //
                    if( buttons[ i ].Caption != null )
                    {
                        // If the button's column is null, this is a band object
                        //
                        UIElement elem = null;
                        // Recycling takes the first existing button of the type, and Initialize
                        // rebinds it to this definition.
                        if( buttons[ i ].column != null )
                        {
                            // First we recycle the oldest button
                            //
                            elem = (UIElement)UIElement.ExtractExistingElement(
                                (ArrayList)elements, typeof(GroupByButtonUIElement), true);
                            if ( null == elem )
                                elem = new GroupByButtonUIElement(this, buttons[ i ]);

                            // Initialize the button with new  data
                            //
                            ((GroupByButtonUIElement)elem).Initialize(buttons[i]);
                        }
                        else
                        {
                            // Recycle an existing band object, if any
                            //
                            elem = (UIElement)UIElement.ExtractExistingElement(
                                (ArrayList)elements, typeof(GroupByBandLabelUIElement), true);
                            if ( null == elem )
                                elem = new GroupByBandLabelUIElement( this, buttons[ i ]);
							((GroupByBandLabelUIElement)elem).init( buttons[ i ] );
                        }

                        Size step = bg.GetButtonSize( buttons[ i ] );

                        // Calculate the button's rect
                        // we start with the previous button's rect
                        // it has an X and Y to start with.
                        //
                        System.Drawing.Rectangle rectButtonRect = new Rectangle(
                            lastButtonRect.Right + this.GroupByBox.BTN_MIN_SPACING_HORZ,
                            lastButtonRect.Top + (bg.Style == GroupByBoxStyle.Full ? lastButtonRect.Height / 2 : 0),
                            step.Width,
                            step.Height );

                        // Don't need the connectors for the first button since it doesn't have any
                        // preceeding button, all the other need it.
                        //
                        if( tempChildren.Count > 0 )
                        {
                            // Create the connector rect
                            //
                            System.Drawing.Rectangle connectorRect = new Rectangle( -1, -1, -1, -1 );

                            // Create the connector rectangle and fill it in
                            // based on the orientation of the element.
                            //
                            if( bg.Style == GroupByBoxStyle.Full )
                                connectorRect = new Rectangle( 
                                    lastButtonRect.Right - this.GroupByBox.BTN_CONNECTOR_LEFT_INDENT,
                                    lastButtonRect.Bottom,
                                    rectButtonRect.Left - lastButtonRect.Right + this.GroupByBox.BTN_CONNECTOR_LEFT_INDENT,
                                    rectButtonRect.Bottom - this.GroupByBox.BTN_CONNECTOR_BOTTOM_INDENT - lastButtonRect.Bottom );

                            else
                            {
                                // In the flat style the connector runs from the vertical middle of
                                // the previous button to the left edge of the next. Its height is
                                // the border thickness, with Default treated as Solid and 2 used
                                // when there is no layout.
                                connectorRect.Y = ( lastButtonRect.Top + lastButtonRect.Bottom ) / 2;
                                connectorRect.X = lastButtonRect.Right;
                                connectorRect.Width = rectButtonRect.Left - connectorRect.Left;

                                UIElementBorderStyle connectorBorderStyle = bg.ButtonConnectorStyle;
                                if ( UIElementBorderStyle.Default == connectorBorderStyle )
                                    connectorBorderStyle = UIElementBorderStyle.Solid;
                                if ( null != bg.Layout )
                                    connectorRect.Height = bg.Layout.GetBorderThickness( connectorBorderStyle );
                                else
                                    connectorRect.Height = 2; // default
                            }

                            // Create the connector and drop it ob
                            //
                            ButtonConnectorUIElement connectorElement = new ButtonConnectorUIElement( this );
							// Connectors are always new and go straight into ChildElements.
							// Buttons are added only after the loop, so all connectors come before
							// all buttons in the collection.
							connectorElement.Rect = connectorRect;
							this.ChildElements.Add( connectorElement );
						}

                        // Give the button its rect and add it to the
                        // elements collection we are going to use.
						elem.Rect = rectButtonRect;
                        // Only added buttons advance lastButtonRect.
                        tempChildren.Add( elem );

						// Cache the calculated rect for the next button
						lastButtonRect = rectButtonRect;
                    }
                }
			}

			// Add each element in the temp collection to the GroupByBox.Children
            //
			for( int i = 0 ; i < tempChildren.Count ; i++ )
			{
                this.ChildElements.Add( tempChildren[ i ] );
			}

            // Release the extracted elements and make it eligible for garbage collection
            //
            if ( null != elements )
                elements.Clear();

            elements = null;
        }

        #region ClipChildren

        // If the GroupByBox can't show all the group by box buttons, clip the children.
        // 
        /// <summary>
        /// Determines if the element's child elements should be clipped. 
        /// </summary>
        protected override bool ClipChildren
        {
            get
            {
                // Always true, so buttons that run past the box are cut at its edge.
                return true;
            }
        }

        #endregion // ClipChildren

        #region IsAccessibleElement

        /// <summary>
        /// Returns true to indicate that this element is an accessible element.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get { return true; }
        }

		#endregion // IsAccessibleElement

		#region AccessibilityInstance

		/// <summary>
		/// Returns an object that represents the accessibility of the object.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				if ( null == this.accessibleObject )
					this.accessibleObject = this.GroupByBox.Layout.
						Grid.CreateAccessibilityInstance( this );

				return this.accessibleObject;
			}
		}

		#endregion // AccessibilityInstance

		#region UIRole

		/// <summary>
		/// <see cref="UIElement.UIRole"/>
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole( this.GroupByBox.Layout, StyleUtils.Role.GroupByBox );
			}
		}

		#endregion // UIRole

		#region GroupByBoxUIElementUiaProviderStub Stub

		internal class GroupByBoxUIElementUiaProviderStub : UIElementUIAProviderStub
		{
			#region Constructor

			internal GroupByBoxUIElementUiaProviderStub(GroupByBoxUIElement groupByBoxUIElement)
				: base(groupByBoxUIElement)
			{
			}

			#endregion // Constructor

			#region Properties

			#region GroupByBoxUIElement

			public GroupByBoxUIElement GroupByBoxUIElement
			{
				get { return this.Context as GroupByBoxUIElement; }
			}

			#endregion // GroupByBoxUIElement

			#endregion // Properties

			#region Methods

			#region GetAutomationId

			protected override string GetAutomationId()
			{
				return "GroupByBox"; 
			}

			#endregion // GetAutomationId

			#region GetControlType

			public override ControlType GetControlType()
			{
				return ControlType.Group;
			}

			#endregion // GetControlType

			#region GetIsKeyboardFocusable

			protected override bool GetIsKeyboardFocusable()
			{
				return true; 
			}

			#endregion // GetIsKeyboardFocusable

			#endregion // Methods
		}

		#endregion // GroupByBoxUIElementUiaProviderStub Stub
	}
}
