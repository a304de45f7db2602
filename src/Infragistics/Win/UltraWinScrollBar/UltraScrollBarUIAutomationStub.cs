/*
 * Exposes the scroll bar control to UI Automation with the ScrollBar control type, marked as not a
 * content element. Orientation, the child fragment and hit testing are all passed to one provider
 * built over the control's ScrollBarInfo and its element. That provider is created on first use
 * and then reused.
 */
using System.Drawing;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    internal class UltraScrollBarUIAutomationStub : UltraControlBase.UltraControlUIAProviderStub
    {
        /// <summary>
        /// Null until the property below first reads it; after that the same instance is returned
        /// every time.
        /// </summary>
        ScrollBarInfo.ScrollBarInfoUIAutomationProvider scrollBarInfoUIAutomationProvider;

        UltraScrollBar UltraScrollBar
        {
            get { return UltraControl as UltraScrollBar; }
        }

        ScrollBarInfo.ScrollBarInfoUIAutomationProvider ScrollBarInfoUIAutomationProvider
        {
            get
            {
                if (this.scrollBarInfoUIAutomationProvider == null)
                {
                    this.scrollBarInfoUIAutomationProvider =
                        new ScrollBarInfo.ScrollBarInfoUIAutomationProvider(UltraScrollBar.ScrollBarInfo,
                            UltraScrollBar.ScrollBarInfo.ScrollBarElement, this, this);
                }

                return this.scrollBarInfoUIAutomationProvider;
            }
        }

        internal UltraScrollBarUIAutomationStub(UltraScrollBar ultraScrollBar)
            : base(ultraScrollBar)
        {
        }

        public override ControlType GetControlType()
        {
            return ControlType.ScrollBar;
        }

        protected override bool GetIsContentElement()
        {
            return false;
        }

        protected internal override OrientationType GetOrientation()
        {
            // Asked of the provider on each call rather than stored here.
            return ScrollBarInfoUIAutomationProvider.GetOrientation();
        }

        #region IRawElementProviderFragment implementations

        /// <summary>
        /// First and last child return the same provider, so this root has exactly one child
        /// fragment.
        /// </summary>
        public override IRawElementProviderFragment GetFirstChild()
        {
            return this.ScrollBarInfoUIAutomationProvider.Provider;
        }

        public override IRawElementProviderFragment GetLastChild()
        {
            return this.ScrollBarInfoUIAutomationProvider.Provider;
        }

        public override IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
        {
            // Hit-tests the control's element tree; a point over no element yields no provider.
            UIElement element = UltraScrollBar.UIElement.ElementFromPoint(clientPoint);

            if (element == null)
            {
                return null;
            }

            // Maps the element that was hit to its automation provider.
            return this.ScrollBarInfoUIAutomationProvider.GetElementProviderFromUIElement(element);
        }

        #endregion IRawElementProviderFragment implementations
    }
}
