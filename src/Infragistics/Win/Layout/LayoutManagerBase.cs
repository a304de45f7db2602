using System.Drawing;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// An abstract class providing basic functionality for a layout manager.
	/// </summary>
	public abstract class LayoutManagerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LayoutManagerBase"/> class.
		/// </summary>
		public LayoutManagerBase()
		{
		}

		/// <summary>
		/// Calculates the minimum size of the specified layout container.
		/// </summary>
		/// <param name="container">The container that is being laid out.</param>
		/// <param name="containerContext">Any context information for the container.</param>
		/// <returns>The minimum size of the container based on its childrens' sizes and current settings of the layout manager.</returns>
		public abstract Size CalculateMinimumSize(ILayoutContainer container, object containerContext);

		/// <summary>
		/// Calculates the preferred size of the specified layout container.
		/// </summary>
		/// <param name="container">The container that is being laid out.</param>
		/// <param name="containerContext">Any context information for the container.</param>
		/// <returns>The preferred size of the container based on its childrens' sizes and current settings of the layout manager.</returns>
		public abstract Size CalculatePreferredSize(ILayoutContainer container, object containerContext);

		/// <summary>
		/// Lays out the specified container using this layout manager.
		/// </summary>
		/// <param name="container">The container that is being laid out.</param>
		/// <param name="containerContext">Any context information for the container.</param>
		public abstract void LayoutContainer(ILayoutContainer container, object containerContext);

		#region LayoutItems

		private LayoutItemsCollection layoutItems;

		/// <summary>
		/// Gets a collection of <see cref="LayoutItemBase"/>-derived objects that are associated with this <see cref="LayoutManagerBase"/>.
		/// </summary>
		public LayoutItemsCollection LayoutItems
		{
			get
			{
				// Created on first access and tied to this manager.
				if (this.layoutItems == null)
					this.layoutItems = new LayoutItemsCollection(this);
				return this.layoutItems;
			}
		}
		#endregion //LayoutItems 

		/// <summary>
		/// Invalidates any cached layout information. The base implementation does nothing.
		/// </summary>
		public virtual void InvalidateLayout()
		{
		}

		/// <summary>
		/// Called when the associated layout items collection has been changed.
		/// </summary>
		/// <remarks><para class="body">The base implementation calls <see cref="LayoutManagerBase.InvalidateLayout"/>.</para></remarks>
        protected virtual void OnLayoutChanged()
        {
        	// The base behaviour only invalidates. An override that does not call the base skips
        	// InvalidateLayout.
        	this.InvalidateLayout();
        }

		/// <summary>
		/// Verifies if the contraints object is valid for the manager.
		/// </summary>
		/// <param name="constraint">The constraint object to verify.</param>
		internal void InternalValidateConstraints(object constraint)
		{
			// Gives code in the assembly access to the protected check. Whether a constraint is
			// accepted is decided entirely by the derived manager's ValidateConstraintObject.
			ValidateConstraintObject(constraint);
		}

		/// <summary>
		/// Called when a constraint object is being evaluated to ensure that is is valid for the layout manager.
		/// </summary>
		/// <param name="constraint">The constraint object to verify.</param>
		protected abstract void ValidateConstraintObject(object constraint);

		/// <summary>
		/// Internal entry point to the protected virtual, so callers in the assembly reach any
		/// override.
		/// </summary>
		internal void InternalOnLayoutChanged()
		{
			this.OnLayoutChanged();
		}
	}
}
