using Infragistics.Win;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;
using System.Security.Permissions;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Track Area UI Element
	/// </summary>
	///
	public class TrackAreaUIElement : UIElement
	{
		/// <summary>
		/// Creates the element that holds the track.
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		public TrackAreaUIElement(TrackBarEmbeddableUIElement parent) : base( parent ) 
		{
		}

		internal TrackBarEmbeddableUIElement EmbeddableElement
		{
            // The constructor takes a TrackBarEmbeddableUIElement as the parent, which this cast
            // relies on.
            get { return (TrackBarEmbeddableUIElement)this.Parent; }
		}

		#region BackColorOverride

		/// <summary>
		/// Left empty so the child track element alone paints the background and the area is not
		/// painted twice.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
			// Do nothing and let Track element draw that
			return;
        }
		
		#endregion //BackColorOverride

		/// <summary>
		/// Called when a mouse button is pressed while the UIElement has captured
		/// the mouse.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data. </param>
		/// <param name="adjustableArea">An "out" parameter indicating if the point is on a part of 
		/// the element that is responsive to user dragging to adjust other elements</param>
		/// <param name="captureMouseForElement">An "out" parameter that is set to the element 
		/// that has captured the mouse</param>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Pass to the Embeddable and let it decide how to handle this Mouse Down
            if (e.Button == System.Windows.Forms.MouseButtons.Left )
                this.EmbeddableElement.OnTrackMouseDown(e.Location);

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        /// <summary>
        /// Used by elements that container other elements to position them
        /// </summary>
        /// <remarks>
        /// <p class="body">PositionChildElements is called by the ChildElements collection when PositionChildElements is called or the collection is being invalidated.
        /// Before this method is called the ChildElements collection will store all the previously existing child elements in a PreviousElements collection and
        /// a new collection of ChildElements is created. This method is normally overridden and in the override the derived element will create a new child element
        /// reusing as much of the child elements in the PreviousElements as possible. The newly create child element should position themselves when created and then
        /// be added to the ChildElements element collection. Any child elements left in the PreviousElements collection will be automatically removed from the collection.</p>
        /// </remarks>
        protected override void PositionChildElements()
        {
            UIElementsCollection oldChildElements = this.ChildElements;

            // create a new collection which also adds it to this element
            this.childElementsCollection = null; 

            // see if a track element exists that we can reuse
            TrackUIElement trackElem = UIElement.ExtractExistingElement((System.Collections.ArrayList)(oldChildElements), typeof(TrackUIElement), true) as TrackUIElement;

            // if one doesn't already exist then create one
            if (trackElem == null)
                trackElem = new TrackUIElement( this );

            // The track bounds come from the embeddable element, so the size set on this area is
            // ignored.
            trackElem.Rect = this.EmbeddableElement.TrackRect;

			this.ChildElements.Add(trackElem);
        }
	}
}
