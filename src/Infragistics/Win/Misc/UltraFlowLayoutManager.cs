using System.ComponentModel;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A component that lays out the controls of its container one after another in rows, each at its
	/// preferred size, starting a new row where the container's width ends.
	/// </summary>
	[ToolboxItem( false )]
	public class UltraFlowLayoutManager : ControlLayoutManagerBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraFlowLayoutManager"/> class.
		/// </summary>
		public UltraFlowLayoutManager() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraFlowLayoutManager"/> class in a container.
		/// </summary>
		/// <param name="container">The container the component is added to.</param>
		public UltraFlowLayoutManager( IContainer container ) : base( container )
		{
		}

		#endregion //Constructors

		#region Properties

		private FlowLayoutManager FlowLayout
		{
			get { return (FlowLayoutManager)this.LayoutManager; }
		}

		/// <summary>
		/// Returns or sets where the controls of each row are placed across the container's width.
		/// </summary>
		[DefaultValue( DefaultableFlowLayoutAlignment.Default )]
		public DefaultableFlowLayoutAlignment HorizontalAlignment
		{
			get { return this.FlowLayout.HorizontalAlignment; }
			set
			{
				if ( value != this.FlowLayout.HorizontalAlignment )
				{
					this.FlowLayout.HorizontalAlignment = value;
					this.PerformLayout( true );
				}
			}
		}

		/// <summary>
		/// Returns or sets where the rows are placed within the container's height.
		/// </summary>
		[DefaultValue( DefaultableFlowLayoutAlignment.Default )]
		public DefaultableFlowLayoutAlignment VerticalAlignment
		{
			get { return this.FlowLayout.VerticalAlignment; }
			set
			{
				if ( value != this.FlowLayout.VerticalAlignment )
				{
					this.FlowLayout.VerticalAlignment = value;
					this.PerformLayout( true );
				}
			}
		}

		/// <summary>
		/// Returns or sets the space between two controls of a row.
		/// </summary>
		[DefaultValue( 0 )]
		public int HorizontalGap
		{
			get { return this.FlowLayout.HorizontalGap; }
			set
			{
				if ( value != this.FlowLayout.HorizontalGap )
				{
					this.FlowLayout.HorizontalGap = value;
					this.PerformLayout( true );
				}
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the flow layout manager that positions the controls.
		/// </summary>
		protected override LayoutManagerBase CreateLayoutManager()
		{
			return new FlowLayoutManager();
		}

		/// <summary>
		/// The controls flow in the order of the container's controls and need no constraint.
		/// </summary>
		/// <param name="layoutItem">The layout item to initialize.</param>
		protected override void InitializeConstraint( ControlLayoutItem layoutItem )
		{
		}

		#endregion //Methods
	}
}
