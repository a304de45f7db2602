using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Layout item for the add-group button shown on a tab during design-time customization.
	/// </summary>
	internal class NewRibbonGroupLayoutItem : RibbonLayoutItemBase
	{
		RibbonTab tab = null;

		internal NewRibbonGroupLayoutItem(RibbonTab tab)
		{
			this.tab = tab;
			this.Constraint.Fill = Layout.FillType.Vertical;
		}

		/// <summary>
		/// Indicates whether the ribbon group should be displayed on the ribbon
		/// </summary>
		protected internal override bool IsVisible
		{
			get
			{
				return
					null != this.tab.Ribbon &&
					this.tab.Ribbon.IsDesignMode &&
					this.tab.Ribbon.ToolbarsManager.Customizing;
			}
		}

		/// <summary>
		/// Returns the minimum size at which the item should be given to maintain proper visual organization
		/// </summary>
		protected internal override Size MinimumSize
		{
			get
			{
				// Empty size when there is no ribbon or manager.
				Size size = Size.Empty;
				if(this.tab.Ribbon != null && this.tab.Ribbon.ToolbarsManager != null)
					size = this.tab.Ribbon.ToolbarsManager.NewRibbonGroupButtonSize; 

				return size; 
			}
		}

		/// <summary>Returns the preferred size at which the item should be given</summary>
		protected internal override Size PreferredSize
		{ 
			get { return this.MinimumSize; }
		}

		/// <summary>
		/// Empty override: the size comes from the manager each time, so there is no cache to
		/// clear.
		/// </summary>
		protected internal override void ResetCachedSizes()
		{
			// do nothing
		}

		internal RibbonTab Tab
		{
			get{ return this.tab;}
		}
	}
}
