using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// PopupMenuResizeHandleUIElement
	/// </summary>
	public class PopupMenuResizeHandleUIElement : DropDownResizeHandleUIElement
	{
        #region Constructor

        /// <summary>
        /// The popup control is stored as the primary context; the PopupControl and ToolbarsManager
        /// properties read it back from there, so every theme lookup depends on this assignment.
        /// </summary>
        internal PopupMenuResizeHandleUIElement(UIElement parent, PopupControlBase popupControl)
			: base(parent)		
		{
            this.PrimaryContext = popupControl;
		}

		#endregion //Constructor

		#region BorderSides/Style Overrides
		/// <summary>
		/// Read-only. Indicates the sides of the element that should get borders drawn. (read-only)
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return Border3DSide.Top;
			}
		}

		/// <summary>
		/// Returns a value from the <see cref="UIElementBorderStyle"/> enumeration indicating the type of border that should be drawn around the element. (Overrides UIElement)
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.Solid;
			}
		}
		
		#endregion //BorderSides/Style Overrides

		#region CanStartAdjustment
		/// <summary>
		/// Determines if mouse handling should be initiated when the left mouse button is pressed. (Overrides <see cref="DropDownResizeHandleUIElement.CanStartAdjustment"/>)
		/// </summary>
		/// <param name="e">Mouse event parameters associated with the MouseDown</param>
		/// <returns>True if the left mouse button is pressed.</returns>
		protected override bool CanStartAdjustment(System.Windows.Forms.MouseEventArgs e)
		{
			// If we're in edit mode of a tool then see if we can leave it. If so 
			// we want to start the resize.
			//
			ControlUIElementBase ec = this.ControlElement;

			if (ec != null)
			{
				// The cast has no null check, so this path assumes the owning control of a popup
				// menu is always an UltraToolbarsManager.
				UltraToolbarsManager tbm = ec.UltraControl as UltraToolbarsManager;

				// A tool that is still in edit mode and refuses to leave it blocks the resize, so
				// a pending edit is never abandoned by dragging the grip.
				if (tbm.IsInEditMode && false == tbm.ExitEditMode())
					return false;
			}

			// Only after any edit mode has been left does the base class apply its own checks,
			// such as which mouse button was pressed.
			return base.CanStartAdjustment (e);
		}
		#endregion //CanStartAdjustment

		#region GetAdjustableCursor
		/// <summary>
		/// Determines if mouse down should initiate mouse adjustment handling
		/// </summary>
		/// <param name="point">Mouse position</param>
		/// <returns>Cursor to display (may be null)</returns>
		public override System.Windows.Forms.Cursor GetAdjustableCursor(Point point)
		{
			// No resize cursor is offered while the toolbars are being customized, so the grip
			// cannot be dragged during customization.
			if (ToolbarsManager.Customizing)
				return null;

			return base.GetAdjustableCursor (point);
		}
		#endregion //GetAdjustableCursor

		#region GrabHandle Colors

		/// <summary>
		/// Gets the color of the dark square in the grab handle.
		/// </summary>
		protected override Color GrabHandleDarkColor
		{
			get
			{
				// The theme is read through the popup control; with no manager, the Office 2007
				// table below is used as the default.
				UltraToolbarsManager tbm = this.ToolbarsManager;

				if (tbm != null)
				{
					ToolbarStyle style = tbm.StyleResolved;

					// Scenic and the 2010/2013 styles use fixed colours here, and every other
					// style falls through to the Office 2007 colour table.
					switch (style)
					{
						case ToolbarStyle.ScenicRibbonStyle:
							return Color.FromArgb(128, 135, 145);
						case ToolbarStyle.Office2010:
						case ToolbarStyle.Office2013:
							return Color.FromArgb(27, 27, 27);
					}
				}

				return Office2007ColorTable.Colors.DropdownResizeGrabHandleDarkSquare;
			}
		}

		/// <summary>
		/// Gets the color of the light square in the grab handle.
		/// </summary>
		protected override Color GrabHandleLightColor
		{
			get
			{
				// The light square follows the same style switch as the dark square, so the two
				// should be changed together to keep the pair matched.
				UltraToolbarsManager tbm = this.ToolbarsManager;

				if (tbm != null)
				{
					ToolbarStyle style = tbm.StyleResolved;

					switch (style)
					{
						case ToolbarStyle.ScenicRibbonStyle:
							return Color.White;
						case ToolbarStyle.Office2010:
						case ToolbarStyle.Office2013:
							return Color.FromArgb(89, 89, 89);
					}
				}

				return Office2007ColorTable.Colors.DropdownResizeGrabHandleLightSquare;
			}
		}
		#endregion //GrabHandle Colors

		#region InitAppearance

		/// <summary>
		/// Determines the settings to be used to draw the element
		/// </summary>
		/// <param name="appearance">The structure to be initialized</param>
		/// <param name="requestedProps">Indicates which properties should be overridden</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager tbm = this.ToolbarsManager;

			// Without a toolbars manager there is neither a role nor a theme to resolve, so the
			// request is returned with every flag still set and nothing goes to the base class.
			if (tbm == null)
				return;

			// The resolution order decides whether the application style role is applied before or
			// after the control's own appearance settings; this element has none, so either way it
			// goes before the theme colours below, and any property it resolves clears its flag,
			// which the theme cases then skip.
			Infragistics.Win.AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder( tbm );

			if (order.UseStyleBefore)
				this.UIRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			if (order.UseStyleAfter)
				this.UIRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			ToolbarStyle style = tbm.StyleResolved;

			// Each theme case sets only the properties still requested and clears each flag it
			// fills, so the base class only sees what is left; styles with no case here leave
			// every request to the base class.
			switch (style)
			{
				#region Office2007
				// Office 2007 draws the grip as a vertical gradient from the light colour to the
				// dark one with its own border colour, as do the other three theme cases below.
				case ToolbarStyle.Office2007:

					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryResizeHandleGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Office2007ColorTable.Colors.PopupGalleryResizeHandleGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryResizeHandleBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
					break;
				#endregion //Office2007

				#region ScenicRibbonStyle
				case ToolbarStyle.ScenicRibbonStyle:

					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryResizeHandleGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupGalleryResizeHandleGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryResizeHandleBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
					break;
				#endregion //ScenicRibbonStyle

				#region Office2010
				case ToolbarStyle.Office2010:

					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryResizeHandleGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Office2010ColorTable.Colors.PopupGalleryResizeHandleGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryResizeHandleBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
					break;
				#endregion //Office2010

				#region Office2013
				case ToolbarStyle.Office2013:

					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryResizeHandleGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Office2013ColorTable.Colors.PopupGalleryResizeHandleGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2013ColorTable.Colors.PopupGalleryResizeHandleBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
					break;
				#endregion //Office2013
			}

			// Called last so that whatever the role and the theme left unresolved still gets the
			// default settings.
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion //InitAppearance

		#region UIRole

		/// <summary>
		/// Returns the <see cref="UIRole"/> which is used to resolve appearance, borders and more for the <see cref="UIElement"/> instance.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The role is looked up through the toolbars manager, so it follows the manager
				// that owns this popup.
				return StyleUtils.GetRole( this.ToolbarsManager, StyleUtils.Role.PopupMenuResizeHandle );
			}
		}
		#endregion //UIRole

		#region PopupMenuResizeHandleUIElement

		/// <summary>
		/// Returns the popup displayed by the base owning menu tool or toolbar.
		/// </summary>
		internal PopupControlBase PopupControl
		{
			get
			{
				return this.PrimaryContext as PopupControlBase;
			}
		}

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager"/>
		/// </summary>
		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// No null check on the popup control, so reading this property assumes the element
				// was built with a non-null popup control.
				return this.PopupControl.ToolbarsManager;
			}
		}
		#endregion //PopupMenuResizeHandleUIElement
	}
}
