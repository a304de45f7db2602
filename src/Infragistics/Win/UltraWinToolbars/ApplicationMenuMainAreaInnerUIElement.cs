using System.Drawing;
using System.Windows.Forms;

#region Using directives

using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;
using System.Drawing.Design;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuMainAreaInnerUIElement class

	/// <summary>
	/// Element used to represent the area within the main application menu that is not the header.
	/// </summary>
	public class ApplicationMenuMainAreaInnerUIElement : UIElement
	{
		#region Constructor
		
		/// <summary>
		/// The menu is stored as primary context so ApplicationMenu can return it directly instead
		/// of searching the context chain.
		/// </summary>
		internal ApplicationMenuMainAreaInnerUIElement(UIElement parent, ApplicationMenu applicationMenu)
			: base(parent)
		{
			this.PrimaryContext = applicationMenu;
		}
		#endregion //Constructor
	
		#region BorderStyle

		/// <summary>
		/// Specifies whether we will show borders and how they should render within the display area
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Fluent is the default when no application menu is attached, giving the
				// two-colour border.
				RibbonStyle resolvedStyle = RibbonStyle.Fluent;
				ApplicationMenu appMenu = this.ApplicationMenu;

				if (null != appMenu)
					resolvedStyle = appMenu.Ribbon.Style;

				switch (resolvedStyle)
				{
					default:
					case RibbonStyle.Fluent:
						return UIElementBorderStyle.TwoColor;

					case RibbonStyle.Office2010:
					case RibbonStyle.Office2013:
					case RibbonStyle.Scenic:
						return UIElementBorderStyle.None;
				}
			}
		}
		#endregion //BorderStyle

		#region InitAppearance
		
		/// <summary>
		/// Initializes the appearance
		/// </summary>
		/// <param name="appearance">The appearance instance which is to be initialized</param>
		/// <param name="requestedProps">The flags identifying which properties are to be initialized</param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{

			// Color the border a little bit more gray than the body
			if ((requestedProps & Infragistics.Win.AppearancePropFlags.BorderColor) != 0)
			{
				// BorderColor takes the second border colour and BorderColor2 the first; both
				// colours only show with the TwoColor style used by Fluent.
				appearance.BorderColor = Office2007ColorTable.Colors.ApplicationMenuMainAreaBorderColor2;
				requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BorderColor);
			}

			if ((requestedProps & Infragistics.Win.AppearancePropFlags.BorderColor2) != 0)
			{
				appearance.BorderColor2 = Office2007ColorTable.Colors.ApplicationMenuMainAreaBorderColor;
				requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BorderColor2);
			}

			// continue with initializing the appearance from the appearances collection
			base.InitAppearance(ref appearance, ref requestedProps);
		}
		#endregion //InitAppearance
	
		#region PositionChildElements
		
		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// recreate the child elements collection every time
			this.ChildElements.Clear();

			// get the area within the borders of this element for our own use
			Rectangle rectMenus = this.RectInsideBorders;

			// get the left tool area and create a left tool area ui element
			ApplicationMenuLeftAreaUIElement leftAreaElem = (ApplicationMenuLeftAreaUIElement)this.ApplicationMenu.ToolAreaLeft.GetUIElement(this);
			

			// set its parent
			leftAreaElem.SetParentInternal(this);

			// first get the preferred size of the tool area
			Size toolAreaSize = this.ApplicationMenu.ToolAreaLeft.CalculateRequiredSize();

			// The element takes up the leftmost portion, so we need to
			// subtract the width off the entire rect.
			Rectangle leftRect = new Rectangle(rectMenus.Location, new Size(toolAreaSize.Width, rectMenus.Height));

			// Now decrease the rect used to compute the rect of the 
			// right hand area by the width of the left area element.
			rectMenus.X += leftRect.Width;
			rectMenus.Width -= leftRect.Width;

			// set the left element's rect to the area within the borders remaining with the size based on its preferred size
			leftAreaElem.Rect = leftRect;

			// add this element to the child element collection
			this.ChildElements.Add(leftAreaElem);


			// get the right ui element
			//
			ApplicationMenuRightAreaUIElement rightAreaElem = (ApplicationMenuRightAreaUIElement)this.ApplicationMenu.ToolAreaRight.GetUIElement(this);

			// set its parent
			rightAreaElem.SetParentInternal(this);

			// The element takes up the rightmost portion, the remaining
			// portion of the rect
			rightAreaElem.Rect = rectMenus;

			// add this element to the child element collection
			this.ChildElements.Add(rightAreaElem);
		}
		#endregion //PositionChildElements

		#region ApplicationMenu (Infragistics Source Cleanup)

		/// <summary>
		/// Returns the <see cref="ApplicationMenu"/> instance associated with this element.
		/// </summary>
		public ApplicationMenu ApplicationMenu
		{
			get
			{
				return PrimaryContext as ApplicationMenu;
			}
		}
		#endregion //ApplicationMenu
	}
	#endregion //ApplicationMenuMainAreaInnerUIElement class
}
