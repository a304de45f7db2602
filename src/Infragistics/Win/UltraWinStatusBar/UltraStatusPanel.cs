using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// A panel of an <see cref="UltraStatusBar"/>: a text, the date or time, or a progress bar, in a width set by
	/// its sizing mode.
	/// </summary>
	public class UltraStatusPanel : KeyedSubObjectBase
	{
		#region Member Variables

		private string text = string.Empty;
		private int width = 100;
		private PanelSizingMode sizingMode = PanelSizingMode.Fixed;
		private PanelStyle style = PanelStyle.Text;
		private DefaultableBoolean wrapText = DefaultableBoolean.Default;
		private bool visible = true;
		private AppearanceBase appearance;
		private ProgressBarInfo progressBarInfo;
		private AccessibleObject accessibilityObject;

		#endregion // Member Variables

		#region Constructors

		/// <summary>Creates a text panel.</summary>
		public UltraStatusPanel()
		{
		}

		/// <summary>Creates a text panel with its key.</summary>
		public UltraStatusPanel(string key) : base(key)
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The text shown in a Text panel.</summary>
		[DefaultValue("")]
		public string Text
		{
			get { return this.text; }
			set
			{
				if (value == this.text)
					return;

				this.text = value ?? string.Empty;
				this.NotifyPropChange(StatusBarPropertyIds.Text);
			}
		}

		/// <summary>The width of a Fixed panel, and the least width of a Spring panel.</summary>
		[DefaultValue(100)]
		public int Width
		{
			get { return this.width; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");

				this.width = value;
				this.NotifyPropChange(StatusBarPropertyIds.Width);
			}
		}

		/// <summary>How the panel takes its width.</summary>
		[DefaultValue(PanelSizingMode.Fixed)]
		public PanelSizingMode SizingMode
		{
			get { return this.sizingMode; }
			set { this.sizingMode = value; this.NotifyPropChange(StatusBarPropertyIds.SizingMode); }
		}

		/// <summary>What the panel shows.</summary>
		[DefaultValue(PanelStyle.Text)]
		public PanelStyle Style
		{
			get { return this.style; }
			set { this.style = value; this.NotifyPropChange(StatusBarPropertyIds.Style); }
		}

		/// <summary>Whether the text wraps (Default: it does not).</summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean WrapText
		{
			get { return this.wrapText; }
			set { this.wrapText = value; this.NotifyPropChange(StatusBarPropertyIds.WrapText); }
		}

		/// <summary>False hides the panel; the others take its place.</summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; this.NotifyPropChange(StatusBarPropertyIds.Visible); }
		}

		/// <summary>The panel's appearance (colours, font, alignment), over the status bar's.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (null == this.appearance)
					this.appearance = new Infragistics.Win.Appearance();

				return this.appearance;
			}
			set { this.appearance = value; this.NotifyPropChange(StatusBarPropertyIds.Appearance); }
		}

		/// <summary>True when an appearance was made or set.</summary>
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return null != this.appearance; }
		}

		/// <summary>The progress bar a Progress panel shows.</summary>
		public ProgressBarInfo ProgressBarInfo
		{
			get
			{
				if (null == this.progressBarInfo)
				{
					this.progressBarInfo = new ProgressBarInfo();
					this.progressBarInfo.SubObjectPropChanged += this.OnProgressBarInfoChanged;
				}

				return this.progressBarInfo;
			}
		}

		/// <summary>The text the panel shows: its text, the date or time, or the progress bar's label.</summary>
		public string DisplayText
		{
			get
			{
				switch (this.style)
				{
					case PanelStyle.Date:
						return DateTime.Now.ToShortDateString();
					case PanelStyle.Time:
						return DateTime.Now.ToShortTimeString();
					case PanelStyle.Progress:
						return this.ProgressBarInfo.DisplayText;
					default:
						return this.text;
				}
			}
		}

		#endregion // Properties

		#region Methods

		private void OnProgressBarInfoChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(StatusBarPropertyIds.ProgressBarInfo, propChange);
		}

		/// <summary>
		/// The panel's accessible object: its text, as a static text.
		/// </summary>
		[Browsable(false)]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if (null == this.accessibilityObject)
					this.accessibilityObject = new PanelAccessibleObject(this);

				return this.accessibilityObject;
			}
		}

		private class PanelAccessibleObject : AccessibleObject
		{
			private readonly UltraStatusPanel panel;

			public PanelAccessibleObject(UltraStatusPanel panel)
			{
				this.panel = panel;
			}

			public override string Name
			{
				get { return this.panel.DisplayText; }
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.StaticText; }
			}
		}

		/// <summary>The key, else the text, else the type name.</summary>
		public override string ToString()
		{
			if (!string.IsNullOrEmpty(this.Key))
				return this.Key;

			return string.IsNullOrEmpty(this.text) ? base.ToString() : this.text;
		}

		#endregion // Methods
	}
}
