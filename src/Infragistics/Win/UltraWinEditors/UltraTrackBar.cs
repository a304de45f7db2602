using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A track bar control: a <see cref="TrackBarEditor"/> kept in edit mode over the control's value, between
	/// its <see cref="MinValue"/> and <see cref="MaxValue"/>. The keys the control gets go to the editor.
	/// </summary>
	[DefaultProperty("Value")]
	[DefaultEvent("ValueChanged")]
	[LocalizedDescription("LD_UltraTrackBar")]
	public class UltraTrackBar : UltraControlBase, IProvidesEmbeddableEditor
	{
		private const int DefaultMinValueOfControl = TrackBarEditor.DefaultMinValue;
		private const int DefaultMaxValueOfControl = TrackBarEditor.DefaultMaxValue;

		private TrackBarEditor trackBarEditor;
		private UltraTrackBarOwnerInfo ownerInfo;
		private UltraTrackBarUIElement mainElement;
		private AppearanceHolder appearanceHolder;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		private int minValue = DefaultMinValueOfControl;
		private int maxValue = DefaultMaxValueOfControl;
		private object value = DefaultMinValueOfControl;
		private Size padding = Size.Empty;

		/// <summary>
		/// Creates a horizontal track bar from 0 to 10, at 0.
		/// </summary>
		public UltraTrackBar()
		{
			this.SetStyle(ControlStyles.Selectable, true);
		}

		#region Editor and owner

		/// <summary>The editor the control shows its value with.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TrackBarEditor TrackBarEditor
		{
			get
			{
				if (this.trackBarEditor == null)
				{
					this.trackBarEditor = new TrackBarEditor(this.OwnerInfo);
					this.trackBarEditor.ValueChanged += this.OnEditorValueChanged;
					this.trackBarEditor.SubObjectPropChanged += this.OnEditorPropChanged;
				}
				return this.trackBarEditor;
			}
		}

		EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get { return this.TrackBarEditor; }
		}

		internal UltraTrackBarOwnerInfo OwnerInfo
		{
			get
			{
				if (this.ownerInfo == null)
					this.ownerInfo = new UltraTrackBarOwnerInfo(this);
				return this.ownerInfo;
			}
		}

		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		/// <summary>The control's main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.mainElement == null)
					this.mainElement = new UltraTrackBarUIElement(this);
				return this.mainElement;
			}
		}

		/// <summary>The track bar's component role.</summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraTrackBar);
		}

		internal void OnAppStyleChanged()
		{
			StyleUtils.DirtyCachedPropertyVals(this);

			if (this.mainElement != null)
				this.mainElement.DirtyChildElements(true);
		}

		#endregion //Editor and owner

		#region Value

		/// <summary>
		/// The value (an int, or null); the editor's changes come back into it.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object ValueObject
		{
			get { return this.value; }
			set
			{
				if (this.TrackBarEditor.IsInEditMode)
					this.TrackBarEditor.Value = value;
				else
					this.SetValueInternal(value);
			}
		}

		/// <summary>
		/// The value, between <see cref="MinValue"/> and <see cref="MaxValue"/>.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(DefaultMinValueOfControl)]
		public int Value
		{
			get
			{
				object current = this.ValueObject;
				return current is int ? (int)current : this.minValue;
			}
			set
			{
				if (value < this.minValue || value > this.maxValue)
					throw new ArgumentOutOfRangeException("Value", SR.GetString("LE_ArgumentOutOfRangeException_107"));

				this.ValueObject = value;
			}
		}

		/// <summary>The smallest value.</summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(DefaultMinValueOfControl)]
		public int MinValue
		{
			get { return this.minValue; }
			set
			{
				if (this.minValue == value)
					return;

				this.minValue = value;
				this.maxValue = Math.Max(this.maxValue, value);
				this.ClampValue();
			}
		}

		/// <summary>The largest value.</summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(DefaultMaxValueOfControl)]
		public int MaxValue
		{
			get { return this.maxValue; }
			set
			{
				if (this.maxValue == value)
					return;

				this.maxValue = value;
				this.minValue = Math.Min(this.minValue, value);
				this.ClampValue();
			}
		}

		/// <summary>Raised when the value changes.</summary>
		public event EventHandler ValueChanged;

		/// <summary>Raises <see cref="ValueChanged"/>.</summary>
		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = this.ValueChanged;
			if (handler != null)
				handler(this, e);
		}

		private void ClampValue()
		{
			int current = this.Value;
			int clamped = Math.Max(this.minValue, Math.Min(this.maxValue, current));

			if (clamped != current)
				this.ValueObject = clamped;
			else if (this.mainElement != null)
				this.mainElement.DirtyChildElements(true);
		}

		private void SetValueInternal(object newValue)
		{
			if (Equals(this.value, newValue))
				return;

			this.value = newValue;

			if (this.mainElement != null)
				this.mainElement.DirtyChildElements(true);

			this.OnValueChanged(EventArgs.Empty);
		}

		private void OnEditorValueChanged(object sender, EventArgs e)
		{
			this.SetValueInternal(this.TrackBarEditor.EditorValue);
		}

		private void OnEditorPropChanged(PropChangeInfo propChange)
		{
			if (this.mainElement != null)
				this.mainElement.DirtyChildElements(true);

			this.Invalidate();
		}

		#endregion //Value

		#region Layout and appearance

		/// <summary>The orientation of the track (the editor's).</summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get { return this.TrackBarEditor.Orientation; }
			set { this.TrackBarEditor.Orientation = value; }
		}

		/// <summary>The control's appearance.</summary>
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.OnEditorPropChanged;
				}
				return this.appearanceHolder.Appearance;
			}
			set
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.OnEditorPropChanged;
				}
				this.appearanceHolder.Appearance = value;
			}
		}

		/// <summary>True if the appearance has been created.</summary>
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>The style of the editor's buttons.</summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(UIElementButtonStyle.Default)]
		public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set
			{
				if (this.buttonStyle == value)
					return;

				this.buttonStyle = value;
				StyleUtils.DirtyCachedPropertyVals(this);
				this.Invalidate();
			}
		}

		/// <summary>The button style the style library or the control gives, else Button.</summary>
		[Browsable(false)]
		public UIElementButtonStyle ButtonStyleResolved
		{
			get { return StyleUtils.GetResolvedButtonStyle(this, StyleUtils.GetMainRole(this), this.buttonStyle, UIElementButtonStyle.Button); }
		}

		/// <summary>
		/// Resolves the control's appearance: the style's and the control's, in the style's resolution order.
		/// </summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
			UIRole mainRole = StyleUtils.GetMainRole(this);

			if (resolutionOrder.UseStyleBefore && mainRole != null)
				mainRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (resolutionOrder.UseControlInfo && this.HasAppearance)
				this.appearanceHolder.Appearance.MergeData(ref appearance, ref requestedProps);

			if (resolutionOrder.UseStyleAfter && mainRole != null)
				mainRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = this.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = this.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// The room left between the control's borders and the track bar: the width on the left and the
		/// right, the height above and below.
		/// </summary>
		[LocalizedCategory("LC_Layout")]
		public new Size Padding
		{
			get { return this.padding; }
			set
			{
				if (this.padding == value)
					return;

				this.padding = value;

				if (this.mainElement != null)
					this.mainElement.DirtyChildElements(true);
			}
		}

		/// <summary>The size of a new track bar.</summary>
		protected override Size DefaultSize
		{
			get { return new Size(150, 45); }
		}

		#endregion //Layout and appearance

		#region Keys

		/// <summary>The arrow, page, home and end keys move the value, so they are input keys.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>Hands the key to the editor through the owner.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (!e.Handled)
				this.OwnerInfo.RaiseKeyDown(e);
		}

		#endregion //Keys

		/// <summary>
		/// Releases the editor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.trackBarEditor != null)
				{
					this.trackBarEditor.ValueChanged -= this.OnEditorValueChanged;
					this.trackBarEditor.SubObjectPropChanged -= this.OnEditorPropChanged;
					this.trackBarEditor.Dispose();
					this.trackBarEditor = null;
				}

				if (this.mainElement != null)
				{
					this.mainElement.Dispose();
					this.mainElement = null;
				}
			}

			base.Dispose(disposing);
		}
	}
}
