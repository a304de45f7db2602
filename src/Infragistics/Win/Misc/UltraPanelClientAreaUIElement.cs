#region Using directives

using System;
using System.Windows.Forms;
using Infragistics.Win;

using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// An element that represents a <see cref="UltraPanel"/> client area.
	/// </summary>
	public class UltraPanelClientAreaUIElement : ControlUIElementBase 
	{ 
		#region Private Vars

		private UltraPanelClientArea clientArea;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraPanelClientAreaUIElement class.
		/// </summary>
		/// <param name="clientArea">The <see cref="UltraPanelClientArea"/> associated with this element.</param>
		public UltraPanelClientAreaUIElement(UltraPanelClientArea clientArea) : base(clientArea, clientArea.OwnerPanel)
		{			
			this.clientArea = clientArea;
		}

		#endregion Constructor

		#region Base Class Overrides

		#region DrawBackColor

		/// <summary>
		/// Draws the background of this element.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> structure that contains information 
		///	associated with drawing the element.</param>
		/// <remarks>
		/// <p class="body">This method can only be called from an overridden <b>Draw</b> method. This method 
		/// differs from the base class implementation and draws the background using the bounds of the 
		/// client area instead of the control and draws the background only where this element intersects 
		/// with the version of the background drawn at the UltraPanel level.</p>
		/// </remarks>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Only element-aligned gradients are drawn differently; every other alignment uses the
			// base drawing.
			if (drawParams.AppearanceData.BackGradientAlignment != GradientAlignment.Element)
			{
				base.DrawBackColor( ref drawParams );
				return;
			}

			// Uses the client area's DisplayRectangle, which moves with the scroll position, so
			// the gradient spans the scrolled content rather than the visible area.
			drawParams.DrawBackColor(ref drawParams.AppearanceData, this.clientArea.DisplayRectangle, drawParams.InvalidRect, this.Enabled);
		}
		#endregion //DrawBackColor	
	
		#region DrawImageBackground

		/// <summary>
		/// Draws the background image for the element.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> structure that contains information 
		///	associated with drawing the element.</param>
		/// <remarks>
		/// <p class="body">This method can only be called from an overridden <b>Draw</b> method.
		/// This method differs from the base class because it draws the image background based on the 
		/// client area of the panel.</p>
		/// </remarks>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// Same rule as the back color: only the Element origin is mapped onto the scrolled
			// display rectangle.
			if (drawParams.AppearanceData.ImageBackgroundOrigin != ImageBackgroundOrigin.Element)
			{
				base.DrawImageBackground( ref drawParams );
				return;
			}

			drawParams.DrawImageBackground(ref drawParams.AppearanceData, this.clientArea.DisplayRectangle, drawParams.InvalidRect, this.Enabled);
		}
		#endregion // DrawImageBackground	

		#region InitAppearance

		/// <summary>
		/// Called to initialize the current element's appearance.
		/// </summary>
		/// <param name="appearance">The appearance to initialize.</param>
		/// <param name="requestedProps">Flags that indicate which properties are requested.</param>
		/// <remarks>
		/// <p class="body">The appearance is first resolved from the owning panel and then from the base class.</p>
		/// </remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The panel's appearance goes first so its resolved values win; the base only fills
			// the properties still requested.
			this.clientArea.OwnerPanel.ResolveAppearance(ref appearance, ref requestedProps);

			base.InitAppearance(ref appearance, ref requestedProps);
		}
		#endregion //InitAppearance	

		#region UIRole
		/// <summary>
		/// Gets the UIRole associated with this element.
		/// </summary>
		public override UIRole UIRole
		{
			get { return this.clientArea.OwnerPanel.MainRole; }
		} 
		#endregion //UIRole

		#region PositionChildElements

		/// <summary>
		/// Called to position the child elements of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// We aren't putting any child elements in this element so we can dispose 
			// the child elements collection here and it will save us from allocating it 
			// in the positioning of our parent elements
			if (null != this.childElementsCollection)
			{
				// This element never has children, so any collection left from earlier is released
				// and not rebuilt.
				this.childElementsCollection.DisposeElements();
				this.childElementsCollection = null;
			}
		}
		#endregion //PositionChildElements

		#endregion Base Class Overrides

		#region InitAppearanceInternal

		internal void InitAppearanceInternal(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion InitAppearanceInternal
	}
}
