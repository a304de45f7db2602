#region Using directives

using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region ButtonTool Class

	/// <summary>
	/// Represents a tool that can be clicked to perform an action.
	/// </summary>
	/// 
	[Serializable()]
	[TypeConverter( typeof(Infragistics.Win.UltraWinToolbars.ButtonTool.ButtonToolConverter) )]
	public class ButtonTool 
		: ToolBase,
			ISerializable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ButtonTool"/> class.
		/// </summary>
		/// <param name="key">Key that can be used to identify the tool.</param>
		public ButtonTool( string key ) : base( key )
		{
		}

		#endregion // Constructors

		#region Protected/Private Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ButtonTool"/> class.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> instance.</param>
		/// <param name="context"><see cref="StreamingContext"/> instance.</param>
		protected ButtonTool( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
		#endregion //Protected/Private Constructors

		#region ISerializable Implementation

		/// <summary>
		/// Gets the object
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> instance.</param>
		/// <param name="context"><see cref="StreamingContext"/> instance.</param>
		[SecurityPermissionAttribute( SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The explicit interface implementation just forwards to the base class's
			// GetObjectData. This class adds no serialized state of its own, matching the empty
			// deserialization constructor.
			this.GetObjectData( info, context );
		}
		#endregion // ISerializable Implementation

		#region Internal Methods

		#region CalculateLogicalSize...
		internal static Size CalculateLogicalSizeOfToolInstanceHelper( ToolBase tool )
		{
			// A tool owned directly by the toolbars manager is not laid out on a toolbar. Its
			// height is always the default height, and when it shows text its width is the text
			// width alone, with no borders or padding.
			if ( tool.OwnerIsToolbarsManager )
			{
				// Special case when the tool is added directly to the toolbars manager. In this case we'll always
				// show it at its default size because the tool that draws it will show as much of it as possible.
				//
				Size btnSize = tool.DefaultSize;

				if ( tool.InstanceDisplaysText )
				{
					Size textSize = tool.GetTextSize();
					btnSize.Width = textSize.Width;
				}

				return btnSize;
			}

			bool instanceDisplaysImage = tool.InstanceDisplaysImage;
			Size imageSize = instanceDisplaysImage ? tool.ImageSizeResolved : Size.Empty;
			Size textSizeResolved = tool.InstanceDisplaysText ? tool.GetTextSize() : Size.Empty;

			// On a vertical toolbar the image is drawn rotated, so its width and height are
			// swapped before sizing. Text size is not swapped here.
			if ( instanceDisplaysImage && tool.IsVertical )
			{
				int t = imageSize.Height;
				imageSize.Height = imageSize.Width;
				imageSize.Width = t;
			}

			// A normal-size ribbon tool with both caption and image can still resolve to no image
			// through its appearance. In that case the image width is dropped so the button does
			// not leave an empty gap. The image height is kept, so the row height stays the same.
			if ( tool.OwnerIsRibbonGroup &&
				!textSizeResolved.IsEmpty &&
				!imageSize.IsEmpty &&
				ToolBase.RibbonToolSizeInfo.Normal.Equals( tool.CurrentToolSizeInfo ) )
			{
				AppearanceData data = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.Image;

				// Only the Image flag is requested, so just the image property is resolved into
				// data.
				tool.ResolveAppearance( false, ref data, ref flags, false, false );

				if ( data.Image == null )
				{
					// No image will be shown, so don't reserve its width.
					imageSize.Width = 0;
				}
			}

			// ToolbarsManagerInControl is dereferenced here without a null check, so this path
			// expects the tool to belong to a manager.
			return CalculateLogicalSizeOfToolInstanceHelper(
				imageSize, textSizeResolved, tool.CaptionPlacement, tool.DefaultSize, tool.ButtonStyle, tool.ToolbarsManagerInControl.ShouldToolImagesReserveShadowSpace );
		}			
		#endregion CalculateLogicalSize.

		#region CalculateLogicalSizeOfToolInstanceHelper

		/// <summary>
		/// Converts image and caption sizes into an outer button size. Along the axis where image
		/// and text sit side by side their extents add up; across it the larger one wins. The
		/// default size is a floor in both directions, and border widths plus a small padding are
		/// always added. For example, a 16x16 image with 40x13 text placed RightOfImage, a 23x22
		/// default, one-pixel borders and shadow reservation gives width max(23, 56) + 2 + 5 + 2 =
		/// 65 and height max(22, 16) + 4 + 2 + 2 = 30.
		/// </summary>
		internal static Size CalculateLogicalSizeOfToolInstanceHelper( Size imageSize, Size textSize, TextPlacement captionPlacement, Size defaultSize, UIElementButtonStyle buttonStyle, bool reserveImageShadowSpace )
		{
			// Two extra pixels are reserved only next to an image, so that a drop shadow drawn
			// under it is not clipped.
			int imageShadowSizeReservation = reserveImageShadowSpace ? 2 : 0;

			// Borders are measured for the Normal state with all sides, so the logical size does
			// not change as the button is hovered or pressed.
			UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths( buttonStyle, UIElementButtonState.Normal, Border3DSide.All, null, true );


			int btnWidth = 0;
			// With the caption beside the image, widths add. The extra padding depends on which
			// parts are present: 4 for image only, 2 for text only, 5 for both, with the shadow
			// space added whenever an image is present. When both widths are zero, only the
			// borders are added to the default width.
			if ( captionPlacement == TextPlacement.LeftOfImage || captionPlacement == TextPlacement.RightOfImage )
			{
				btnWidth = Math.Max( defaultSize.Width, imageSize.Width + textSize.Width ) + borderWidths.Left + borderWidths.Right;

				// to add some space between the image and text
				if ( imageSize.Width > 0 && textSize.Width == 0 )
					btnWidth += 4 + imageShadowSizeReservation;
				else if ( imageSize.Width == 0 && textSize.Width > 0 )
					btnWidth += 2;
				else if ( imageSize.Width > 0 && textSize.Width > 0 )
					btnWidth += 5 + imageShadowSizeReservation;
			}
			else
			{
				// With the caption above or below the image, only the wider part counts. When
				// image and text widths are equal, the text branch is taken, so only 2 pixels of
				// padding are added and no shadow space.
				if ( imageSize.Width > textSize.Width )
				{
					btnWidth = Math.Max( defaultSize.Width, imageSize.Width ) + 4 + imageShadowSizeReservation;
				}
				else
				{
					btnWidth = Math.Max( defaultSize.Width, textSize.Width ) + 2;
				}

				// add the space for the border widths
				btnWidth += borderWidths.Left + borderWidths.Right;
			}

			int btnHeight = 0;
			// Mirrors the width logic: heights add only when the caption is above or below the
			// image. Otherwise the taller part decides, and the text branch wins a tie.
			if ( captionPlacement == TextPlacement.AboveImage || captionPlacement == TextPlacement.BelowImage )
			{
				btnHeight = Math.Max( defaultSize.Height, imageSize.Height + textSize.Height ) + borderWidths.Top + borderWidths.Bottom;

				// to add some space between the image and text
				if ( imageSize.Height > 0 && textSize.Height == 0 )
					btnHeight += 4 + imageShadowSizeReservation;
				else if ( imageSize.Height == 0 && textSize.Height > 0 )
					btnHeight += 2;
				else if ( imageSize.Height > 0 && textSize.Height > 0 )
					btnHeight += 5 + imageShadowSizeReservation;
			}
			else
			{
				if ( imageSize.Height > textSize.Height )
				{
					btnHeight = Math.Max( defaultSize.Height, imageSize.Height ) + 4 + imageShadowSizeReservation;
				}
				else
				{
					btnHeight = Math.Max( defaultSize.Height, textSize.Height ) + 2;
				}

				// add the space for the border widths
				btnHeight += borderWidths.Top + borderWidths.Bottom;
			}


			return new Size( btnWidth, btnHeight );
		}		
		#endregion CalculateLogicalSizeOfToolInstanceHelper.

		#region CalculateLogicalSizeOfToolInstance

		/// <summary>
		/// Calculates the size of this tool instance.
		/// </summary>
		/// <returns>The calculated size.</returns>
		protected internal override Size CalculateLogicalSizeOfToolInstance()
		{
			return ButtonTool.CalculateLogicalSizeOfToolInstanceHelper( this );
		}

		#endregion //CalculateLogicalSizeOfToolInstance

		/// <summary>
		/// Returns the default button style to use for the specified toolbars manager style.
		/// </summary>
		/// <param name="style">Toolbars manager's <see cref="StyleResolved"/>.</param>
		internal static UIElementButtonStyle GetDefaultButtonStyle(ToolbarStyle style)
		{
			// Maps each toolbar style to its matching button style. Any style not listed,
			// including the default, falls back to PopupSoftBorderless.
			if (style == ToolbarStyle.OfficeXP)
				return UIElementButtonStyle.OfficeXPToolbarButton;
			if (style == ToolbarStyle.Office2003)
				return UIElementButtonStyle.Office2003ToolbarButton;
			if (style == ToolbarStyle.VisualStudio2005)
				return UIElementButtonStyle.VisualStudio2005Button;
			if (style == ToolbarStyle.Office2007)
				return UIElementButtonStyle.Office2007RibbonButton;
			if (style == ToolbarStyle.WindowsVista)
				return UIElementButtonStyle.WindowsVistaToolbarButton;
			if (style == ToolbarStyle.ScenicRibbon)
				return UIElementButtonStyle.ScenicRibbonButton;
			if (style == ToolbarStyle.Office2010)
				return UIElementButtonStyle.Office2010Button;
			if (style == ToolbarStyle.Office2013)
				return UIElementButtonStyle.Office2013Button;
			return UIElementButtonStyle.PopupSoftBorderless;
		}

		#endregion //Internal Methods

		#region Properties

		#region Public Properties

		#region AccessibleState

		/// <summary>
		/// Gets the accessible state of the tool.
		/// </summary>
		protected internal override System.Windows.Forms.AccessibleStates AccessibleState
		{
			get
			{
				AccessibleStates retValue = base.AccessibleState;
				// The tool can take focus only when it is both visible and enabled. Otherwise the
				// base state is returned unchanged.
				if (this.VisibleResolved && this.EnabledResolved)
					retValue |= AccessibleStates.Focusable;
				return retValue;
			}
		}
		#endregion AccessibleState

		#region ButtonStyle

		/// <summary>
		/// Specifies the style of the tool.
		/// </summary>
		internal override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// When a manager is present its resolved style always overrides the button style
				// of the base class.
				UltraToolbarsManager toolbarsManager = this.ToolbarsManagerInControl;
				if ( toolbarsManager != null )
				{
					ToolbarStyle style = toolbarsManager.StyleResolved;

					return ButtonTool.GetDefaultButtonStyle(style);
				}
				
				// Otherwise, just return the base class's value.
				//
				return base.ButtonStyle;
			}
		}
		#endregion ButtonStyle

		#region CanSetDisplayStyle

		/// <summary>
		/// Returns true if is OK to set the 'DisplayStyle' property otherwise
		/// returns false.
		/// </summary>
		[ Browsable(false)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		protected internal override bool CanSetDisplayStyle
		{
			// A button tool always allows its display style to be set.
			get { return true; }
		}
		#endregion CanSetDisplayStyle

		#endregion Public Properties

		#endregion Properties

		#region Methods

		#region Public Methods

		#region Clone
		/// <summary>
		/// See <see cref="IDragSource.Clone"/> for more information.
		/// </summary>
		/// <param name="cloneNewInstance">If specified the source tool will clone a new instance of itself
		/// vs. this tool instance</param>
		/// <returns>The clone of the tool.</returns>
		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			// The clone keeps the same key. InitializeFrom copies the rest, with cloneNewInstance
			// passed through.
			ButtonTool newTool = new ButtonTool(this.Key);

			newTool.InitializeFrom( this, cloneNewInstance );

			return newTool;
		}
		#endregion //Clone

		#region DefaultAccessibleRole

		/// <summary>
		/// The default accessible role.
		/// </summary>
		protected override System.Windows.Forms.AccessibleRole DefaultAccessibleRole
		{
			get
			{
				// Inside a menu or the application menu area the tool is announced as a menu item.
				// Everywhere else it is a push button.
				if ( this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea )
					return System.Windows.Forms.AccessibleRole.MenuItem;
				
				return System.Windows.Forms.AccessibleRole.PushButton;
			}
		}
		#endregion //DefaultAccessibleRole

		#region DefaultAction
		/// <summary>
		/// The default action for the tool.
		/// </summary>
		protected override string DefaultAction
		{
			get
			{
				// A disabled tool reports no default action, and DoDefaultAction below does
				// nothing for it either.
				if ( !this.EnabledResolved )
					return null;

				if ( this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea )
					return SR.GetString("DefaultAction_Item_On_Menu");

                return SR.GetString("DefaultAction_ButtonTool_On_Toolbar");
            }
		}
		#endregion //DefaultAction

		#region DoDefaultAction

		/// <summary>
		/// Performs the default action.
		/// </summary>
		protected override void DoDefaultAction()
		{
			if ( !this.EnabledResolved )
				return;

			// The default action goes through the same path as the tool's shortcut key.
			this.OnShortcutKeyPressed();
		}
		#endregion //DoDefaultAction

		#region GetImageRect

		/// <summary>
		/// Returns the bounds of the tool's image
		/// </summary>
		/// <returns>
		/// The bounds of the tool's image in the coordinate system of the client window
		/// </returns>
		protected internal override System.Drawing.Rectangle GetImageRect()
		{
			// The element of the displayed instance is used, which can differ from this tool's own
			// instance.
			ButtonToolUIElement element = this.ToolBeingDisplayed.UIElement
                as ButtonToolUIElement;

            if ( element != null )
			{
				// make sure the element is updated
				//
				element.VerifyChildElements();

				// An element without an image has no image rect to report, so the base
				// implementation decides.
				if ( element.Image != null )
				{
					return element.Control.RectangleToScreen( element.ImageAndTextElement.ImageElement.Rect );
				}
			}
			return base.GetImageRect();
		}
		#endregion //GetImageRect

		#region GetRibbonToolUIElement
		/// <summary>
		/// Asks the tool for a ui element used to display it.
		/// </summary>
		/// <param name="tool">The tool bein displayed.</param>
		/// <param name="parentElement">The parent element used to display this ui element.</param>
		/// <param name="previousElement">The previous sibling of the returned element.</param>
		/// <param name="drawAsActive">A boolean indicating whether the tool is being drawn as active.</param>
		/// <param name="drawAsPressed">A boolean indicating whether the tool is being drawn as pressed.</param>
		/// <returns>A ui element used to display this tool or any of its sub tools or null.</returns>
        protected internal override UIElement GetRibbonToolUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
            // We will draw the same way for both.
            //
            return this.GetToolUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
        }
        #endregion //GetRibbonToolUIElement

        #region GetRibbonToolUIElementType

        /// <summary>
        /// Gets the object type of the ribbon tool ui element.
        /// </summary>
        protected internal override System.Type GetRibbonToolUIElementType()
		{
			return typeof( ButtonToolUIElement );
		}
		#endregion //GetRibbonToolUIElementType

		#region GetToolbarUIElement
		/// <summary>
		/// Asks the tool for a ui element used to display it.
		/// </summary>
		/// <param name="tool">The tool bein displayed.</param>
		/// <param name="parentElement">The parent element used to display this ui element.</param>
		/// <param name="previousElement">The previous sibling of the returned element.</param>
		/// <param name="drawAsActive">A boolean indicating whether the tool is being drawn as active.</param>
        /// <param name="drawAsPressed">A boolean indicating whether the tool is being drawn as pressed.</param>
        /// <returns>A ui element used to display this tool or any of its sub tools or null.</returns>
        protected internal override UIElement GetToolbarUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
			UltraToolbarBase toolBarBase = this.OwningToolbarInternal;

			// Toolbar elements can only be created for a tool that has an owning toolbar.
			if ( toolBarBase == null )
				throw new InvalidOperationException( SR.GetString( "LE_V2_Exception_1" ) );

			return this.GetToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
		}

		private UIElement GetToolUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			return this.GetToolbarButtonUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
		}

		/// <summary>
		/// Gets the object type of the toolbar ui element.
		/// </summary>
		protected internal override System.Type GetToolbarUIElementType()
		{
			return typeof( ButtonToolUIElement );
		}

		#endregion //GetToolbarUIElement

		#region InitializeFrom

		/// <summary>
		/// Initializes the tool from another tool.
		/// </summary>
		/// <param name="sourceTool">The tool to use as the source.</param>
		/// <param name="cloneNewInstance">Clone a new instance.</param>
		protected internal override void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance )
		{
			base.InitializeFrom( sourceTool, cloneNewInstance );
		}
		#endregion //InitializeFrom

		#region IsVisibleOnRibbonGroup

		/// <summary>
		/// Property overriden by derived tool classes in order to provide a means
		/// to control whether the tool is visibile on ribbons.
		/// </summary>
		protected internal override bool IsVisibleOnRibbonGroup
		{
			// Button tools can always be placed on ribbon groups.
			get { return true; }
		}
		#endregion //IsVisibleOnRibbonGroup

        #region OnEnterKeyPressed

        /// <summary>
        /// Method (or the Enter key handler thereof) that decides if the tool
        /// implements it's own specialized processing of the Enter key, or if
        /// it should invoke common behavior useful for a non-dockable and non-
        /// dropdown tool. Other tools may chose not to implement a pressing of
        /// the Enter key or may require that it be pressed while they have some
        /// focus, etc. This is why this method whose return value determines if
        /// the EventArgs is canceled is helpful.
        /// </summary>
        /// <returns>
        /// If true is returned, marking it as cancel and the 
        /// application level key processing ceases for that tool.
        /// </returns>
        protected internal override bool OnEnterKeyPressed()
        {
            // Enter always clicks the button and returns true, which cancels any further
            // application-level handling of the key.
            this.OnToolClick();
            return true;
        }
        #endregion //OnEnterKeyPressed

        #region UIRoleOnRibbonGroups
        /// <summary>
        /// Returns the style role that determines certain UI related aspects,
        /// such as the appearance and effect, of a component or element when hosted
        /// in a ribbon group. 
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups
        {
            get
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManagerInControl;
                // Without a manager there is no style source, so no ribbon role is returned.
                if (toolbarsManager == null)
                    return null;

                return StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.RibbonGroupItemButton);
            }
        }
        #endregion //UIRoleOnRibbonGroups

        #region UIRoleOnToolbars
        /// <summary>
        /// Returns the style role that determines certain UI related aspects,
        /// such as the appearance and effect, of a component or element when hosted
        /// in a toolbar. 
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
        {
            get
            {
                StyleUtils.Role role;

                // A tool on a task pane toolbar takes the navigation role first, so the vertical
                // role applies only to other toolbars.
                if (this.OwnerIsToolbarInternal &&
                    this.OwningToolbarInternal.OwningTaskPaneToolbar != null)
                {
                    role = StyleUtils.Role.ToolbarItemTaskPaneNavigation;
                }
                else if (this.IsVertical)
                    role = StyleUtils.Role.ToolbarItemButtonVertical;
                else
                    role = StyleUtils.Role.ToolbarItemButton;

                // ToolbarsManagerInControl may be null here; StyleUtils.GetRole receives it as is.
                return StyleUtils.GetRole(this.ToolbarsManagerInControl, role);
            }
        }
        #endregion //UIRoleOnToolbars

        #region UIRoleOnMenus
        /// <summary>
        /// Returns the style role that determines certain UI related aspects,
        /// such as the appearance and effect, of a component or element when hosted
        /// in a menu. 
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
        {
            get
            {
                return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemButton);
            }
        }
        #endregion //UIRoleOnMenus

        #region GetImageArea

        /// <summary>
        /// Returns the area in the tool where the image is drawn if it is
        /// displayed.
        /// </summary>
        /// <returns>The area in this item where the image is drawn or empty rectangle.</returns>
        protected internal override Rectangle GetImageArea()
        {
            ButtonToolUIElement buttonToolUI = this.ToolBeingDisplayed.UIElement as ButtonToolUIElement;
            if (buttonToolUI == null || buttonToolUI.Image == null)
                return Rectangle.Empty;
            // This rect is in the element's control coordinates. GetImageRect returns the same
            // rect converted to screen coordinates.
            return buttonToolUI.ImageAndTextElement.ImageElement.Rect;
        }
        #endregion //GetImageArea

        #region GetTextArea

        /// <summary>
        /// Returns the area in the tool where the text is drawn if it is
        /// displayed.
        /// </summary>
        /// <returns>The area in this item where the text is drawn or empty rectangle.</returns>
        protected internal override Rectangle GetTextArea()
        {
            ToolBase tool = this.ToolBeingDisplayed;
            ButtonToolUIElement buttonToolUI = tool.UIElement as ButtonToolUIElement;
            if (buttonToolUI == null)
                return Rectangle.Empty;

            if (tool.IsLargeRibbonTool)
            {
                Size textSize = Size.Empty;
                Point textOrigin = Point.Empty;
                foreach (UIElement child in buttonToolUI.ChildElements)
                {
                    // The exact type is compared, so subclasses of TextUIElement are not counted.
                    // Large ribbon tools can split the caption across several text elements. Their
                    // widths and heights are summed, and the location of the first one with a
                    // non-empty origin is used.
                    if (child.GetType() == typeof(TextUIElement))
                    {
                        if (textOrigin.IsEmpty)
                            textOrigin = child.Rect.Location;
                        textSize.Width += child.Rect.Width;
                        textSize.Height += child.Rect.Height;
                    }
                }
                return new Rectangle(textOrigin, textSize);
            }

            // For all other layouts the single text element inside the image-and-text element
            // gives the area.
            return buttonToolUI.ImageAndTextElement.TextElement.Rect;
        }
        #endregion //GetTextArea

        #region CreateAccessibilityInstance

        /// <summary>
        /// Creates a new UI automation provider stub for the tool.
        /// </summary>
        /// <returns>A new provider stub instance.</returns>
        protected override ToolBase.ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            return new ButtonToolUiaProviderStub(this);
        }
        #endregion //CreateAccessibilityInstance

        #endregion Properties

        #endregion // Methods

        #region ButtonToolConverter

        /// <summary>
        /// The converter for the ButtonTool.
        /// </summary>
        public class ButtonToolConverter : ExpandableObjectConverter
        {
			#region CanConvertTo

			/// <summary>
			/// Overriden. Returns whether this converter can convert the object to the specified type, using the specified context.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				if ( destinationType == typeof( InstanceDescriptor ) )
					return true;

				return base.CanConvertTo (context, destinationType);
			} 
			#endregion //CanConvertTo

			#region ConvertTo

			/// <summary>
			/// Overriden. Actually performs the conversion.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="culture">An optional <see cref="CultureInfo"/> object. If not supplied, the current culture is assumed.</param>
			/// <param name="value">The object to convert.</param>
			/// <param name="destinationType">The type to convert the object to.</param>
			/// <returns>The converted object.</returns>
			public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
			{
				if ( destinationType == typeof( InstanceDescriptor ) )
				{
					// This looks up the public constructor that takes a string. It must stay in
					// step with the ButtonTool(string) constructor, or the lookup returns null.
					ConstructorInfo ci = typeof( ButtonTool ).GetConstructor ( new Type[] { typeof(string) } );
					ButtonTool btnTool = (ButtonTool)value;

					// The descriptor is marked incomplete (false). Designer code generation emits
					// the string-key constructor call and then writes the remaining properties as
					// separate statements. The key is passed through SerializationToString before
					// it is stored in the generated code.
					return new InstanceDescriptor( ci, new object[] {  SerializationUtility.SerializationToString( btnTool.Key ) }, false );
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
			#endregion //ConvertTo
		}

		#endregion //ButtonToolConverter

        public class ButtonToolUiaProviderStub : ToolBaseUiaProviderStub
        {
            #region Constructor
            internal ButtonToolUiaProviderStub(ButtonTool tool) : base(tool) { }
            #endregion //Constructor

            #region Overrides

            /// <summary>
            /// The automation control type is always Button, even when the accessible role above is
            /// MenuItem.
            /// </summary>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Button;
            }

            #endregion //Overrides
        }
    }
	#endregion //ButtonTool Class
}
