using System.Linq;
using Scrolls = System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Win.Touch;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Exposes properties for scrolling size, position, and range.
	/// </summary>
	// note: This wrapper class is created to wrap proper logic
	// into the basic value type properties as well as convert the
	// scrollbar values between that of the scrollbar subobject
	// and that of the panel being scrolled.

	public class ScrollProperties : Infragistics.Shared.SubObjectBase
	{
		// private fields
		private System.Windows.Forms.ScrollProperties backingProps;
		/// <summary>
		/// The panel whose scroll bar these values belong to.
		/// </summary>
		private UltraPanel owner;

		internal ScrollProperties(UltraPanel owner, System.Windows.Forms.ScrollProperties backingProps) 
		{
			this.owner = owner;
			this.backingProps = backingProps;
		}
		/// <summary>
		/// Gets or sets a value indicating whether the control's scrollbar is enabled.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return backingProps.Enabled;
			}
			set
			{
				// Setters return early when the value is unchanged, so a change notification is
				// raised only for a real change.
				if (this.backingProps.Enabled == value) return;
				this.backingProps.Enabled = value;
				this.NotifyPropChange(PanelPropertyIds.Enabled);
				
			}
		}
		/// <summary>
		/// Gets or sets the value to be added to or subtracted from the <see cref="ScrollProperties.Value"/> property when the scroll box is moved a large distance.
		/// </summary>
		public int LargeChange
		{
			get
			{
				return backingProps.LargeChange;
			}
			set
			{
				if (this.backingProps.LargeChange == value)return;
				this.backingProps.LargeChange = value;
				this.NotifyPropChange(PanelPropertyIds.LargeChange);
			}
		}

		/// <summary>
		/// Gets or sets the upper limit of <see cref="ScrollProperties.Value"/>.
		/// </summary>
		public int Maximum
		{
			get
			{
				return backingProps.Maximum;
			}
			set
			{
				if (this.backingProps.Maximum == value)return;
				// Passed straight to the backing scroll properties; ordering against Minimum and
				// any range checks are theirs.
				this.backingProps.Maximum = value;
				this.NotifyPropChange(PanelPropertyIds.Maximum);
			}
		}

		/// <summary>
		/// Gets or sets the lower limit of <see cref="ScrollProperties.Value"/>.
		/// </summary>
		public int Minimum
		{
			get
			{
				return backingProps.Minimum;
			}
			set
			{
				if (this.backingProps.Minimum==value)return;
				this.backingProps.Minimum = value;
				this.NotifyPropChange(PanelPropertyIds.Minimum);

			}
		}
		/// <summary>
		/// Gets or sets a value to be added to or subtracted from the <see cref="ScrollProperties.Value"/> property when the scroll box is moved a small distance.
		/// </summary>
		public int SmallChange
		{
			get
			{
				return backingProps.SmallChange;
			}
			set
			{
				if (this.backingProps.SmallChange == value)return;
				this.backingProps.SmallChange = value;
				this.NotifyPropChange(PanelPropertyIds.SmallChange);
			}
		}
		/// <summary>
		/// Gets or sets a numeric value that represents the current position of the scroll box on the scroll bar control.
		/// </summary>
		public int Value
		{
			get
			{
				return backingProps.Value;
			}
			set
			{
				// An equal value returns here before any assignment or notification.
				if (this.backingProps.Value == value) return;
				this.backingProps.Value = value;

				// the backing scroll properties may not keep the value on the first
				// assignment, so it is applied again when it differs.
				//
				if ((this.backingProps.Value != value))
				{
					this.backingProps.Value = value;
				}

				// Raised even if the second assignment still left the backing value different from
				// the one requested.
				this.NotifyPropChange(PanelPropertyIds.Value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the scroll bar is visible.
		/// </summary>
		public bool Visible
		{
			get
			{
				return backingProps.Visible;
			}
			set
			{
				if (this.backingProps.Visible == value) return;
				this.backingProps.Visible = value;
				this.NotifyPropChange(PanelPropertyIds.Visible);

			}
		}
	}
}
