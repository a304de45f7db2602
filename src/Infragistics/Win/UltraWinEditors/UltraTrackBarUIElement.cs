/*
 * Main UI element of an UltraTrackBar. It resolves the control's appearance and, on each layout
 * pass, hosts the track bar editor's embeddable element inside its borders. PositionChildElements
 * reuses the previous embeddable element when one exists, puts the editor into edit mode if it is
 * not already there, and adds that element as the only child. Setting Rect re-verifies the
 * children, so the embedded element follows size changes.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTrackBarUIElement : ControlUIElementBase
    {
        public UltraTrackBarUIElement(UltraTrackBar trackBar) : base(trackBar, trackBar)
        {
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.TrackBarControl.ResolveAppearance(ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        protected override void PositionChildElements()
        {
            // The old children are kept aside so ExtractExistingElement can hand back the existing
            // TrackBarEmbeddableUIElement for reuse instead of a new one being built.
            UIElementsCollection oldElements = this.childElementsCollection;
            if (this.childElementsCollection != null)
            {
                this.childElementsCollection = null;
            }
            
            TrackBarEmbeddableUIElement trackBarEmbeddableUIElement = (TrackBarEmbeddableUIElement)UIElement.ExtractExistingElement(oldElements, typeof(TrackBarEmbeddableUIElement), true);
            EmbeddableUIElementBase embeddableUIElementBase = TrackBarControl.TrackBarEditor.GetEmbeddableElement(this, TrackBarControl.OwnerInfo, TrackBarControl, false, false, false, trackBarEmbeddableUIElement);
            embeddableUIElementBase.Rect = RectInsideBorders;
            
            // If the editor is not already editing, entering edit mode here ties it to the element
            // just positioned.
            if (!TrackBarControl.TrackBarEditor.IsInEditMode)
            {
                TrackBarControl.TrackBarEditor.EnterEditMode(embeddableUIElementBase);
            }
            
            base.ChildElements.Add(embeddableUIElementBase);
        }

		public override Rectangle Rect
		{
			get
			{
				return base.Rect;
			}
			set
			{
				base.Rect = value;
				base.VerifyChildElements(this.ControlElement, false);
			}
		}

		public override UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole(this.GetComponentRole(), StyleUtils.Role.UltraTrackBar);
			}
		}

		private UltraTrackBar TrackBarControl
		{
			get
			{
				return base.Control as UltraTrackBar;
			}
		}

		public override RightToLeft RightToLeft
		{
			get
			{
				return base.Control.RightToLeft;
			}
		}
    }
}
