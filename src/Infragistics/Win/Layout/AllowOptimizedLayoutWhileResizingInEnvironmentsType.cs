namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Specifies the environments in which a layout manager may defer the layout of its items while its
	/// container is being resized.
	/// </summary>
	public enum AllowOptimizedLayoutWhileResizingInEnvironmentsType
	{
		/// <summary>
		/// The items are laid out on every change of the container's size.
		/// </summary>
		None,

		/// <summary>
		/// The layout may be deferred at design time and at run time.
		/// </summary>
		AllEnvironments
	}
}
