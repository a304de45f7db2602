/*
 * Acts as the root element of a PeekControl, providing its appearance, its border, and the layout
 * of its caption and content. The border is drawn after the other painting, along the control's
 * render path rather than the element's rectangle. Layout reuses any existing caption element and
 * enlarges it by the owner's caption margin. It then moves the owner's content control into the
 * control's content panel and removes every other control from that panel.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Peek.UIElements
{
   public class PeekUIElement : ControlUIElementBase
   {
      public PeekUIElement (PeekControl peek) : base( peek, peek) { }		

      #region Base Class Overrides

         #region InitAppearance

         protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
         {
            PeekControl peek = this.PeekControl;
            
			peek.ResolveAppearance( ref appearance, ref requestedProps, this.UIRole );
            base.InitAppearance( ref appearance, ref requestedProps );
 
         }
         #endregion // InitAppearance

         #region DrawBorders 

         protected override void DrawBorders(ref UIElementDrawParams drawParams)
         {
            // NOP - drawn in AfterDraw so that the border can be clipped to the shape of the render path.
         }

         #endregion // DrawBorders

         #region OnAfterDraw 

         protected override void OnAfterDraw( ref UIElementDrawParams defaultDrawParams )
         {
            base.OnAfterDraw( ref defaultDrawParams );

            // When the control has no render path, no border is drawn at all, because DrawBorders
            // does nothing.
            var renderPath = this.PeekControl.RenderPath;

			if ( renderPath != null )
			{
				
				// Uses a solid pen in the resolved border color, drawn on top of whatever the base
				// drawing produced.
				defaultDrawParams.Graphics.DrawPath( defaultDrawParams.GetPen( DrawCache.PenType.Solid, defaultDrawParams.AppearanceData.BorderColor ), renderPath );
			}				
         }
         #endregion // OnAfterDraw

         #region PositionChildElements

         protected override void PositionChildElements()
         {
            PeekControl peek = this.PeekControl;
            // The old children are detached so an existing caption can be taken out of them.
            // Clearing the field makes ChildElements start empty.
            UIElementsCollection old = this.childElementsCollection;

            this.childElementsCollection = null;

            Rectangle captionRect = peek.CaptionRect;

            if ( !captionRect.IsEmpty )
            {
               // Reuses the caption element from the previous layout when one exists, so its
               // embedded editor element is kept.
               PeekCaptionUIElement caption = ExtractExistingElement( old, typeof( PeekCaptionUIElement ), true ) as PeekCaptionUIElement;

              if ( caption == null )
                  caption = new PeekCaptionUIElement( this );

               // We need to take the margin into account since we will need to offset accordingly.
               //
               Padding captionMargin = peek.PeekOwner == null ? Padding.Empty : peek.PeekOwner.CaptionMargin;

               // For example, a caption rect (10, 5, 100, 20) with margins left 2, top 3, right 4,
               // bottom 1 becomes (8, 2, 106, 24).
               captionRect.X -= captionMargin.Left;
               captionRect.Y -= captionMargin.Top;
               captionRect.Width += captionMargin.Horizontal;
               captionRect.Height += captionMargin.Vertical;

               caption.Rect = captionRect;

               this.ChildElements.Add( caption );
            }

            Rectangle contentRect = peek.ContentRect;

            if ( !contentRect.IsEmpty )
            {
               Control content = peek.PeekOwner.Content;
               // The content is undocked and placed at the panel's origin, so it keeps its own
               // size at the top-left of the panel.
               content.Dock = DockStyle.None;
               Panel contentPanel = peek.ContentPanel;

               content.Location = Point.Empty;

               contentPanel.Controls.Add( content );

               content.Visible = true;

               #region Undo stray controls

               // Other controls are gathered into a list first and removed afterwards, because
               // removing them while enumerating Controls would change the collection during the
               // loop.
               System.Collections.Generic.List<Control> l = new System.Collections.Generic.List<Control>();


               foreach ( Control ctl in contentPanel.Controls )
               {
                  if ( ctl != content )
                     l.Add( ctl );
               }

               foreach ( Control item in l )
                  contentPanel.Controls.Remove( item );


               #endregion // Undo stray controls
            }

            base.PositionChildElements();            
         }

         #endregion // PositionChildElements

      #endregion // Base Class Overrides

      #region UIRole

      public override Infragistics.Win.AppStyling.UIRole UIRole
      {
         get
         {
            PeekControl peek = PeekControl;

            if ( peek == null )
               return null;

            return peek.PeekUIRole;
         }
      }

      #endregion // UIRole

      #region Private Properties

      private PeekControl PeekControl
      {
         get
         {
            return this.Control as PeekControl;
         }
      }
      #endregion
   }
}
