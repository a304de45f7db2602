using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// ListViewItemCheckBoxUIElement.
	/// </summary>
	public class UltraListViewItemCheckBoxUIElement : CheckBoxUIElement
	{
		/// <summary>
		/// isInOnCheckStateChanged
		/// </summary>
		private bool isInOnCheckStateChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="checkState">checkState</param>
		public UltraListViewItemCheckBoxUIElement(UltraListViewItemUIElement parent, CheckState checkState) : base(parent)
		{
			// Since this is an exposed constructor we need to do our own init.
			Initialize(checkState);
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="checkState">checkState</param>
		public void Initialize(CheckState checkState)
		{
			this.InitializeState(true, checkState);
		}

		/// <summary>
		/// Get Item
		/// </summary>
		public UltraListViewItem Item
		{
			get
			{
				UltraListViewItemUIElement element = this.GetAncestor(typeof(UltraListViewItemUIElement)) as UltraListViewItemUIElement;
				// Throws if this element is not inside an UltraListViewItemUIElement.
				return element.Item;
			}
		}

		/// <summary>
		/// Get ListView
		/// </summary>
		public UltraListView ListView
		{
			get { return this.Item.Control; }
		}

		/// <summary>
		/// ThreeState
		/// </summary>
		public override bool ThreeState
		{
			get
			{
				UltraListViewListSettingsBase listSettings = this.ListView.ViewSettings as UltraListViewListSettingsBase;

				if (listSettings == null)
					return false;

				return listSettings.CheckBoxStyle == CheckBoxStyle.TriState;
			}

			// Writes are ignored; ThreeState always follows the view's CheckBoxStyle.
			set { /* Nada. Set by Resolved Settings. */}
		}

		/// <summary>
		/// OnCheckStateChange
		/// </summary>
		protected override void OnCheckStateChange()
		{
			// Setting CheckState below fires this handler again; the flag stops that from
			// recursing.
			if (this.isInOnCheckStateChanged)
				return;

			try
			{
				this.isInOnCheckStateChanged = true;

				this.Item.CheckState = this.CheckState;
				// The value is read back because the item may reject or change the new state, and
				// the box must show what the item holds.
				this.CheckState = this.Item.CheckState;
			}
			finally
			{
				this.isInOnCheckStateChanged = false;
			}
		}

		/// <summary>
		/// Overridden. Called when the state of the element needs to be redrawn.
		/// </summary>
		/// <param name="drawParams">Contains required information for component to redraw itself</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Do not draw the back color since we're drawing a checkbox.
			//
		}

		/// <summary>
		/// Notification that the UI element should draw its image background.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// Nada.
		}

		internal static CheckState GetNextCheckState(CheckState currentValue, CheckBoxStyle checkBoxStyle)
		{
			// Cycles Unchecked to Checked, then to Indeterminate in TriState or back to Unchecked
			// otherwise; Indeterminate goes to Unchecked. The None style always gives Unchecked.
			if (checkBoxStyle == CheckBoxStyle.None)
			{
				return CheckState.Unchecked;
			}

			// Always default to Checked.
			if (currentValue == CheckState.Unchecked)
				return CheckState.Checked;

			bool toTriState = checkBoxStyle == CheckBoxStyle.TriState;

			if (currentValue == CheckState.Checked)
			{
				if (!toTriState)
					return CheckState.Unchecked;

				return CheckState.Indeterminate;
			}

			// Default.
			return CheckState.Unchecked;
		}
	}
}
