using System;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinProgressBar
{
    /// <summary>
    /// Class that is used on the parent class of ProgressBarUIElement, exposing necessary info
    /// that is used  to draw a progress bar (e.g. <see cref="IProgressBarInfo.Value"/>, <see cref="IProgressBarInfo.Maximum"/>, etc.).
    /// </summary>
	public class ProgressBarEmbeddableOwner : EmbeddableEditorOwnerBase
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="ProgressBarEmbeddableOwner"/>.
		/// </summary>
		/// <param name="progressBar">Progress bar instance.</param>
		public ProgressBarEmbeddableOwner( UltraProgressBar progressBar )
		{
			// A progress bar is required, because every member below reads from it.
			if ( progressBar == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_146" ) );

			this.progressBar = progressBar;
		}

		#endregion Constructor

		#region Member Variables

		private UltraProgressBar progressBar;

		#endregion Member Variables

        /// <summary>
        /// Returns the Maximum value of the progress bar.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns>Maximum value of the progress bar.</returns>
        public override object GetMaxValue( object ownerContext )
		{
			return this.progressBar.Maximum;
		}

        /// <summary>
        /// Returns the Minimum value of the progress bar.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns>Minimum value of the progress bar.</returns>
        public override object GetMinValue( object ownerContext )
		{
			return this.progressBar.Minimum;
		}

        /// <summary>
        /// Returns a boolean that specifies whether the <see cref="UltraProgressBar"/> is in design mode.
        /// </summary>
        public override bool DesignMode
		{
			get { return this.progressBar.IsDesignMode; }
		}

        /// <summary>
        /// Returns the <see cref="UltraProgressBar"/>.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns>The <see cref="UltraProgressBar"/>.</returns>
        public override System.Windows.Forms.Control GetControl( object ownerContext )
		{
			return this.progressBar;
		}

        /// <summary>
        /// Returns the <see cref="System.Type"/> of the progress bar.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns>The <see cref="System.Type"/> of the progress bar (integer).</returns>
        public override System.Type GetDataType( object ownerContext )
		{
			// The data type is always int. The value, minimum and maximum are treated as integers
			// throughout.
			return typeof( int );
		}

        /// <summary>
        /// Retrieves properties that are used for displaying this bar's text using a format.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <param name="format">The percentage format of the bar's text.</param>
        /// <param name="provider">The format's provider.</param>
        public override void GetFormatInfo( object ownerContext, out string format, out System.IFormatProvider provider )
		{
			format = this.progressBar.PercentFormat;
			provider = this.progressBar.FormatInfo;
		}

        /// <summary>
        /// Returns the Value of the progress bar.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns></returns>
        public override object GetValue( object ownerContext )
		{
			return this.progressBar.Value;
		}

        /// <summary>
        /// Returns a boolean indicating whether the progress bar is enabled.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns>Returns <c>True</c> if the progress bar is enabled, otherwise <c>False</c>.</returns>
        public override bool IsEnabled( object ownerContext )
		{
			return this.progressBar.Enabled;
		}

        /// <summary>
        /// Returns a boolean determining whether this progress bar is nullable.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns></returns>
        public override bool IsNullable( object ownerContext )
		{
			// Never nullable. A missing value is shown as 0 rather than as empty.
			return false;
		}

		#region AppStyling

        #region ResolveAppearance

        /// <summary>
        /// Resolves the associated appearance.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <param name="appearance">A reference to an <see cref="AppearanceData"/> structure which will be populated with the resolved properties.</param>
        /// <param name="requestedProps">A reference to the properties which are being requested.</param>
        /// <param name="area">Any <see cref="EmbeddableEditorArea"/>; only <see cref="EmbeddableEditorArea.Value"/> is resolved.</param>
        /// <param name="hotTracking">Not applicable.</param>
        /// <param name="customArea">This parameter is not used.</param>
        public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			// Only the Value area is resolved. For every other area, returning false leaves
			// resolution to the caller.
			if( area != EmbeddableEditorArea.Value ) return false;

			ComponentRole componentRole = this.progressBar.ComponentRole;

			// The resolution order decides whether the style role is applied before or after the
			// control's own appearance. Because resolution fills only the properties still
			// requested, whichever source is applied first takes precedence.
			ResolutionOrderInfo orderInfo = ComponentRole.GetResolutionOrderInfo(componentRole);
			UIRole uiRole = componentRole.GetRole(0);

			if (orderInfo.UseStyleBefore )
			{
				uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			if ( orderInfo.UseControlInfo )
			{
				// The last argument is false. Its meaning is defined by the
				// UltraProgressBar.ResolveAppearance helper.
				UltraProgressBar.ResolveAppearance( this.progressBar, ref appearance, ref requestedProps, false );
			}

			if ( orderInfo.UseStyleAfter )
			{
				uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			return true;
		}		
		
		#endregion //ResolveAppearance

		#endregion //AppStyling

        /// <summary>
        /// Returns a boolean object determining whether this object should draw a focus rectangle.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns>Boolean object determining whether this object should try to draw a focus rectangle.</returns>
        public override bool ShouldDrawFocus(object ownerContext)
		{
			return this.progressBar.Focused;
		}

        /// <summary>
        /// Gets the border style of the progress bar embeddable object. Always returns <c>True</c> due to progress bars containing borders.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <param name="borderStyle">Border style of the progress bar embeddable object.</param>
        /// <returns></returns>
        public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
		{
			borderStyle = this.progressBar.BorderStyleResolved;
			// Always true, so that the control's resolved border style is always used.
			return true;
		}

        /// <summary>
        /// Returns 'True' if the progress bar is vertical; 'False' if it is horizontal.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns>'True' if the progress bar is vertical; 'False' if it is horizontal.</returns>
        public override bool IsVertical( object ownerContext )
		{
			return this.progressBar.Orientation == System.Windows.Forms.Orientation.Vertical;
		}

        /// <summary>
        /// Gets the <see cref="UltraWinProgressBar.ProgressBarEditor"/> instance used by the current instance. 
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns></returns>
        public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return this.progressBar.ProgressEditor;
		}

        /// <summary>
        /// Gets the <see cref="EmbeddableUIElementBase"/> associated with the current instance. 
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns></returns>
        public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			// Returns null before the main element exists. Otherwise it returns the first
			// embeddable element found among the main element's descendants.
			UIElement element = ((IUltraControlElement)this.progressBar).MainUIElement;

			if (element == null)
				return null;

            return element.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase; 
		}

		#region AppStyling

        /// <summary>
        /// Gets the <see cref="ComponentRole"/> of the <see cref="UltraProgressBar"/>.
        /// </summary>
        /// <param name="ownerContext">This parameter is not used.</param>
        /// <returns>The <see cref="ComponentRole"/> of the <see cref="UltraProgressBar"/>.</returns>
        public override ComponentRole GetComponentRole(object ownerContext)
		{
			return this.progressBar.ComponentRole;		
		}

		#endregion //AppStyling
		
	}
}
