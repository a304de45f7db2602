using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Infragistics.Shared;
using System.Drawing.Imaging;
using Infragistics.Win.Layout;


namespace Infragistics.Win
{
    #region ImageAndFormattedTextButtonUIElementBase Class

    /// <summary>
    /// Derived from the ButtonUIElementBase element, the ImageAndFormattedTextButtonUIElementBase class adds support for
    /// the IUIElementImageAndFormattedTextProvider object so that the derived element will maintain an appearance that is important to
    /// clients of the framework such as WinGrid, WinEditors, and other major components.
    /// </summary>
    /// <remarks>
    /// <p class="body">In addition to publishing an Appearance object that all elements of the UI will abide by, there is special 
    /// support for drawing an FormattedText object before an Image within the UIElement.
    /// </p>
    /// </remarks>
	public abstract class ImageAndFormattedTextButtonUIElementBase : ButtonUIElementBase 
	{	
		#region Protected Constructors 
		/// <summary>
		/// Protected constructor to initialize button element.
		/// </summary>
		/// <param name="parent">Parent for the UIElement.</param>
		protected ImageAndFormattedTextButtonUIElementBase( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Protected constructor to initialize button element.
		/// </summary>
		/// <param name="parent">Parent for the UIElement.</param>
		/// <param name="buttonType">
		/// <p class="body">The <see cref="UIElementButtonType"/> indicates if the element supports
		/// toggling it's button state or if it will pop out after clicking.
		/// </p>
		/// </param>
		protected ImageAndFormattedTextButtonUIElementBase( UIElement parent, UIElementButtonType buttonType ) : base( parent )
		{
			// ButtonType decides whether the button toggles or pops out after a click.
			this.ButtonType = buttonType;
		}
		#endregion Protected Constructors

        #region Public Properties

		#region UseDefaultAppearance
		private bool useDefaultAppearance = true;

		/// <summary>
		/// Determines whether or not the element should apply appearance attributes based upon the ButtonTool's ButtonAppearance object.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be used by developers to turn off the automatic application of property settings applied by the ButtonAppearance class
		/// and allow users complete control over all settings for how the element should look.  The use should implement the InitAppearance event and the InvalidateItem method.  When the
		/// the ButtonInitAppearance event is raised, the AppearanceData class can be used to manually implement all aspects of the image.
		/// </p>
		/// </remarks>
		public bool UseDefaultAppearance
		{
			get { return this.useDefaultAppearance; }
			set { this.useDefaultAppearance = value; }
		}
		#endregion UseDefaultAppearance

		#region Style

		private UIElementButtonStyle style = UIElementButtonStyle.Button;

		/// <summary>
		/// Indicates the style that the element should have.
		/// </summary>
		/// <value>The default value is <i><b>Button</b></i></value>
		/// <seealso cref="UIElementButtonStyle"/>
		public UIElementButtonStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				if ( this.style == value )
					return;

				this.style = value;

				// Skipped while drawing so the child elements are not rebuilt in the middle of a
				// paint.
				if ( !this.IsDrawing )
					this.DirtyChildElements();
			}
		}

