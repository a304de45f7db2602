using System.Windows.Forms;
using System.Drawing;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement that is created to present a Control Container Tool and an exposed context menu link.
	/// </summary>
	public class ControlContainerToolUIElement : UIElement, IProvideToolElementResizeInfo
	{
        #region Private Members

		/// <summary>
		/// The contained control is kept apart from the tool's Control; both are passed on to the
		/// container child element.
		/// </summary>
		private Control containedControl;
		private ControlContainerUIElement controlContainerElement;

        #endregion //Private Members

        #region Constructor
		
		/// <summary>
		/// Constructor for the ControlContainerToolUIElement.
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="tool">the ControlContainerTool related to this element.</param>
		/// <param name="containedControl">Contained control</param>
		public ControlContainerToolUIElement( UIElement parent, ToolBase tool, Control containedControl ) : base( parent  )
		{
			// Tool and ToolbarsManager read through PrimaryContext, so it must be set before
			// either is used.
			this.PrimaryContext = tool;
			this.containedControl = containedControl;
		}
        #endregion //Constructor
			
		#region Base Class Overrides

			#region ChildElementCapacity
		/// <summary>
		/// Protected property returning the number of child elements this element supports. 
		/// Overridden. Returns 2.
		/// </summary>
		protected override int ChildElementArrayCapacity { get { return 2; } }
			#endregion //ChildElementCapacity

			#region InitAppearance
		/// <summary>
		/// Initializes the property array for the element's appearance. 
		/// Overridden to use the ToolBase instance resolve method.
		/// </summary>
		/// <param name="appearance">AppearanceData-- structure to be populated</param>
		/// <param name="requestedProps">AppearancePropFlags enumeration indicating the properties that need to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ToolBase tool = this.Tool;

			// Backstage popup container tools resolve only a transparent back color and skip the
			// tool's appearance resolution altogether.
			if ( tool is PopupControlContainerToolBase && tool.IsOnBackStage )
			{
				if ( 0 != (AppearancePropFlags.BackColor & requestedProps) )
				{
					// We do this because we do not want the back color of the
					// popup or backstage to be drawn on the client area of the
					// form.
					// 
					appearance.BackColor = Color.Transparent;
					// The flag is cleared so later resolution does not replace the transparent
					// color.
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}
			else
				tool.ResolveAppearance( ref appearance, ref requestedProps, this.Tool.DrawAsActive, false );
		}
			#endregion //InitAppearance

			#region OnAfterDraw
		/// <summary>
		/// Called after drawing the element.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams structure that are being used to draw the element</param>
		protected override void OnAfterDraw( ref UIElementDrawParams drawParams )
		{
			if ( null == this.ToolbarsManager )
				return;

			// draw the customize selection rect if in customize mode
			if ( this.ToolbarsManager.CustomizingTool( this.Tool )
				&& this.ToolbarsManager.ToolBeingResized != this.Tool )
			{
				this.ToolbarsManager.DrawToolSelectionRect( this, ref drawParams, this.Tool );
			}

			if ( null != this.Tool )
			{
				this.Tool.DrawToolInsertionBar(this, ref drawParams);
			}
		}
		#endregion //OnAfterDraw

			#region OnMouseDown
		/// <summary>
		/// Called when a mouse button has been pressed while the mouse pointer is over the element.
		/// Saves state, redraws toolbar.
		/// </summary>
		/// <param name="e">Mouse Event Params</param>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
            if ( null == this.ToolbarsManager )
                return true;

            // While customizing, a click selects the tool and may open the customize context menu,
            // and never passes the control on to this tool.
            if ( this.ToolbarsManager.Customizing )
			{
				this.ToolbarsManager.ToolBeingCustomized = this.Tool;
				this.ToolbarsManager.CloseAllOpenToolbarSubmenus();

				if ( e.Button == MouseButtons.Right &&
					 null != this.Control &&
					 !this.Control.IsDisposed &&	
					 !this.Control.Disposing		)
				{	
					// show the custom menu
					Point pt = this.Control.PointToScreen( new Point( e.X, e.Y ) );

					if ( this.ToolbarsManager.CustomizeDialog != null )
						this.ToolbarsManager.CustomizeDialog.DisplayToolContextMenu( this.Tool, pt );
				}

				return true;
			}

			// Make sure the tool knows it has a containedControl.
			//
			if ( this.Tool.IsControlContainer )
			{
				// A click claims the shared control for this tool instance; the cast gives null
				// when the host is not a dock area.
				this.Tool.SetToolWithContainedControl( true, this.Control as UltraToolbarsDockArea );

				// Dirty the child elements so we can initialize the
				// control container ui elements.
				//
				this.DirtyChildElements( true );
			}

			return true;
		}
        #endregion //OnMouseDown

        #region PointInAdjustableArea

		/// <summary>
		/// Returns a boolean indicating where the point is within the adjustable area
		/// </summary>
		/// <param name="point">Point to be tested relative to container.</param>
		/// <returns>True if mouse is within element rect.</returns>
		public override bool PointInAdjustableArea( System.Drawing.Point point )
		{
            // Only tools whose width can be set have a resize area; vertical tools resize on the
            // top and bottom edges, horizontal ones on the left and right.
            if ( !this.Tool.CanSetToolWidth )
                return false;

            if ( this.Tool.IsVertical )
                return UltraToolbarsManager.PointInToolResizeArea( ToolResizeEdges.Top | ToolResizeEdges.Bottom, this.Rect, point );
            else
                return UltraToolbarsManager.PointInToolResizeArea(  ToolResizeEdges.Left | ToolResizeEdges.Right, this.Rect, point );
        }

		#endregion //PointInAdjustableArea

			#region UIRole
		/// <summary>
		/// Implemented in derived classes. Returns the appropriate role for this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				ToolBase tool = this.Tool;

				if ( null != tool )
				{
					if ( tool.OwnerIsRibbonGroup )
						return tool.UIRoleOnRibbonGroups;
					else
						return tool.UIRoleOnToolbars;
				}

				return null;
			}
		}
			#endregion //UIRole
        #endregion //Base Class Overrides
		
		#region Properties
			#region ContainedControl
		/// <summary>
		/// Returns the contained control
		/// </summary>
		public Control ContainedControl
		{
			get { return this.containedControl; }
		}
			#endregion //ContainedControl
			#region Tool
		/// <summary>
		/// Gets a reference to the ControlContainerTool
		/// or returns null if the primary context hasn't been initialized
		/// </summary>
		public ToolBase Tool
		{
			get { return this.PrimaryContext as ToolBase; }
		}
			#endregion //Tool
			
			#region ToolbarsManager
		/// <summary>
		/// Gets the toolbars manager of the tool
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			// This throws when there is no tool, so the null checks on the manager elsewhere rely
			// on a tool being present.
			get { return this.Tool.ToolbarsManager; }
		}
			#endregion //ToolbarsManager	
		#endregion Properties	
		
		#region Methods

		#region InitializeElement

		/// <summary>
		/// Lets an existing element be reused for a different tool or control without building a
		/// new one.
		/// </summary>
		internal void InitializeElement( ToolBase tool, Control containedControl )
		{
			this.PrimaryContext = tool;
			this.containedControl = containedControl;
		}

		#endregion //InitializeElement

		#endregion //Methods		

        #region Overridden Methods

			#region PositionChildElements
			
		/// <summary>
		/// Overridden. Creates text element when necessary.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// determine the child elements rect - this is the area inside the child element borders
			Rectangle rect = this.RectInsideBorders;

			// Inflating by zero leaves the rectangle unchanged.
			rect.Inflate( 0, 0 );

			// copy the collection to a temp collection - we'll use this
			// to try to preserve existing child UIElements
			UIElementsCollection childSourceCol = this.ChildElements;

			// create a new collection
			childElementsCollection = null;
			
			if ( null == this.ToolbarsManager )
				return;


			ToolBase tool = this.Tool;

			bool displayImage	= tool.InstanceDisplaysImage;
			bool displayCaption	= tool.InstanceDisplaysText;

			// No need to create the image/text for backstage tools.
			//
			if ( tool.IsOnBackStage == false && (displayImage || displayCaption) )
			{
				// get the effective appearance 
				AppearanceData appearance = new AppearanceData( );

				AppearancePropFlags flagsToResolve = AppearancePropFlags.FontName |
					AppearancePropFlags.ImageHAlign |
					AppearancePropFlags.ImageVAlign |
					AppearancePropFlags.Image |
					AppearancePropFlags.FontBold |
					AppearancePropFlags.FontItalic |
					AppearancePropFlags.FontUnderline |
					AppearancePropFlags.FontStrikeout |
					AppearancePropFlags.FontSize;

				// The font is resolved along with the image because the caption measurement below
				// uses this same appearance.
				tool.ResolveAppearance( false, ref appearance, ref flagsToResolve, tool.DrawAsActive, false );

				if ( displayImage )
				{
					Image image = appearance.GetImage( tool.ImageList );

					if ( null == image &&
						!displayCaption )
						image = tool.DefaultImage;

					if ( null != image )
					{
						ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement( 
						childSourceCol, typeof( ToolImageUIElement ), true );

						if ( null == imageElement )
							imageElement = new ToolImageUIElement( this, image );
						else
							imageElement.Image = image;

						UltraToolbarsManager manager = tool.ToolbarsManager;
						Size padding = new Size( 2, 2 );
						bool isOfficeXP = manager.StyleResolved == ToolbarStyle.OfficeXP;
						Size imageSize = tool.ImageSizeResolved;
						ScaleImage scaleImage = manager.ShouldScaleImage( image.Size, imageSize )
							? ScaleImage.OnlyWhenNeeded
							: ScaleImage.Never;
						Size actualImageSize = ImageAndTextUIElement.CalculateImageSize( image, scaleImage, imageSize, isOfficeXP );

						imageElement.ColorMaps = tool.GetColorRemapTable( appearance.Image, true, false );

						// reserve the area for the image and leave the rest for the other elements
						Rectangle imageRect = rect;

						// Horizontal tools put the image to the left with 2 pixels padding on each
						// side, e.g. a 100-wide rect and a 16-wide image gives the image X+2,
						// width 16, leaving the rest at X+20 with width 80.
						if ( !tool.IsVertical )
						{
							imageRect.X += padding.Width;
							imageRect.Width = actualImageSize.Width;
							imageRect.Y += padding.Height;
							imageRect.Height -= padding.Height * 2;

							rect.X = imageRect.Right + padding.Width;
							rect.Width -= (imageRect.Width + padding.Width * 2);
						}
						else
						{
							imageRect.Y += padding.Height;
							imageRect.Height = actualImageSize.Height;
							imageRect.X += padding.Width;
							imageRect.Width -= padding.Width * 2;

							// Vertical tools stack the image on top; the remaining rect starts 4
							// pixels below the image but shrinks by only 4 plus the image height.
							rect.Y = imageRect.Bottom + padding.Height * 2;
							rect.Height -= (imageRect.Height + padding.Height * 2);
						}

						imageElement.Rect = imageRect;
						this.ChildElements.Add( imageElement );
					}
				}
				
				if ( displayCaption )
				{
					string caption = tool.CaptionResolved;

					if ( null != caption &&
						caption.Length > 0 )
					{
						TextUIElement textElement = (TextUIElement)UIElement.ExtractExistingElement( 
							childSourceCol, typeof( TextUIElement ), true );

						if ( null == textElement )
						{
							textElement = new TextUIElement( this, caption );
                            // Typographic string formatting is set only when the element is
                            // created, from whether the tool sits in a ribbon group.
                            textElement.ShouldUseTypographicFormatString = tool.OwnerIsRibbonGroup;
						}
						else
						{
							textElement.Text = caption;
						}

						textElement.HotkeyPrefix = tool.HotkeyPrefix;

						// Only the width comes from measuring the caption; the height stays the
						// full remaining height.
						textElement.MultiLine = true;
					
						// Size the text element to fit the horizontal area.
						Rectangle textRect = rect;

						// measure the text
						Size size = tool.MeasureString( ref appearance, null, caption );

						// set the width
						textRect.Width = size.Width;

						// split the remaining area between the text
						// and the control. 
						rect.X		 = textRect.Right + 2;
						rect.Width	-= (textRect.Width + 2);

						textElement.Rect = textRect;
						this.ChildElements.Add( textElement );
					}
				}
			}
			
			if ( null != tool.Control )
			{
                // Use the contained control's size.
                Size controlSize = tool.Control.Size;

				if ( null == this.controlContainerElement )
				{
					this.controlContainerElement = new ControlContainerUIElement( this, tool, this.containedControl );
				}
				else
					this.controlContainerElement.InitializeElement( tool, this.containedControl );

				// With no owner yet, this tool takes the control; if it already owns it and the
				// toolbar is not being customized, the control is moved under this element's host.
				if ( null == tool.ToolWithContainedControl )
				{
					tool.SetToolWithContainedControl( true, this.Control as UltraToolbarsDockArea );
				}
				else if ( tool.ToolWithContainedControl == tool &&
					!this.ToolbarsManager.Customizing )
				{
					this.ToolbarsManager.ReparentControl( tool.Control, this.Control, tool.SharedProps.RootTool );
				}
                // Setting the ToolWithContainedControl to the underlying tool is not supported so we'll
                // set it back to the "real" tool.
                //
                else if (tool.ToolWithContainedControl != tool && tool.ToolWithContainedControl == tool.UnderlyingTool)
                {
                    tool.SetToolWithContainedControl(true, this.Control as UltraToolbarsDockArea);
                }

                // Resizing is skipped for vertical tools and while the toolbar is dragged, and
                // applies only to the instance that owns the control.
                if (!tool.IsVertical && tool.IsToolbarBeingDragged == false)
                {
                    ToolBase underlyingTool = tool.UnderlyingTool;
                    ControlContainerTool ccTool = underlyingTool as ControlContainerTool;

                    if (tool.ToolWithContainedControl == this.Tool &&
                        ccTool != null)
                    {
                        // If the tool was marked ResizePending or it springs to a different width,
                        // size the control to the element.
                        //
                        if (ccTool.ResizePending || underlyingTool.SpringResolved && controlSize.Width != rect.Width)
                        {
                            ccTool.ResizePending = false;

                            controlSize.Width = rect.Width;

                            if (tool.OwnerIsRibbonGroup)
                                controlSize.Height = rect.Height;

                            // The control is not resized while a designer host is loading, so
                            // sizes being loaded are not overwritten.
                            if ( this.ToolbarsManager.IsDesignMode == false || this.ToolbarsManager.DesignerHost == null || this.ToolbarsManager.DesignerHost.Loading == false )
                            {
                                ccTool.SetControlSize(controlSize);
                                
                                // restore the size
                                controlSize.Height = tool.Control.Height;
                            }
                        }
                    }
                }

                // If the control is smaller than the element height, adjust the location.
                //
                if (controlSize.Height < rect.Height)
                    rect.Y += (1 + rect.Height - controlSize.Height) / 2;

                this.controlContainerElement.Rect = rect;
				this.ChildElements.Add( this.controlContainerElement );
			}
            // display ControlNotSet when in design mode
            else if (this.ToolbarsManager.IsDesignMode )
            {
				TextUIElement textElement = new TextUIElement( this, SR.GetString("ControlNotSet") );

				textElement.Rect = rect;
                this.ChildElements.Add(textElement);
            }
		}
			#endregion //PositionChildElements

            #region IProvideToolElementResizeInfo Members

        /// <summary>
        /// Height can be resized only on vertical tools and width only on horizontal ones, and both
        /// need CanSetToolWidth.
        /// </summary>
        bool IProvideToolElementResizeInfo.CanResizeHeight
            {
            get 
                { 
                if ( !this.Tool.IsVertical )
                    return false;

                if (!this.Tool.CanSetToolWidth)
                    return false;

                return true; 
                }
            }

        bool IProvideToolElementResizeInfo.CanResizeWidth
                {
            get 
            { 
                if ( this.Tool.IsVertical )
                    return false;

                if (!this.Tool.CanSetToolWidth)
                    return false;

                return true; 
            }
        }

        #endregion

        #region ToolImageUIElement
        /// <summary>
        /// A separate type so ExtractExistingElement in PositionChildElements finds only the tool's
        /// image element and no other ImageUIElement.
        /// </summary>
        internal class ToolImageUIElement : ImageUIElement
		{
			internal ToolImageUIElement( UIElement parent, System.Drawing.Image image ) : base( parent, image )
			{
			}
		}
        #endregion //ToolImageUIElement
        #endregion
    }
}
