/*
 * Draws the caption area of a PeekControl and hosts an editor-supplied element inside it.
 * Appearance comes from the control's caption settings under this element's UI role. During layout
 * the element asks the control's editor for an embeddable element and sizes it to the control's
 * caption rectangle. The previous embeddable element is kept in a field so the editor can reuse it
 * on the next layout.
 */
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;


namespace Infragistics.Win.Peek.UIElements
{
   public class PeekCaptionUIElement : UIElement
   {

      /// <summary>
      /// Editor-supplied child from the last layout. It is passed back to GetEmbeddableElement so
      /// the editor can reuse it instead of building a new one.
      /// </summary>
      private EmbeddableUIElementBase embeddableElement;


      public PeekCaptionUIElement( Infragistics.Win.UIElement parent ) : base( parent ) 
      {
      }

      #region Base Class Overrides

         #region InitAppearance

         protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
         {
            PeekControl peek = PeekControl;
            // The control resolves the caption's appearance under this element's role before the
            // base implementation fills in what remains.
            peek.ResolveCaptionAppearance( ref appearance, ref requestedProps, this.UIRole );

            base.InitAppearance( ref appearance, ref requestedProps );
         }

         #endregion // InitAppearance

         #region PositionChildElements

         protected override void PositionChildElements()
         {
            PeekControl peek = PeekControl;
            
            if ( peek.EditorOwnerInternal != null )
            {
               Rectangle captionRect = peek.CaptionRect;

               if ( !captionRect.IsEmpty )
               {
                  // The element from the previous layout is passed in last for reuse. The result
                  // may be null, in which case the caption gets no child.
                  this.embeddableElement = peek.Editor.GetEmbeddableElement( this, peek.EditorOwnerInternal, peek, true, true, false, false, this.embeddableElement );

                  // Children are replaced only when an editor owner exists and the caption
                  // rectangle is non-empty. Otherwise the earlier children are left as they were.
                  this.ChildElements.Clear( );

                  if ( this.embeddableElement != null )
                  {
                     // This element's own rect is widened by the caption margin in PeekUIElement,
                     // so the editor element sits inset by that margin.
                     this.embeddableElement.Rect = peek.CaptionRect;
                     this.ChildElements.Add( this.embeddableElement );
                  }
               }
            }

            base.PositionChildElements( );
         }

         #endregion // PositionChildElements

      #endregion // Base Class Overrides

      #region UIRole

      /// <summary>
      /// Returns null when the element is not hosted by a PeekControl.
      /// </summary>
      public override UIRole UIRole
      {
         get
         {
            PeekControl peek = PeekControl;

            if ( peek == null )
               return null;
            
            return peek.PeekCaptionUIRole;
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

      #endregion // Private Properties

   }

}
