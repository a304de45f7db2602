using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// A button that scrolls the items of a group one row up or down: the group whose item area
	/// holds it, or the selected group when the buttons stand in the group headers of the toolbox
	/// style. It is enabled while the group can scroll that way.
	/// </summary>
	public class ListbarScrollButtonUIElement : ScrollButtonUIElement
	{
		/// <summary>
		/// Initializes a new <see cref="ListbarScrollButtonUIElement"/>.
		/// </summary>
		public ListbarScrollButtonUIElement(UIElement parent, ScrollButton scrollButtonType)
			: base(parent, scrollButtonType)
		{
		}

		/// <summary>
		/// The group whose items the button scrolls.
		/// </summary>
		internal UltraExplorerBarGroup Group
		{
			get
			{
				UltraExplorerBar explorerBar = this.GetContext(typeof(UltraExplorerBar)) as UltraExplorerBar;

				if (null != explorerBar && explorerBar.IsToolboxStyle)
					return explorerBar.SelectedGroup;

				return this.GetContext(typeof(UltraExplorerBarGroup)) as UltraExplorerBarGroup;
			}
		}

		/// <summary>
		/// Enables the button while its group can scroll its way.
		/// </summary>
		internal void VerifyEnabledState()
		{
			UltraExplorerBarGroup group = this.Group;

			if (null == group)
				this.Enabled = false;
			else if (this.ScrollButtonType == ScrollButton.Up)
				this.Enabled = group.UpItemScrollButtonEnabledState;
			else
				this.Enabled = group.DownItemScrollButtonEnabledState;
		}

		/// <summary>
		/// Scrolls the group's items one row; returns false so the button keeps firing while held.
		/// </summary>
		protected override bool ButtonClick()
		{
			UltraExplorerBarGroup group = this.Group;

			if (null == group)
				return base.ButtonClick();

			group.DoVerticalScroll_Listbar(this.ScrollButtonType == ScrollButton.Up ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement);
			this.VerifyEnabledState();

			return !this.Enabled;
		}

		/// <summary>
		/// Resolves the appearance of the button from its group's scroll button appearances.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraExplorerBarGroup group = this.Group;

			if (null != group)
				group.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);

			base.InitAppearance(ref appearance, ref requestedProps);
		}
	}
}
