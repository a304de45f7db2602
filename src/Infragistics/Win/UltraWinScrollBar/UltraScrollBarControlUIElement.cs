/*
 * Acts as the root element of a scroll bar control: each layout pass gives the whole area to a
 * single scroll bar child element built on the control's ScrollBarInfo. Keyboard mappings, state
 * bits and key actions are forwarded to the control. A mouse press first moves focus to the
 * control when it can take it.
 */
namespace Infragistics.Win.UltraWinScrollBar
{
    public class UltraScrollBarControlUIElement : ControlUIElementBase
    {
        private ScrollBarUIElement scrollBarUIElement;
        public UltraScrollBarControlUIElement(UltraScrollBar owner) : base(owner, owner)
        {
        }
        protected override void PositionChildElements()
        {
            // The child is reused across passes and rebuilt only when missing or disposed, then
            // re-added with the current bounds.
            ChildElements.Clear();
            if (scrollBarUIElement == null || scrollBarUIElement.Disposed)
            {
                scrollBarUIElement = new ScrollBarUIElement(this, this.UltraScrollBar.ScrollBarInfo);
            }
            scrollBarUIElement.Rect = Rect;
            ChildElements.Add(scrollBarUIElement);
        }
        protected override KeyActionMappingsBase KeyActionMappings
        {
            get
            {
                return this.UltraScrollBar.KeyActionMappings;
            }
        }
        protected override long CurrentState
        {
            get
            {
                // The control's state enum is converted through int before being widened to long.
                return (int)this.UltraScrollBar.CurrentState;
            }
        }
        protected override bool PerformKeyAction(System.Enum actionCode, bool shift, bool control)
        {
            return this.UltraScrollBar.InternalPerformKeyAction((ScrollBarAction)actionCode, shift, control, false);
        }
        protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
        {
            // Focus is taken only when the control is not focused and can be selected. Controls
            // whose types share this library's public key go through Utilities.FocusControl,
            // others through Focus. Any exception is swallowed, so the mouse press still reaches
            // the base handler.
            if (!this.Control.Focused && this.Control.CanSelect)
            {
                try
                {
                    if (Infragistics.Shared.DisposableObject.HasSamePublicKey(this.Control.GetType()))
                    {
                        Utilities.FocusControl(this.Control);
                    }
                    else
                    {
                        this.Control.Focus();
                    }
                }
                catch
                {
                }
            }
            return base.OnPreMouseDown(ref msgInfo);
        }
        public UltraScrollBar UltraScrollBar
        {
            get
            {
                // The cast throws if the hosting control is not an UltraScrollBar.
                return (UltraScrollBar)this.Control;
            }
        }
        public override System.Windows.Forms.RightToLeft RightToLeft
        {
            get
            {
                return this.Control.RightToLeft;
            }
        }
    }
}
