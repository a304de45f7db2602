using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Ui element for the connector between a group by row and it's parent.
    /// </summary>
    public class GroupByRowConnectorUIElement : UIElement
    {
        #region Constructor

		/// <summary>
		/// Lets the element be built before a row is known; Initialize must run before GroupByRow,
		/// appearance, border or role are read, since each of them casts PrimaryContext.
		/// </summary>
		internal GroupByRowConnectorUIElement(UIElement parent)
			: base(parent)
		{
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent UIElement</param>
        /// <param name="groupByRow">The UltraGridGroupByRow for which this element represents</param>
        public GroupByRowConnectorUIElement( UIElement parent, UltraGridGroupByRow groupByRow) : this(parent)
        {
			this.Initialize(groupByRow);
        }

		/// <summary>
		/// Can be called again to rebind a reused element to another group by row without
		/// constructing a new one.
		/// </summary>
		internal void Initialize(UltraGridGroupByRow groupByRow)
		{
			this.PrimaryContext = groupByRow;

		}
        #endregion //Constructor

        #region GroupByRow

        /// <summary>
        /// Cast of PrimaryContext; yields null before Initialize, and every member below
        /// dereferences it without a check.
        /// </summary>
        internal UltraGridGroupByRow GroupByRow
		{
			get { return (UltraGridGroupByRow)this.PrimaryContext; }
		}
		#endregion //GroupByRow

		#region InitAppearance

		/// <summary>
		/// Initializes an appearance structure with resolved appearance values.
		/// </summary>
		/// <param name="appData">Reference to an <see cref="Infragistics.Win.AppearanceData"/> structure to be initialized.</param>
		/// <param name="flags">Specifies which appearance properties have not initialized yet. Contains flags for the properties that still have to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			this.GroupByRow.ResolveGroupByConnectorAppearance( ref appData, ref flags );
		}

		#endregion InitAppearance

		#region DrawChildBorders

		/// <summary>
		/// Gets a value determining how the border should 
		/// be drawn using the <see cref="System.Windows.Forms.ControlPaint"/> methods.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// A top-level group by row has no parent to connect to, so no border is drawn and
				// the connector stays invisible.
				if ( null == this.GroupByRow.ParentRow )
					return UIElementBorderStyle.None;

				return this.GroupByRow.BorderStyleResolved;
			}
		}

		/// <summary>
		/// Indicates which sides of the element should be drawn reflected by the BorderStyle property.
		/// </summary>
		/// <value>Bitwise value indicating which sides to draw the border on reflected by the <see cref="UIElement.BorderStyle"/> property.</value>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				// Only the left edge is drawn, so the border renders as a single vertical line
				// toward the parent row.
				return System.Windows.Forms.Border3DSide.Left;
			}
		}
		#endregion //DrawChildBorders

        #region UIRole

        /// <summary>
        /// Returns the <see cref="UIRole"/> that is applicable to the element
        /// </summary>
        /// <remarks>
        /// The default implementation determines if the role applies based on the 
        /// <see cref="UIElement.ElementRole"/> which is a legacy mechanism 
        /// to assign a pseudo UIRole to an element.
        /// </remarks>            
        public override UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.GroupByRow.BandInternal, StyleUtils.Role.GroupByRowConnector);
            }
        }

        #endregion //UIRole

	}
}
