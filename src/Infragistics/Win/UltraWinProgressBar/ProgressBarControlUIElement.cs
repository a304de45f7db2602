using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Portable version of UltraControlUIElement.
	/// </summary>
	public class ProgressBarControlUIElement : ControlUIElementBase
	{
		#region Member Variables

		private	ProgressBarEmbeddableUIElement	progressBarElement;

		#endregion // Member Variables

		#region Constructor
		
		/// <summary>
		/// Initializes a new <see cref="ProgressBarControlUIElement"/>.
		/// </summary>
		/// <param name="progress">Progress bar instance.</param>
		public ProgressBarControlUIElement( UltraProgressBar progress ) :
			base( progress, progress )
		{
		}
		
		#endregion Constructor

		#region Base class overrides

		/// <summary>
		/// Positions the child elements of this ProgressBarControlUIElement.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The children are rebuilt on every layout pass. The same cached element is added
			// back, so it is not recreated.
			this.ChildElements.Clear();
			UIElement progressElement = this.ProgressBarElement;

			// The embedded element fills the area inside this element's borders.
			progressElement.Rect = this.RectInsideBorders;
			
			this.ChildElements.Add( progressElement );
		}

		#endregion Base class overrides

		#region Properties

		/// <summary>
		/// Returns the <see cref="UltraProgressBar"/> corresponding with this instance.
		/// </summary>
        [Browsable(false)]
        public UltraProgressBar UltraProgressBar
		{
			get { return (UltraProgressBar)this.Control; }
		}

		#region Private Properties

		/// <summary>
		/// Created lazily and then reused. The arguments are the owner context (null),
		/// includeEditElements and reserveSpaceForEditElements (both false), drawOuterBorders
		/// (true), and isToolTip (false).
		/// </summary>
		private	ProgressBarEmbeddableUIElement ProgressBarElement
		{
			get
			{
				if ( null == this.progressBarElement )
				{
					this.progressBarElement = new ProgressBarEmbeddableUIElement( this, 
																				  this.UltraProgressBar.ProgressBarOwner, 																				  
																				  this.UltraProgressBar.ProgressEditor, 
																				  null, 
																				  false,
																				  false,
																				  true,
																				  false );																																 			 
				}
				
				return this.progressBarElement;				
			}
		}

		#endregion Private Properties
		#region AppStyling

		#region UIRole

		/// <summary>
		/// Returns the common UIRole that applies to all areas of the control, such as the borders and background.
		/// </summary>
		/// <remarks>
		/// <para class="body">All areas of a progress bar always use the same UIRole.</para>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The control exposes only role 0. Borders, background and bar all resolve from
				// this role.
				return this.UltraProgressBar.ComponentRole.GetRole(0);
			}
		}
		#endregion //UIRole 
	
		#region RightToLeft

		/// <summary>
		/// Returns whether any text within this progress bar should read from right to left, as set on the control.
		/// </summary>
		public override RightToLeft RightToLeft
		{
			get {return this.Control.RightToLeft;}
		}
		#endregion //RightToLeft

		#endregion //AppStyling

		#endregion // Properties

	}
}
