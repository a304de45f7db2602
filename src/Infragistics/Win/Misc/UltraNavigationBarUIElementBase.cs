using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc.UltraWinNavigationBar;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Base element class for specifying custom UIElement instances within and around an Ultra WinNavigatorBar control.
	/// </summary>
	/// <remarks>
	/// <p class="body">This object is the base class of all elements within and around an Ultra WinNavigatorBar control. The elements that are created for WingNavigatorBar controls are based on this class and can be displayed within the control, in addition you can create custom elements and derive them from this class to manage style and behaviors yourself.</p>
	/// <p class="body">Elements created with this class are not directly used anywhere, instead they are often used by third-party component vendors for hosting in a WinNavigatorBar control. When hosting in a WinNavigatorBar control, elements override the virtual methods that are provided to express custom characteristics and override the behavior of the element.</p>
	/// </remarks>
	public abstract class NavigationBarUIElementBase : UIElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NavigationBarUIElementBase"/> class.
		/// </summary>
		/// <param name="parentElement">The parent element or <see langword="null"/>.</param>
		public NavigationBarUIElementBase( UIElement parentElement ) : 
			base( parentElement ){}
		
		#region Base Class Overrides

		#region NavigationBar
		/// <summary>
		/// Returns the <see cref="UltraNavigationBar"/> control that the element is associated with.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>It is possible to have a null reference for this property.  An element can exist outside the scope of a control when it is under construction or if the element has become a validate element that has not been added to a controls element hierarchy.</p>
		/// </remarks>
		public virtual UltraNavigationBar NavigationBar
		{
			// Null when the element is not in a navigation bar's element tree.
			get { return this.Control as UltraNavigationBar;  }
		}

		/// <summary>
		/// Returns the Rectangle in screen coordinates of the <see cref="ControlUIElementBase.ControlElement"/> of the <see cref="NavigationBar"/> .
		/// </summary>
		public System.Drawing.Rectangle ScreenRect
		{
			get
			{
				UltraNavigationBar ctl = this.NavigationBar;

				// With no control there are no screen coordinates, so the rectangle is empty.
				if ( null == ctl )
					return System.Drawing.Rectangle.Empty;
                else
				    return ctl.RectangleToScreen( this.Rect );
			}
		}

		/// <summary>
		/// Returns the UIRole used to allow a user to style particular portions of the UI for a UltraNavigatorBar control. 
		/// Returns null if none is applicable.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraNavigationBar ctl = this.NavigationBar;
				UltraNavigationBarRole tmp = ctl == null ? null : ctl.ComponentRole as UltraNavigationBarRole;

				// Maps the subclass RoleId to the application styling role; null without a
				// navigation bar role.
				return tmp == null ? null : tmp.FromRoleId( this.RoleId );
			}
		}
		#endregion NavigationBar

		#region RoleId
		/// <summary>
		/// Each subclass names its styling role; it is used for both the UI role and the bordered
		/// appearance.
		/// </summary>
		internal abstract Infragistics.Win.Misc.UltraWinNavigationBar.UltraNavigationBarApplicationStylingRole RoleId
		{
			get;
		}
		#endregion //RoleId

		#endregion Base Class Overrides
	}

	/// <summary>
	/// Base element class for specifying custom UIElement instances within and around an Ultra WinNavigatorBar control.
	/// </summary>
	/// <remarks>
	/// <p class="body">This object is the base class of all elements within and around an Ultra WinNavigatorBar control. The elements that are created for WingNavigatorBar controls are based on this class and can be displayed within the control, in addition you can create custom elements and derive them from this class to manage style and behaviors yourself.</p>
	/// <p class="body">Elements created with this class are not directly used anywhere, instead they are often used by third-party component vendors for hosting in a WinNavigatorBar control. When hosting in a WinNavigatorBar control, elements override the virtual methods that are provided to express custom characteristics and override the behavior of the element.</p>
	/// </remarks>
	public abstract class NavigationBarBorderedAreaUIElementBase : NavigationBarUIElementBase
	{
		/// <summary>
		/// Initializes a new instance of the<see cref="NavigationBarBorderedAreaUIElementBase"/> class.
		/// </summary>
		/// <param name="parentElement">The parent element or <see langword="null"/>.</param>
		public NavigationBarBorderedAreaUIElementBase( UltraNavigationBarUIElement parentElement ) : base( parentElement )
		{			
		}
		
		#region Base Class Overrides

		#region BorderSides
		/// <summary>
		/// The sides on which borders will be drawn by this element.
		/// </summary>
		public override Border3DSide BorderSides
		{
			// Only the top and bottom borders are drawn; the left and right sides have none.
			get { return Border3DSide.Bottom | Border3DSide.Top; }
		}
		#endregion //BorderSides

		#region BorderStyle
		/// <summary>
		/// The border style for all borders drawn for this element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}
		#endregion //BorderStyle
		
		#region InitAppearance
		/// <summary>
		/// Called to resolve the appearance of this element when it will be drawn.
		/// </summary>
		/// <param name="appearance">An AppearanceData structure that will have values filled in by individual providers.</param>
		/// <param name="requestedProps">The flags that were requested by the first provider.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraNavigationBar navBar = this.NavigationBar;

			// Without a navigation bar the appearance is left as the default.
			if ( null != navBar )
				navBar.AppearanceManager.ResolveBorderedAreaElementAppearance( this.RoleId, ref appearance, ref requestedProps );
		}
		#endregion //InitAppearance
		
		#endregion Base Class Overrides
	}

	/// <summary>
	/// A user interface element class that will display an image and a NavigationBarImageUIElement
	/// used within a <see cref="UltraNavigationBar"/> control.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class is not required to use or display <see cref="Image"/>, instead it provides a custom UltraNavigationBar UI Element. This is useful in conjunction with the <see cref="UltraNavigationBarUIElement"/> class member functions and events that are used to handle and prepare the element hierarchy of the <see cref="UltraNavigationBar"/> control for display.</p>
	/// </remarks>
	public class NavigationBarImageUIElement : ImageUIElement
	{

        /// <summary>
        /// Initializes a new instance of the ImageUIElement class. 
        /// </summary>
        /// <param name="parentElement">The parent object for this item.</param>
        /// <param name="image">The image that will be rendered in this element.</param>
        /// <param name="imageSize">The size of the image that is rendered</param>
        public NavigationBarImageUIElement( UIElement parentElement, System.Drawing.Image image, Size imageSize ) :
			base( parentElement, image )
		{
			// Runs a virtual method from the constructor, so an override runs before the subclass
			// constructor body.
			this.Initialize( image, imageSize );
		}

		#region NavigationBar
		/// <summary>
		/// Returns the <see cref="UltraNavigationBar"/> control that the element is associated with.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>It is possible to have a null reference for this property.  An element can exist outside the scope of a control when it is under construction or if the element has become a validate element that has not been added to a controls element hierarchy.</p>
		/// </remarks>
		public UltraNavigationBar NavigationBar
		{
			get { return this.Control as UltraNavigationBar; }
		}
		#endregion //NavigationBar

		/// <summary>
		/// Initializes the image element as well as setting Scaled, ColorMaps, and CenterImage. These Initialization routines are called only once during construction.
		/// </summary>
		/// <param name="image">The image that will be rendered to the of the element. 
		/// This is required by the ImageUIElement class basewhich uses it to determine 
		/// the size and extents of the element prior to calling PositionChildElements.</param>
		/// <param name="imageSize">The size of the image.</param>
		public virtual void Initialize( Image image, Size imageSize )
		{
			// Initialize the image element.
			//
			this.InitImageElement( image );

			// image must not be null; its size is read here.
			Size imgSz = image.Size;

			// By default the image element makes the image fill the element, and it doesn't 
			// center it.  For this scenario, we do want to center the image (since the element 
			// size should be exactly the image size) and we don't want the images scaled.
			//
			this.Scaled = ( ( imgSz.Width != imageSize.Width )
				||  ( imgSz.Height != imageSize.Height ) );

			// We don't need to map any image colors.
			//
			this.ColorMaps = null;

			// Center the image.
			//
			this.CenterImage = true;
		}
	}
}
