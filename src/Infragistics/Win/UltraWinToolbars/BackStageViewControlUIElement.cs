/*
 * Root UI element of the backstage view control. It answers context requests for the
 * ApplicationMenu2010 and its Ribbon from the menu it was built for, and takes its appearance from
 * that menu. Each layout pass first refreshes the dock area's auto-scroll minimum. In the
 * Office2010 display style it places a single cached header element of BackStageHeaderHeight
 * across the top; otherwise it has no children. Its solid border drops the top side under the
 * Office2010 and Office2013 toolbar styles.
 */
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement for BackStageView Control.
	/// </summary>
	public class BackStageViewControlUIElement : ControlUIElementBase
	{
        #region Private Variables
        private readonly ApplicationMenu2010 fileMenu = null;
        private BackStageHeaderUIElement headerElement = null;
		#endregion // Private Variables

        #region Constructor
        internal BackStageViewControlUIElement(BackStageViewControl menuControl)
            : base(menuControl, menuControl.ToolbarsManager)
        {
            this.fileMenu = menuControl.BackStage;
            // Makes the hosting control this element's primary context.
            this.PrimaryContext = menuControl;
        }
        #endregion //Constructor

        #region Protected/Public Properties

        #region AreTouchMetricsEnabled

        /// <summary>
        /// returns the touch metrics status.
        /// </summary>
        public override bool AreTouchMetricsEnabled
        {
            get
            {
                return this.fileMenu.Ribbon.ToolbarsManager.TouchMetricsEnabledResolved;
            }
        }
        #endregion //AreTouchMetricsEnabled

        #region BorderSides
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                ToolbarStyle toolbarStyle = this.BackStage.Ribbon.ToolbarsManager.StyleResolved;
                // Only these two toolbar styles remove the top side; every other style draws all
                // four sides.
                if (toolbarStyle == ToolbarStyle.Office2010 || toolbarStyle == ToolbarStyle.Office2013)
                {
                    return System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Right | System.Windows.Forms.Border3DSide.Bottom;
                }

                return System.Windows.Forms.Border3DSide.All;
            }
        }
        #endregion BorderSides
        #region BorderStyle
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
        }
        #endregion
        #region BackStage
        internal ApplicationMenu2010 BackStage
        {
            // GetContext below answers this request from the fileMenu field, so this returns the
            // same menu the constructor stored.
            get { return this.GetContext(typeof(ApplicationMenu2010)) as ApplicationMenu2010; }
        }
        #endregion //BackStage
        #endregion	// Protected/Public Properties

        #region Public Methods
        #region GetContext
        /// <summary>
		/// Returns the context object of the type specified
		/// </summary>
		/// <param name="type">The type of object to look for</param>
		/// <param name="checkParentElementContexts">A value indicating if the search is to check the parent element contexts if the object is not found on this element. To check the chain of contexts, specify true. </param>
		/// <returns></returns>
		public override object GetContext( System.Type type, bool checkParentElementContexts )
		{
			if ( type != null)
			{
                // IsAssignableFrom matches the menu's exact type and every base type or interface
                // it has. So a request for typeof(object) also returns the menu, and a type shared
                // with Ribbon resolves to the menu because this check runs first.
                if (type.IsAssignableFrom(fileMenu.GetType()))
					return this.fileMenu;

                if (type.IsAssignableFrom(typeof(Ribbon)))
					return this.fileMenu.Ribbon;
			}

			return base.GetContext( type, checkParentElementContexts );
		}
        #endregion //GetContext
        #endregion //Public Methods

        #region Private/Internal Methods
        #region InitAppearance
        /// <summary>
		/// Override for InitAppearance.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            // Base InitAppearance is not called; the menu's ResolveAppearance alone fills the
            // requested properties.
            this.BackStage.ResolveAppearance(ref appearance, ref requestedProps);

        }
        #endregion //InitAppearance

        #region PositionChildElements
        /// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
            BackStageViewControl backStageControl = this.Control as BackStageViewControl;
            if (backStageControl != null)
            {
                // Re-applies the scroll panel's auto-scroll minimum before the children are
                // positioned.
                backStageControl.ResizeDockArea();
            }

            this.ChildElements.Clear();
					
			Rectangle rect = this.RectInsideBorders;
			if ( this.BackStage.DisplayStyleResolved == ApplicationMenu2010DisplayStyle.Office2010 )
			{
                BackStageHeaderUIElement backStageHeaderUIElement = this.HeaderElement;
                backStageHeaderUIElement.SetParentInternal(this);
                // Example: RectInsideBorders of (1,0,600,500) and a header height of 40 give the
                // header (1,0,600,40).
                Rectangle menuAreaRect = new Rectangle(rect.Location, new Size(rect.Width, this.BackStage.BackStageHeaderHeight));
                rect.Y = rect.Y + menuAreaRect.Height;
                rect.Height = rect.Height - menuAreaRect.Height;

                backStageHeaderUIElement.Rect = menuAreaRect;
                this.ChildElements.Add(backStageHeaderUIElement);
			}
		}
        #endregion //PositionChildElements

        #region HeaderElement
        private BackStageHeaderUIElement HeaderElement
        {
            get
            {
                // One header instance is created and reused; the layout pass re-parents it each
                // time it is added.
                if (this.headerElement is null)
                {
                    this.headerElement = new BackStageHeaderUIElement(this);
                }

                return this.headerElement;
            }
        }
        #endregion //HeaderElement
        #endregion //Private/Internal Methods	
	}
}