		/// <summary>
		/// Overrides the ButtonStyle property and returns the value of Style.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.Style;
			}
		}
		#endregion Style

		#region ImageAndFormattedTextElement

		/// <summary>
		/// Provides access to the ImageAndFormattedTextUIElement.
		/// </summary>
		public ImageAndFormattedTextUIElement ImageAndFormattedTextElement
		{
			get
			{
				// Recreated only when missing or disposed; otherwise the existing element is kept
				// and only its provider is refreshed, since Provider may return a different object
				// each time.
				if ( this.imageAndFormattedTextElement == null ||
					this.imageAndFormattedTextElement.Disposed )
				{
					// Passing this as owner lets the inner element route AdjustImageAttributes
					// back to this button.
					this.imageAndFormattedTextElement = new ImageAndFormattedTextUIElementEx( this, this.Provider, this );
				}
                else
                {
                    this.imageAndFormattedTextElement.InitProvider(this.Provider);
                }

				return this.imageAndFormattedTextElement;
			}
		}
		#endregion ImageAndFormattedTextElement
		#endregion Public Properties

		#region Base Class Overrides

		/// <summary>
		/// Returns the IUIElementImageAndFormattedTextProvider used when initializing the element's appearance.
		/// </summary>
		protected abstract IUIElementImageAndFormattedTextProvider Provider { get; }


		/// <summary>
		/// Method that allows the abstract class to adjust the image attributes of the ImageAndFormattedTextUIElement contained within this element
		/// as well as the button border.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams passed into the DrawBorders method.</param>
		/// <param name="attributes">The ImageAttributes objects used by the ImageAndFormattedTextUIElement for drawing the appearance.</param>
		/// <remarks>
		/// <p class="body">Classes that derive from the ButtonUIElementBase class will generally override the
		/// appearance of the button border settings in the UIElementDrawParams object.  This virtual method is provided so that derived
		/// classes can adjust the UIButton's ImageAndFormattedTextUIElement's ImageAttributes object, in addition to the UIElementDrawParams object
		/// passed into the DrawBorders method.
		/// </p>
		/// </remarks>
		protected internal virtual void AdjustImageAttributes( ref UIElementDrawParams drawParams, ImageAttributes attributes )
		{
		}

		/// <summary>
		/// Lays out all the child elements of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Cleared and rebuilt on each layout pass, so the image and text element is always the
			// only child.
			this.ChildElements.Clear();


			// get the rect inside the borders of this button
			Rectangle rectInsideBorders = this.RectInsideButtonBorders;

			// the image and text element fills the area inside the borders
			this.ImageAndFormattedTextElement.Rect = rectInsideBorders;

			this.ChildElements.Add( this.ImageAndFormattedTextElement );


		}

		#endregion // Base Class Overrides

		/// <summary>
		/// Override to support the UseDefaultAppearance property.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// With this false no base appearance is merged, so the element relies entirely on what
			// callers set.
			if ( !this.useDefaultAppearance )
				return;

			base.InitAppearance(ref appearance, ref requestedProps);
		}

        /// <summary>
        /// Derived from ImageAndFormattedTextUIElement in order to override the AdjustImageAttributes virtual method to
        /// provide more functionality for derived classes to control the image attributes of this element when drawing.
        /// </summary>
        private sealed class ImageAndFormattedTextUIElementEx : Infragistics.Win.ImageAndFormattedTextUIElement
        {
            #region Private Vars

            private ImageAndFormattedTextButtonUIElementBase owner;

            #endregion // Private Vars

            #region Constructor

            internal ImageAndFormattedTextUIElementEx                                  (
                ImageAndFormattedTextButtonUIElementBase       owner,
                IUIElementImageAndFormattedTextProvider     imageAndFormattedTextProvider,
                UIElement           parent
            ) : base( imageAndFormattedTextProvider, parent )
            {
                this.owner = owner;
            }

            #endregion Constructor

            #region AdjustImageAttributes

            /// <summary>
            /// Overriden. Overrides the same method on the UIElement. See UIElement.AdjustImageAttributes for 
            /// more information.
            /// </summary>
            /// <param name="drawParams"></param>
            /// <param name="attributes"></param>
            protected internal override void AdjustImageAttributes( ref UIElementDrawParams drawParams, ImageAttributes attributes )
            {
                // Lets derived button classes adjust image attributes as well as borders for the
                // same draw.
                this.owner.AdjustImageAttributes( ref drawParams, attributes );
            }

            #endregion // AdjustImageAttributes
        }

        #region ImageAndFormattedTextUIElement

        private ImageAndFormattedTextUIElement imageAndFormattedTextElement;

		#endregion ImageAndFormattedTextUIElement
	}
	#endregion ImageAndFormattedTextButtonUIElementBase Class

}
