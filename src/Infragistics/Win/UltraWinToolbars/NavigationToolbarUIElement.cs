using System;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    #region NavigationToolbarUIElement
    /// <summary>
    /// UI element representing a navigation toolbar.
    /// </summary>
    public class NavigationToolbarUIElement : ToolbarUIElement
    {
		#region Constructor

        internal NavigationToolbarUIElement( 
			UIElement parent, 
			NavigationToolbar toolbar,
			UltraToolbarsDockArea dockArea ) : base( parent, toolbar, dockArea )
		{
		}
		#endregion // Constructor

		#region Properties

		private NavigationToolbar NavigationToolbar
		{
			get { return this.PrimaryContext as NavigationToolbar; }
		}

		#endregion // Properties

		#region Methods

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance structure for this element.
		/// </summary>	
		/// <param name="appearance">The appearance object to adjust based on the UIElementt's properties</param>
		/// <param name="requestedProps">Flags indicating which properties are to be resolved.
		/// This flag will be cleared of any properties that were resolved during the execution of the method</param>	
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// On glass the toolbar background is made transparent with no gradient, unless
			// something already set these properties, which then take precedence.
			if (null != this.NavigationToolbar &&
				this.NavigationToolbar.IsOnGlassArea )
			{
				if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
					     // if the property was specifically set then let defer to its value as they may have done it through
					// the SetInfo event
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
				{

					appearance.BackColor = Color.Transparent;
					// XOR clears the flag because it is known to be set here, marking BackColor as
					// resolved so the base does not resolve it again.
					requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
					     // if the property was specifically set then let defer to its value as they may have done it through
					// the SetInfo event
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) )
				{

					appearance.BackGradientStyle = GradientStyle.None;
					// XOR clears the BackGradientStyle flag for the same reason, leaving the base
					// to resolve only the remaining requested properties.
					requestedProps = requestedProps ^ AppearancePropFlags.BackGradientStyle;
				}
			}

			base.InitAppearance (ref appearance, ref requestedProps);
		}
		#endregion // InitAppearance

		#endregion // Methods        
    }
    #endregion //NavigationToolbarUIElement
}
