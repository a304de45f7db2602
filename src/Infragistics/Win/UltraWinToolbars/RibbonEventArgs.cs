using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Simple event args to pass a <see cref="RibbonGroup"/> instance.
	/// </summary>
	public class RibbonGroupEventArgs : EventArgs
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="group">The associated <see cref="RibbonGroup"/>.</param>
		public RibbonGroupEventArgs(RibbonGroup group)
		{
			// Assigned before the field declaration below; field order does not matter in C#.
			this.group = group;
		}

		private RibbonGroup group;

		/// <summary>
		/// Returns the associated RibbonGroup.
		/// </summary>
		public RibbonGroup Group
		{
			get { return this.group; }
		}
	}

	/// <summary>
	/// Simple event args to pass a <see cref="RibbonTab"/> instance.
	/// </summary>
	public class RibbonTabEventArgs : EventArgs
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="tab">The associated <see cref="RibbonTab"/>.</param>
		public RibbonTabEventArgs(RibbonTab tab)
		{
			// Stored as passed; the args carry no cancel flag, so handlers can only observe.
			this.tab = tab;
		}

		private RibbonTab tab;

		/// <summary>
		/// Returns the associated RibbonTab.
		/// </summary>
		public RibbonTab Tab
		{
			get { return this.tab; }
		}
	}
}
