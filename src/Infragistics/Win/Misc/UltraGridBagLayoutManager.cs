using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A component that lays out the controls of its container in a grid bag layout, each control at the
	/// cell, span, weights, fill and anchor of its <see cref="GridBagConstraint"/>.
	/// </summary>
	[ToolboxItem( false )]
	public class UltraGridBagLayoutManager : ControlLayoutManagerBase
	{
		#region Member Variables

		private AllowOptimizedLayoutWhileResizingInEnvironmentsType allowOptimizedLayoutWhileResizingInEnvironments = AllowOptimizedLayoutWhileResizingInEnvironmentsType.None;

		#endregion //Member Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraGridBagLayoutManager"/> class.
		/// </summary>
		public UltraGridBagLayoutManager() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraGridBagLayoutManager"/> class in a container.
		/// </summary>
		/// <param name="container">The container the component is added to.</param>
		public UltraGridBagLayoutManager( IContainer container ) : base( container )
		{
		}

		#endregion //Constructors

		#region Properties

		private GridBagLayoutManager GridBagLayout
		{
			get { return (GridBagLayoutManager)this.LayoutManager; }
		}

		/// <summary>
		/// Returns or sets whether the columns take the container's extra width when no control has a horizontal weight.
		/// </summary>
		[DefaultValue( false )]
		public bool ExpandToFitWidth
		{
			get { return this.GridBagLayout.ExpandToFitWidth; }
			set
			{
				if ( value != this.GridBagLayout.ExpandToFitWidth )
				{
					this.GridBagLayout.ExpandToFitWidth = value;
					this.PerformLayout( true );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the rows take the container's extra height when no control has a vertical weight.
		/// </summary>
		[DefaultValue( false )]
		public bool ExpandToFitHeight
		{
			get { return this.GridBagLayout.ExpandToFitHeight; }
			set
			{
				if ( value != this.GridBagLayout.ExpandToFitHeight )
				{
					this.GridBagLayout.ExpandToFitHeight = value;
					this.PerformLayout( true );
				}
			}
		}

		/// <summary>
		/// Returns or sets the environments in which the layout may be deferred while the container is resized.
		/// </summary>
		[DefaultValue( AllowOptimizedLayoutWhileResizingInEnvironmentsType.None )]
		public AllowOptimizedLayoutWhileResizingInEnvironmentsType AllowOptimizedLayoutWhileResizingInEnvironments
		{
			get { return this.allowOptimizedLayoutWhileResizingInEnvironments; }
			set { this.allowOptimizedLayoutWhileResizingInEnvironments = value; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Sets the grid bag constraint of the specified control and lays the container out again.
		/// </summary>
		/// <param name="control">The control whose constraint is set.</param>
		/// <param name="constraint">The new constraint.</param>
		public void SetGridBagConstraint( Control control, GridBagConstraint constraint )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, true );

			if ( null == item || null == constraint || item.Constraint == constraint )
				return;

			GridBagConstraint oldConstraint = item.Constraint as GridBagConstraint;
			if ( null != oldConstraint )
				oldConstraint.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			item.Constraint = constraint;
			constraint.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.LayoutManager.LayoutItems.Contains( item ) )
				this.LayoutManager.LayoutItems.SetConstraint( item, constraint );

			this.PerformLayout( true );
		}

		/// <summary>
		/// Returns the grid bag layout manager that positions the controls.
		/// </summary>
		protected override LayoutManagerBase CreateLayoutManager()
		{
			return new GridBagLayoutManager();
		}

		/// <summary>
		/// Gives a control's layout item a new grid bag constraint, whose changes lay the container out again.
		/// </summary>
		/// <param name="layoutItem">The layout item to initialize.</param>
		protected override void InitializeConstraint( ControlLayoutItem layoutItem )
		{
			if ( layoutItem.Constraint is GridBagConstraint )
				return;

			GridBagConstraint constraint = new GridBagConstraint();
			constraint.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			layoutItem.Constraint = constraint;
		}

		/// <summary>
		/// Lays the container out again when a control's constraint changes.
		/// </summary>
		/// <param name="propChangeInfo">The change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			if ( propChangeInfo.Source is GridBagConstraint )
				this.PerformLayout( true );
			else
				base.OnSubObjectPropChanged( propChangeInfo );
		}

		#endregion //Methods
	}
}
