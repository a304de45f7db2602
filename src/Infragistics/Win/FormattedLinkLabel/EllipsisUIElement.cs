using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The UIElement object that represnts the ellipsis.
	/// </summary>
	/// <seealso cref="FormattedLinkEmbeddableUIElement"/>
	/// <seealso cref="UIElement"/>
	public class EllipsisUIElement : UIElement
	{
		#region Constants

		internal const string ELLIPSIS = "…";

		#endregion //Constants

		#region Member Variables

		/// <summary>
		/// Links this ellipsis to the trimmed section element, which supplies its appearance, node
		/// and underline style.
		/// </summary>
		private Infragistics.Win.FormattedLinkLabel.PositionElementsInfo.ElementTextTrimmingInfo trimmingInfo;

		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Constructs a new <see cref="EllipsisUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/>.</param>
		public EllipsisUIElement( UIElement parent ) : base( parent ) { }
		#endregion //Constructor

		#region Methods
		internal void Initialize( PositionElementsInfo.ElementTextTrimmingInfo trimmingInfo )
		{
			this.trimmingInfo = trimmingInfo;
		}
		#endregion //Methods

		#region UIElement class overrides

		#region InitAppearance
		/// <summary>
		/// Gets an <see cref="AppearanceData"/> containing the resolved appearance property values.
		/// </summary>
		/// <returns>An <see cref="AppearanceData"/> that contains the resolved property values.</returns>
		/// <param name="appData">Reference to an <see cref="AppearanceData"/> that contains the appearance property values that have been set.</param>
		/// <param name="flags">An <see cref="AppearancePropFlags"/> parameter which specifies the property values that have not been set and need to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// Resolve the appearance from the node of the trimmed section element.
			if ( this.trimmingInfo != null && this.trimmingInfo.nodeElem is SectionUIElement )
			{
				SectionUIElement sectionElem = this.trimmingInfo.nodeElem as SectionUIElement;

				NodeBase node = sectionElem.Node;
				if ( node != null )
					node.ResolveAppearance( ref appData, ref flags, sectionElem );
			}
		}
		#endregion //InitAppearance

		#region DrawForeground

		/// <summary>
		/// Draws the foreground image.
		/// </summary>
		/// <param name="drawParams">Parameters that can be used while drawing the foreground.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			FormattedTextUIElement formattedTextElem = (FormattedTextUIElement)this.GetAncestor( typeof( FormattedTextUIElement ) );
			FormattedTextUIStateInfo uiState = formattedTextElem != null ? formattedTextElem.UIStateInfo : null;

			// Without a FormattedTextUIElement ancestor there is no UI state, and nothing is
			// drawn.
			if ( uiState != null )
			{
				NodeBase node = this.Node;

				UnderlineStyle underline = node != null ? node.UnderlineStyleResolved : UnderlineStyle.Default;

				TextSectionUIElement.DrawTextHelper( ref drawParams, uiState, ELLIPSIS, this.RectInsideBorders, underline );
			}
		}
		#endregion //DrawForeground

		#region DrawBackColor - Not Supported

		/// <summary>
		/// Draw the BackColor.
		/// </summary>
		/// <param name="drawParams">Parameters that can be used while drawing the BackColor.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams ) { }

		#endregion //DrawBackColor - Not Supported

		#region DrawImageBackground (also includes gradients) - Not Supported

		/// <summary>
		/// Draws the image background.
		/// </summary>
		/// <param name="drawParams">Parameters that can be used while drawing the image background.</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams ) { }

		#endregion //DrawImageBackground (also includes gradients) - Not Supported

		#endregion //UIElement class overrides

		#region Properties

		#region Private

		/// <summary>
		/// Null when there is no trimming info or its element is not a SectionUIElement.
		/// </summary>
		private NodeBase Node
		{
			get
			{
				SectionUIElement sectionElem = this.trimmingInfo == null ? null : this.trimmingInfo.nodeElem as SectionUIElement;
				return sectionElem != null ? sectionElem.Node : null;
			}
		}

		#endregion //Private

		#endregion //Properties
	}
}
