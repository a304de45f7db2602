namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Defines constants that can be used for the <see cref="GridBagConstraint.GridX"/> and <see cref="GridBagConstraint.GridY"/> properties on any <see cref="GridBagConstraint"/> instance.
	/// </summary>
	/// <seealso cref="GridBagConstraint.GridX"/>
	/// <seealso cref="GridBagConstraint.GridY"/>
	public sealed class GridBagConstraintConstants
	{
		/// <summary>
		/// Private so that no instance can ever be created. The class only holds the Relative (-1)
		/// and Remainder (0) values used by GridX and GridY.
		/// </summary>
		private GridBagConstraintConstants()
		{
		}

		/// <summary>
		/// Specifies that the <see cref="GridBagConstraint.GridX"/> or <see cref="GridBagConstraint.GridY"/> property should position the component next to or directly below the previous component added.
		/// </summary>
		public const int Relative = -1;

		/// <summary>
		/// Specifies that the <see cref="GridBagConstraint.GridX"/> or <see cref="GridBagConstraint.GridY"/> property should be specified as the last row or column.
		/// </summary>
		public const int Remainder = 0;
	}
}
