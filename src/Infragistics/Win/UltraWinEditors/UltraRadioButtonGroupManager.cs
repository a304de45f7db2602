using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Groups UltraRadioButtons that need not share a parent: of the radio buttons registered with one
	/// manager (each through its <see cref="UltraRadioButton.GroupManager"/>) only one is checked at a
	/// time, or none when <see cref="AllowAllUp"/> is true. The manager's appearances apply to all of them.
	/// </summary>
	public class UltraRadioButtonGroupManager : UltraComponentBase
	{
		private readonly List<UltraRadioButton> radioButtons = new List<UltraRadioButton>();
		private bool allowAllUp;
		private Appearance appearance;
		private Appearance checkedAppearance;
		private Appearance hotTrackingAppearance;

		/// <summary>
		/// Creates a group manager with no radio buttons.
		/// </summary>
		public UltraRadioButtonGroupManager()
		{
		}

		/// <summary>
		/// Creates a group manager in the container.
		/// </summary>
		public UltraRadioButtonGroupManager(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>
		/// True if every radio button of the group may be unchecked at once.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowAllUp
		{
			get { return this.allowAllUp; }
			set
			{
				if (this.allowAllUp == value)
					return;

				this.allowAllUp = value;
				this.NotifyPropChange(RadioButtonGroupManagerPropertyIds.AllowAllUp);
			}
		}

		/// <summary>The appearance of the group's radio buttons.</summary>
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get { return this.GetAppearance(ref this.appearance); }
		}

		/// <summary>True if the appearance has been created.</summary>
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return this.appearance != null; }
		}

		/// <summary>The appearance of the group's checked radio button.</summary>
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase CheckedAppearance
		{
			get { return this.GetAppearance(ref this.checkedAppearance); }
		}

		/// <summary>True if the checked appearance has been created.</summary>
		[Browsable(false)]
		public bool HasCheckedAppearance
		{
			get { return this.checkedAppearance != null; }
		}

		/// <summary>The appearance of a radio button of the group while the mouse is over it.</summary>
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackingAppearance
		{
			get { return this.GetAppearance(ref this.hotTrackingAppearance); }
		}

		/// <summary>True if the hot tracking appearance has been created.</summary>
		[Browsable(false)]
		public bool HasHotTrackingAppearance
		{
			get { return this.hotTrackingAppearance != null; }
		}

		private AppearanceBase GetAppearance(ref Appearance field)
		{
			if (field == null)
			{
				field = new Appearance();
				field.SubObjectPropChanged += this.OnAppearanceChanged;
			}
			return field;
		}

		private void OnAppearanceChanged(PropChangeInfo propChange)
		{
			RadioButtonGroupManagerPropertyIds id = propChange.Source == this.checkedAppearance ? RadioButtonGroupManagerPropertyIds.CheckedAppearance
				: propChange.Source == this.hotTrackingAppearance ? RadioButtonGroupManagerPropertyIds.HotTrackingAppearance
				: RadioButtonGroupManagerPropertyIds.Appearance;

			this.NotifyPropChange(id, propChange);
		}

		/// <summary>
		/// The radio buttons of the group.
		/// </summary>
		public UltraRadioButton[] GetRadioButtons()
		{
			return this.radioButtons.ToArray();
		}

		/// <summary>
		/// The radio buttons of the group, without the one given (when not null).
		/// </summary>
		internal IEnumerable<UltraRadioButton> GetAllRadioButtonsInGroup(UltraRadioButton excluded)
		{
			List<UltraRadioButton> result = new List<UltraRadioButton>(this.radioButtons);
			if (excluded != null)
				result.Remove(excluded);
			return result;
		}

		/// <summary>Adds the radio button to the group.</summary>
		internal void Register(UltraRadioButton radioButton)
		{
			if (!this.radioButtons.Contains(radioButton))
				this.radioButtons.Add(radioButton);
		}

		/// <summary>Takes the radio button out of the group.</summary>
		internal void Unregister(UltraRadioButton radioButton)
		{
			this.radioButtons.Remove(radioButton);
		}

		/// <summary>
		/// Releases the appearances; the radio buttons hear of it through Disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (Appearance appearance in new Appearance[] { this.appearance, this.checkedAppearance, this.hotTrackingAppearance })
				{
					if (appearance != null)
						appearance.SubObjectPropChanged -= this.OnAppearanceChanged;
				}
			}

			base.Dispose(disposing);
		}
	}
}
