using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Shared;
using System.Runtime.CompilerServices;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A control to implement an UltraSplitterControlUIElement for UltraSplitter in the DisplayLayout.UIElement
    /// </summary>
    public class UltraSplitterControlUIElement : ControlUIElementBase
    {
        #region Private Variables

        /// <summary>
        /// Created on first use by the UltraSplitterUIElement property and then reused on every
        /// layout pass.
        /// </summary>
        private UltraSplitterUIElement ultraSplitterUIElement;

        #endregion Private Variables 

        #region Constructor

        internal UltraSplitterControlUIElement(UltraSplitter splitter, IUltraControl ultraControl)
            : base(splitter, ultraControl)
        {
            // get the settings
            //
            this.PrimaryContext = splitter;
        }
        #endregion //Constructor

        #region Base Class Override

        #region PositionChildElements

        /// <summary>
        /// Method used to position the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            base.PositionChildElements();
            // Clearing the collection discards whatever the base pass added, so the splitter
            // element ends up as the only child.
            this.childElementsCollection = null; //reset

            // The child fills this element's whole rectangle.
            this.UltraSplitterUIElement.Rect = this.Rect;

            // Reads the field directly; the property call on the line above has already created
            // it, so it is not null here.
            this.ChildElements.Add(this.ultraSplitterUIElement);
        }

        #endregion PositionChildElements

        #region InitAppearance

        /// <summary>
        /// The method called to set initial appearance properties.
        /// </summary>
        /// <param name="appearance">The appearance to initialize.</param>
        /// <param name="requestedProps">A flag specifying which properties are being requested.</param>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            // Forces a transparent back color and clears the flag so later resolution cannot
            // replace it; other requested properties still resolve normally.
            if (AppearancePropFlags.BackColor == (requestedProps & AppearancePropFlags.BackColor))
            {
                appearance.BackColor = Color.Transparent;

                // Remove the flag.
                //
                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
            }
            
            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion

        #endregion //Base Class Override

        #region Properties

        public UltraSplitter Splitter
        {
            // The cast holds because the internal constructor passes an UltraSplitter to the base.
            get { return (UltraSplitter)this.Control; }
        }

        /// <summary>
        /// Returns the <see cref="UltraSplitterUIElement"/> associated with this control
        /// </summary>
        public UltraSplitterUIElement UltraSplitterUIElement
        {
            get
            {
                if (this.ultraSplitterUIElement == null)
                    this.ultraSplitterUIElement = new UltraSplitterUIElement(this, this.Splitter);

                return this.ultraSplitterUIElement;
            }
        }
        #endregion Properties
    }
}
