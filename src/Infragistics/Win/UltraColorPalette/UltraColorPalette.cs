using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraColorPalette.UIElements;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// A colour palette: a grid of preset colours, a continuous field with hue and alpha sliders, a preview
	/// of the selected colour, its components and its hex text, and a row of custom colours, laid out by
	/// the <see cref="UltraPaletteInfo.ViewStyle"/> of its <see cref="PaletteInfo"/>. Picking a colour in any
	/// of them sets <see cref="Color"/> and raises <see cref="ColorChanged"/>.
	/// </summary>
	[ToolboxItem(true)]
	[DefaultProperty("Color")]
	[DefaultEvent("ColorChanged")]
	public class UltraColorPalette : UltraControlBase
	{
		#region Constants

		/// <summary>The outer border of the selection marker of a colour well, the hue and alpha thumbs and the continuous field.</summary>
		internal static readonly Color SelectorOuterBorderColor = Color.FromArgb(64, 64, 64);

		/// <summary>The inner border of the selection marker.</summary>
		internal static readonly Color SelectorInnerBorderColor = Color.White;

		/// <summary>The outer border of the selection marker while its part has the focus.</summary>
		internal static readonly Color SelectorOuterBorderColorFocused = Color.FromArgb(74, 144, 226);

		/// <summary>The inner border of the selection marker while its part has the focus.</summary>
		internal static readonly Color SelectorInnerBorderColorFocused = Color.White;

		#endregion // Constants

		#region Member Variables

		private static readonly object EVENT_COLORCHANGED = new object();
		private static readonly object EVENT_COLORWELLDOUBLECLICK = new object();
		private static readonly object EVENT_COLORPREVIEWBOXCLICK = new object();
		private static readonly object EVENT_COLORPREVIEWBOXDOUBLECLICK = new object();

		private Color color = Color.Black;
		private Color secondaryColor = Color.White;
		private int hue;

		private UltraPaletteInfo paletteInfo;
		private UltraColorPaletteEventManager eventManager;
		private ColorPaletteMetrics metrics;
		private UltraColorPaletteUIElement controlElement;
		private ColorWellDragManager dragManager;
		private OptionsContextMenu optionsContextMenu;

		private TrackBarEditor hueTrackBarEditor;
		private TrackBarEditor alphaTrackBarEditor;
		private HueTrackBarEditorOwner hueTrackBarEditorOwner;
		private AlphaTrackBarEditorOwner alphaTrackBarEditorOwner;
		private EditorWithText hexColorEditor;
		private HexColorEditorOwner hexColorEditorOwner;
		private Dictionary<ColorComponent, EditorWithMask> colorComponentEditors = new Dictionary<ColorComponent, EditorWithMask>();
		private Dictionary<ColorComponent, ColorComponentTextEditorOwner> colorComponentEditorOwners = new Dictionary<ColorComponent, ColorComponentTextEditorOwner>();

		/// <summary>The owner contexts the palette's elements hand to the slider and hex editors.</summary>
		internal object hueTrackBarEditorOwnerContext = null;
		internal object alphaTrackBarEditorOwnerContext = null;
		internal object hexColorEditorOwnerContext = null;

		private Dictionary<ColorPickerImage, Image> images = new Dictionary<ColorPickerImage, Image>();
		private TextureBrush checkerboardBrushLarge;
		private TextureBrush checkerboardBrushSmall;

		/// <summary>True while the palette writes its colour into its editors, so their value changes are not taken back.</summary>
		private bool synchronizingEditors;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a palette whose colour is black.
		/// </summary>
		public UltraColorPalette()
		{
			this.SetStyle(ControlStyles.Selectable, true);
		}

		#endregion // Constructor

		#region Events

		/// <summary>Occurs when <see cref="Color"/> changes.</summary>
		public event EventHandler<ColorChangedEventArgs> ColorChanged
		{
			add { this.Events.AddHandler(EVENT_COLORCHANGED, value); }
			remove { this.Events.RemoveHandler(EVENT_COLORCHANGED, value); }
		}

		/// <summary>Occurs when a colour well is double clicked.</summary>
		public event EventHandler<ColorWellEventArgs> ColorWellDoubleClick
		{
			add { this.Events.AddHandler(EVENT_COLORWELLDOUBLECLICK, value); }
			remove { this.Events.RemoveHandler(EVENT_COLORWELLDOUBLECLICK, value); }
		}

		/// <summary>Occurs when a colour preview box is clicked; its action says which colour becomes the selected one.</summary>
		public event EventHandler<ColorPreviewBoxClickEventArgs> ColorPreviewBoxClick
		{
			add { this.Events.AddHandler(EVENT_COLORPREVIEWBOXCLICK, value); }
			remove { this.Events.RemoveHandler(EVENT_COLORPREVIEWBOXCLICK, value); }
		}

		/// <summary>Occurs when a colour preview box is double clicked.</summary>
		public event EventHandler<ColorPreviewBoxEventArgs> ColorPreviewBoxDoubleClick
		{
			add { this.Events.AddHandler(EVENT_COLORPREVIEWBOXDOUBLECLICK, value); }
			remove { this.Events.RemoveHandler(EVENT_COLORPREVIEWBOXDOUBLECLICK, value); }
		}

		/// <summary>Raises <see cref="ColorChanged"/>.</summary>
		protected virtual void OnColorChanged(ColorChangedEventArgs e)
		{
			EventHandler<ColorChangedEventArgs> handler = (EventHandler<ColorChangedEventArgs>)this.Events[EVENT_COLORCHANGED];

			if (null != handler)
				handler(this, e);
		}

		/// <summary>Raises <see cref="ColorWellDoubleClick"/>.</summary>
		protected virtual void OnColorWellDoubleClick(ColorWellEventArgs e)
		{
			EventHandler<ColorWellEventArgs> handler = (EventHandler<ColorWellEventArgs>)this.Events[EVENT_COLORWELLDOUBLECLICK];

			if (null != handler)
				handler(this, e);
		}

		/// <summary>Raises <see cref="ColorPreviewBoxClick"/>.</summary>
		protected virtual void OnColorPreviewBoxClick(ColorPreviewBoxClickEventArgs e)
		{
			EventHandler<ColorPreviewBoxClickEventArgs> handler = (EventHandler<ColorPreviewBoxClickEventArgs>)this.Events[EVENT_COLORPREVIEWBOXCLICK];

			if (null != handler)
				handler(this, e);
		}

		/// <summary>Raises <see cref="ColorPreviewBoxDoubleClick"/>.</summary>
		protected virtual void OnColorPreviewBoxDoubleClick(ColorPreviewBoxEventArgs e)
		{
			EventHandler<ColorPreviewBoxEventArgs> handler = (EventHandler<ColorPreviewBoxEventArgs>)this.Events[EVENT_COLORPREVIEWBOXDOUBLECLICK];

			if (null != handler)
				handler(this, e);
		}

		/// <summary>Turns the palette's events on and off.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraColorPaletteEventManager EventManager
		{
			get
			{
				if (null == this.eventManager)
					this.eventManager = new UltraColorPaletteEventManager(this);

				return this.eventManager;
			}
		}

		private void FireEvent(ColorPaletteEventIds id, EventArgs e)
		{
			if (!this.EventManager.CanFireEvent(id))
				return;

			this.EventManager.IncrementInProgress(id);

			try
			{
				switch (id)
				{
					case ColorPaletteEventIds.ColorChanged:
						this.OnColorChanged((ColorChangedEventArgs)e);
						break;
					case ColorPaletteEventIds.ColorWellDoubleClick:
						this.OnColorWellDoubleClick((ColorWellEventArgs)e);
						break;
					case ColorPaletteEventIds.ColorPreviewBoxClick:
						this.OnColorPreviewBoxClick((ColorPreviewBoxClickEventArgs)e);
						break;
					case ColorPaletteEventIds.ColorPreviewBoxDoubleClick:
						this.OnColorPreviewBoxDoubleClick((ColorPreviewBoxEventArgs)e);
						break;
				}
			}
			finally
			{
				this.EventManager.DecrementInProgress(id);
			}
		}

		#endregion // Events

		#region Colors

		/// <summary>The selected colour.</summary>
		public Color Color
		{
			get { return this.color; }
			set { this.SetColor(value, true, true); }
		}

		/// <summary>Returns true when the colour is not black.</summary>
		protected bool ShouldSerializeColor()
		{
			return this.color != Color.Black;
		}

		/// <summary>Sets the colour back to black.</summary>
		public void ResetColor()
		{
			this.Color = Color.Black;
		}

		/// <summary>The secondary colour, shown beside the selected one when <see cref="UltraPaletteInfo.ShowSecondaryColor"/> resolves to true.</summary>
		public Color SecondaryColor
		{
			get { return this.secondaryColor; }
			set
			{
				if (value == this.secondaryColor)
					return;

				this.secondaryColor = value;
				this.DirtyElements();
			}
		}

		/// <summary>Returns true when the secondary colour is not white.</summary>
		protected bool ShouldSerializeSecondaryColor()
		{
			return this.secondaryColor != Color.White;
		}

		/// <summary>Sets the secondary colour back to white.</summary>
		public void ResetSecondaryColor()
		{
			this.SecondaryColor = Color.White;
		}

		/// <summary>
		/// Sets the selected colour. With <paramref name="updateHue"/> the hue of the continuous field and the hue slider
		/// follows the colour (a grey keeps the hue it has); with <paramref name="relocateContinuousIndicator"/> the
		/// continuous field's marker moves to the colour rather than staying where it was clicked.
		/// </summary>
		internal void SetColor(Color value, bool updateHue, bool relocateContinuousIndicator)
		{
			if (updateHue && value.GetSaturation() > 0f)
				this.hue = Math.Min(HueTrackBarEditorOwner.maxH, (int)Math.Round(value.GetHue()));

			if (relocateContinuousIndicator && null != this.controlElement)
			{
				ContinuousPaletteUIElement continuousPalette = this.controlElement.GetDescendant(typeof(ContinuousPaletteUIElement)) as ContinuousPaletteUIElement;

				if (null != continuousPalette)
					continuousPalette.DirtyCachedPoint();
			}

			if (value == this.color)
			{
				if (updateHue)
					this.DirtyElements();

				return;
			}

			this.color = value;

			this.SynchronizeEditors();
			this.DirtyElements();
			this.NotifyPropChange(ColorPalettePropertyIds.Color);
			this.FireEvent(ColorPaletteEventIds.ColorChanged, new ColorChangedEventArgs());
		}

		/// <summary>The hue (0 to 359) of the continuous field and the hue slider.</summary>
		internal int GetHue()
		{
			return this.hue;
		}

		/// <summary>Makes the secondary colour the selected one and the selected colour the secondary one.</summary>
		internal void SwapPrimaryAndSecondaryColors()
		{
			Color newColor = this.secondaryColor;
			this.secondaryColor = this.color;
			this.SetColor(newColor, true, true);
			this.DirtyElements();
		}

		#endregion // Colors

		#region PaletteInfo

		/// <summary>
		/// The settings of the palette: its view style, the parts it shows, the grid's rows and columns, the custom
		/// colours and the appearances. A palette given none makes its own, filled with the default colours.
		/// </summary>
		[TypeConverter(typeof(PaletteInfoConverter))]
		public UltraPaletteInfo PaletteInfo
		{
			get
			{
				if (null == this.paletteInfo)
				{
					UltraPaletteInfo defaultPaletteInfo = new UltraPaletteInfo();
					defaultPaletteInfo.ResetToDefaultPalette();
					this.OnPaletteInfoAttach(defaultPaletteInfo, null);
					this.paletteInfo = defaultPaletteInfo;
				}

				return this.paletteInfo;
			}
			set
			{
				if (value == this.paletteInfo)
					return;

				UltraPaletteInfo oldPaletteInfo = this.paletteInfo;
				this.paletteInfo = value;
				this.OnPaletteInfoAttach(value, oldPaletteInfo);
			}
		}

		private void OnPaletteInfoAttach(UltraPaletteInfo newPaletteInfo, UltraPaletteInfo oldPaletteInfo)
		{
			if (null != oldPaletteInfo)
			{
				oldPaletteInfo.Disposed -= new EventHandler(this.OnPaletteInfoDisposed);
				oldPaletteInfo.PropertyChanged -= new Infragistics.Win.PropertyChangedEventHandler(this.OnPaletteInfoPropertyChanged);
			}

			if (null != newPaletteInfo)
			{
				newPaletteInfo.Disposed += new EventHandler(this.OnPaletteInfoDisposed);
				newPaletteInfo.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(this.OnPaletteInfoPropertyChanged);
			}

			if (null != this.metrics)
				this.metrics.ResetPaletteInfo();

			this.DirtyElements();
			this.NotifyPropChange(ColorPalettePropertyIds.PaletteInfo);
		}

		private void OnPaletteInfoDisposed(object sender, EventArgs e)
		{
			if (sender == this.paletteInfo)
				this.PaletteInfo = null;
		}

		private void OnPaletteInfoPropertyChanged(object sender, Infragistics.Win.PropertyChangedEventArgs e)
		{
			this.DirtyElements();
		}

		/// <summary>Converts the palette infos of the form for the designer.</summary>
		public class PaletteInfoConverter : ReferenceConverter
		{
			/// <summary>Creates the converter.</summary>
			public PaletteInfoConverter() : base(typeof(UltraPaletteInfo))
			{
			}
		}

		#endregion // PaletteInfo

		#region Resolved settings

		private static bool Resolve(DefaultableBoolean value, bool defaultValue)
		{
			return value == DefaultableBoolean.Default ? defaultValue : value == DefaultableBoolean.True;
		}

		internal bool AllowAlphaResolved { get { return Resolve(this.PaletteInfo.AllowAlpha, true); } }

		internal bool ShowColorGrabberResolved { get { return Resolve(this.PaletteInfo.ShowColorGrabber, true); } }

		internal bool ShowColorPreviewBoxResolved { get { return Resolve(this.PaletteInfo.ShowColorPreviewBox, true); } }

		internal bool ShowCustomColorsResolved { get { return Resolve(this.PaletteInfo.ShowCustomColors, true); } }

		internal bool ShowHexColorTextBoxResolved { get { return Resolve(this.PaletteInfo.ShowHexColorTextBox, true); } }

		internal bool ShowOptionsButtonResolved { get { return Resolve(this.PaletteInfo.ShowOptionsButton, true); } }

		/// <summary>The secondary colour is shown only when asked for.</summary>
		internal bool ShowSecondaryColorResolved { get { return Resolve(this.PaletteInfo.ShowSecondaryColor, false); } }

		/// <summary>The swap button stands between the two preview boxes, so it shows only with the secondary colour.</summary>
		internal bool ShowSwapButtonResolved { get { return this.ShowSecondaryColorResolved && Resolve(this.PaletteInfo.ShowSwapButton, true); } }

		internal ColorComponents ColorComponentsResolved
		{
			get
			{
				ColorComponents components = this.PaletteInfo.ColorComponents;
				return components == ColorComponents.Default ? ColorComponents.RGB : components;
			}
		}

		internal ColorGrabberZoomAreaLocation ColorGrabberZoomAreaLocationResolved
		{
			get
			{
				ColorGrabberZoomAreaLocation location = this.PaletteInfo.ColorGrabberZoomAreaLocation;
				return location == ColorGrabberZoomAreaLocation.Default ? ColorGrabberZoomAreaLocation.Offset : location;
			}
		}

		internal UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				UIElementBorderStyle borderStyle = this.PaletteInfo.BorderStyle;
				return borderStyle == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : borderStyle;
			}
		}

		/// <summary>
		/// The components shown in the component area, in order: those of <see cref="ColorComponentsResolved"/>, and the
		/// alpha when it is allowed.
		/// </summary>
		internal ColorComponent[] CurrentColorComponents
		{
			get
			{
				List<ColorComponent> components = new List<ColorComponent>(5);

				switch (this.ColorComponentsResolved)
				{
					case ColorComponents.HSL:
						components.Add(ColorComponent.Hue);
						components.Add(ColorComponent.Saturation);
						components.Add(ColorComponent.Luminance);
						break;
					case ColorComponents.CMYK:
						components.Add(ColorComponent.Cyan);
						components.Add(ColorComponent.Magenta);
						components.Add(ColorComponent.Yellow);
						components.Add(ColorComponent.Key);
						break;
					default:
						components.Add(ColorComponent.Red);
						components.Add(ColorComponent.Green);
						components.Add(ColorComponent.Blue);
						break;
				}

				if (this.AllowAlphaResolved)
					components.Add(ColorComponent.Alpha);

				return components.ToArray();
			}
		}

		/// <summary>True in the designer.</summary>
		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		#endregion // Resolved settings

		#region Appearances

		/// <summary>Resolves the palette's appearance: the info's, then the window colours.</summary>
		internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPaletteInfo info = this.PaletteInfo;

			if (info.HasAppearance)
				info.Appearance.MergeData(ref appearance, ref requestedProps);

			ResolveDefaults(ref appearance, ref requestedProps, SystemColors.Window, SystemColors.WindowText, SystemColors.ControlDark);
		}

		internal void ResolveLabelAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPaletteInfo info = this.PaletteInfo;

			if (info.HasLabelAppearance)
				info.LabelAppearance.MergeData(ref appearance, ref requestedProps);

			this.ResolveAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveTextBoxAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPaletteInfo info = this.PaletteInfo;

			if (info.HasTextBoxAppearance)
				info.TextBoxAppearance.MergeData(ref appearance, ref requestedProps);

			ResolveDefaults(ref appearance, ref requestedProps, SystemColors.Window, SystemColors.WindowText, SystemColors.ControlDark);
		}

		internal void ResolveCustomPaletteAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPaletteInfo info = this.PaletteInfo;

			if (info.HasCustomPaletteAppearance)
				info.CustomPaletteAppearance.MergeData(ref appearance, ref requestedProps);

			this.ResolveAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveGridPaletteRowLabelAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPaletteInfo info = this.PaletteInfo;

			if (info.HasGridPaletteRowLabelAppearance)
				info.GridPaletteRowLabelAppearance.MergeData(ref appearance, ref requestedProps);

			this.ResolveLabelAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveGridPaletteRowSeparatorAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPaletteInfo info = this.PaletteInfo;

			if (info.HasGridPaletteRowSeparatorAppearance)
				info.GridPaletteRowSeparatorAppearance.MergeData(ref appearance, ref requestedProps);

			ResolveDefaults(ref appearance, ref requestedProps, SystemColors.ControlDark, SystemColors.WindowText, SystemColors.ControlDark);
		}

		internal void ResolveGridPaletteRowSingleButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
		{
			UltraPaletteInfo info = this.PaletteInfo;

			if ((buttonState & (UIElementButtonState.MouseOver | UIElementButtonState.MouseDown)) != 0 && info.HasGridPaletteRowSingleButtonHotTrackingAppearance)
				info.GridPaletteRowSingleButtonHotTrackingAppearance.MergeData(ref appearance, ref requestedProps);

			if (info.HasGridPaletteRowSingleButtonAppearance)
				info.GridPaletteRowSingleButtonAppearance.MergeData(ref appearance, ref requestedProps);

			this.ResolveAppearance(ref appearance, ref requestedProps);
		}

		internal void ResolveContinuousPaletteSelectedColorIndicatorAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolveDefaults(ref appearance, ref requestedProps, Color.Transparent, SelectorOuterBorderColor, SelectorOuterBorderColor);
		}

		internal void ResolveColorGrabberAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
		{
			this.ResolveButtonAppearance(ref appearance, ref requestedProps, ColorPickerImage.ColorGrabberNormal);
		}

		internal void ResolveOptionsButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
		{
			this.ResolveButtonAppearance(ref appearance, ref requestedProps, ColorPickerImage.OptionsButtonNormal);
		}

		internal void ResolveSwapButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
		{
			ColorPickerImage image = this.PaletteInfo.ViewStyle == ColorPaletteViewStyle.GridPalette || this.PaletteInfo.ViewStyle == ColorPaletteViewStyle.Compact
				? ColorPickerImage.SwapButtonNormalSmall : ColorPickerImage.SwapButtonNormal;

			this.ResolveButtonAppearance(ref appearance, ref requestedProps, image);
		}

		internal void ResolveAddCustomColorButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
		{
			ResolveDefaults(ref appearance, ref requestedProps, SystemColors.Control, SystemColors.ControlText, SystemColors.ControlDark);
		}

		private void ResolveButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ColorPickerImage image)
		{
			if ((requestedProps & AppearancePropFlags.Image) != 0)
			{
				appearance.Image = this.GetImage(image);
				requestedProps &= ~AppearancePropFlags.Image;
			}

			ResolveDefaults(ref appearance, ref requestedProps, Color.Transparent, SystemColors.ControlText, SystemColors.ControlDark);
		}

		private static void ResolveDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Color backColor, Color foreColor, Color borderColor)
		{
			// The defaults fill what is still requested and unset, as any other appearance merged after the others.
			AppearanceData defaults = new AppearanceData { BackColor = backColor, ForeColor = foreColor, BorderColor = borderColor };
			AppearanceData.Merge(ref appearance, ref defaults, ref requestedProps);
		}

		/// <summary>The image of a palette button (a blank image of the button's size).</summary>
		internal Image GetImage(ColorPickerImage image)
		{
			Image result;

			if (!this.images.TryGetValue(image, out result))
			{
				int side = image == ColorPickerImage.SwapButtonNormalSmall ? 10 : 16;
				result = new Bitmap(side, side);
				this.images[image] = result;
			}

			return result;
		}

		/// <summary>The checkerboard drawn behind colours that are not opaque, in squares of 4 pixels.</summary>
		internal Brush CheckerboardBrushLarge
		{
			get
			{
				if (null == this.checkerboardBrushLarge)
					this.checkerboardBrushLarge = CreateCheckerboardBrush(4);

				return this.checkerboardBrushLarge;
			}
		}

		/// <summary>The checkerboard in squares of 2 pixels, for the alpha slider's track.</summary>
		internal Brush CheckerboardBrushSmall
		{
			get
			{
				if (null == this.checkerboardBrushSmall)
					this.checkerboardBrushSmall = CreateCheckerboardBrush(2);

				return this.checkerboardBrushSmall;
			}
		}

		private static TextureBrush CreateCheckerboardBrush(int square)
		{
			using (Bitmap bitmap = new Bitmap(square * 2, square * 2))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					g.FillRectangle(Brushes.LightGray, 0, 0, square, square);
					g.FillRectangle(Brushes.LightGray, square, square, square, square);
				}

				return new TextureBrush(bitmap, WrapMode.Tile);
			}
		}

		#endregion // Appearances

		#region Editors

		internal TrackBarEditor HueTrackBarEditor
		{
			get
			{
				if (null == this.hueTrackBarEditor)
				{
					this.hueTrackBarEditor = new TrackBarEditor(this.HueTrackBarEditorOwner);
					this.hueTrackBarEditor.ValueChanged += new EventHandler(this.OnHueTrackBarValueChanged);
				}

				this.hueTrackBarEditor.Orientation = this.SliderOrientation(true);
				return this.hueTrackBarEditor;
			}
		}

		internal TrackBarEditor AlphaTrackBarEditor
		{
			get
			{
				if (null == this.alphaTrackBarEditor)
				{
					this.alphaTrackBarEditor = new TrackBarEditor(this.AlphaTrackBarEditorOwner);
					this.alphaTrackBarEditor.ValueChanged += new EventHandler(this.OnAlphaTrackBarValueChanged);
				}

				this.alphaTrackBarEditor.Orientation = this.SliderOrientation(false);
				return this.alphaTrackBarEditor;
			}
		}

		/// <summary>
		/// The sliders run beside the continuous field: the hue slider vertically in the Combined and
		/// ContinuousPalette styles, both vertically in Minimal and both horizontally in Compact; the alpha slider
		/// runs under the field otherwise.
		/// </summary>
		private Orientation SliderOrientation(bool hue)
		{
			switch (this.PaletteInfo.ViewStyle)
			{
				case ColorPaletteViewStyle.Compact:
					return Orientation.Horizontal;
				case ColorPaletteViewStyle.Minimal:
					return Orientation.Vertical;
				default:
					return hue ? Orientation.Vertical : Orientation.Horizontal;
			}
		}

		internal HueTrackBarEditorOwner HueTrackBarEditorOwner
		{
			get
			{
				if (null == this.hueTrackBarEditorOwner)
					this.hueTrackBarEditorOwner = new HueTrackBarEditorOwner(this);

				return this.hueTrackBarEditorOwner;
			}
		}

		internal AlphaTrackBarEditorOwner AlphaTrackBarEditorOwner
		{
			get
			{
				if (null == this.alphaTrackBarEditorOwner)
					this.alphaTrackBarEditorOwner = new AlphaTrackBarEditorOwner(this);

				return this.alphaTrackBarEditorOwner;
			}
		}

		internal EditorWithText HexColorEditor
		{
			get
			{
				if (null == this.hexColorEditor)
				{
					this.hexColorEditor = new EditorWithText(this.HexColorEditorOwner);
					this.hexColorEditor.ValueChanged += new EventHandler(this.OnHexColorEditorValueChanged);
				}

				return this.hexColorEditor;
			}
		}

		internal HexColorEditorOwner HexColorEditorOwner
		{
			get
			{
				if (null == this.hexColorEditorOwner)
					this.hexColorEditorOwner = new HexColorEditorOwner(this);

				return this.hexColorEditorOwner;
			}
		}

		/// <summary>The text editor of a colour component; each component has its own.</summary>
		internal EmbeddableEditorBase GetColorComponentTextBoxEditor(ColorComponent colorComponent)
		{
			EditorWithMask editor;

			if (!this.colorComponentEditors.TryGetValue(colorComponent, out editor))
			{
				editor = new EditorWithMask(this.GetColorComponentTextBoxEditorOwner(colorComponent));
				editor.ValueChanged += new EventHandler(this.OnColorComponentEditorValueChanged);
				this.colorComponentEditors[colorComponent] = editor;
			}

			return editor;
		}

		/// <summary>The owner of a colour component's text editor.</summary>
		internal EmbeddableEditorOwnerBase GetColorComponentTextBoxEditorOwner(ColorComponent colorComponent)
		{
			ColorComponentTextEditorOwner owner;

			if (!this.colorComponentEditorOwners.TryGetValue(colorComponent, out owner))
			{
				owner = new ColorComponentTextEditorOwner(this, colorComponent);
				this.colorComponentEditorOwners[colorComponent] = owner;
			}

			return owner;
		}

		private void OnHueTrackBarValueChanged(object sender, EventArgs e)
		{
			int value;

			if (this.synchronizingEditors || !TryGetEditorInt(this.hueTrackBarEditor, out value))
				return;

			if (this.hueTrackBarEditor.Orientation == Orientation.Vertical)
				value = HueTrackBarEditorOwner.maxH - value;

			this.hue = Math.Max(0, Math.Min(HueTrackBarEditorOwner.maxH, value));

			Color hueColor = ColorPickerUtils.GetColor(this.hue, this.color.GetBrightness(), this.color.GetSaturation());
			this.SetColor(Color.FromArgb(this.color.A, hueColor), false, true);
		}

		private void OnAlphaTrackBarValueChanged(object sender, EventArgs e)
		{
			int value;

			if (this.synchronizingEditors || !TryGetEditorInt(this.alphaTrackBarEditor, out value))
				return;

			this.SetColor(Color.FromArgb(Math.Max(0, Math.Min(AlphaTrackBarEditorOwner.maxA, value)), this.color), false, false);
		}

		private void OnHexColorEditorValueChanged(object sender, EventArgs e)
		{
			if (this.synchronizingEditors || !this.hexColorEditor.IsInEditMode)
				return;

			string text = this.hexColorEditor.CurrentEditText;

			if (string.IsNullOrEmpty(text))
				return;

			Color? parsed = ColorPickerUtils.GetColorFromString(text);

			if (parsed.HasValue)
				this.SetColor(parsed.Value, true, true);
		}

		private void OnColorComponentEditorValueChanged(object sender, EventArgs e)
		{
			if (this.synchronizingEditors)
				return;

			foreach (KeyValuePair<ColorComponent, EditorWithMask> pair in this.colorComponentEditors)
			{
				int value;

				if (pair.Value != sender || !TryGetEditorInt(pair.Value, out value))
					continue;

				this.SetColorComponent(pair.Key, value);
				break;
			}
		}

		/// <summary>Sets one component of the colour (its value as the component's text box shows it).</summary>
		internal void SetColorComponent(ColorComponent colorComponent, int value)
		{
			Color c = this.color;
			int max = (int)this.GetColorComponentTextBoxEditorOwner(colorComponent).GetMaxValue(null);
			value = Math.Max(0, Math.Min(max, value));

			switch (colorComponent)
			{
				case ColorComponent.Red:
					this.SetColor(Color.FromArgb(c.A, value, c.G, c.B), true, true);
					break;
				case ColorComponent.Green:
					this.SetColor(Color.FromArgb(c.A, c.R, value, c.B), true, true);
					break;
				case ColorComponent.Blue:
					this.SetColor(Color.FromArgb(c.A, c.R, c.G, value), true, true);
					break;
				case ColorComponent.Alpha:
					this.SetColor(Color.FromArgb(value, c), false, false);
					break;
				case ColorComponent.Hue:
					this.hue = value;
					this.SetColor(Color.FromArgb(c.A, ColorPickerUtils.GetColor(value, c.GetBrightness(), c.GetSaturation())), false, true);
					break;
				case ColorComponent.Saturation:
					this.SetColor(Color.FromArgb(c.A, ColorPickerUtils.GetColor(this.hue, c.GetBrightness(), value / 255f)), false, true);
					break;
				case ColorComponent.Luminance:
					this.SetColor(Color.FromArgb(c.A, ColorPickerUtils.GetColor(this.hue, value / 255f, c.GetSaturation())), false, true);
					break;
				default:
					double[] cmyk = new double[4];
					ColorPickerUtils.GetCMYK(c, out cmyk[0], out cmyk[1], out cmyk[2], out cmyk[3]);
					cmyk[colorComponent - ColorComponent.Cyan] = value / 100.0;
					this.SetColor(Color.FromArgb(c.A, ColorPickerUtils.GetColor(cmyk[0], cmyk[1], cmyk[2], cmyk[3])), true, true);
					break;
			}
		}

		private static bool TryGetEditorInt(EmbeddableEditorBase editor, out int value)
		{
			value = 0;

			if (null == editor || !editor.IsInEditMode || !editor.IsValid)
				return false;

			try
			{
				object editorValue = editor.Value;

				if (null == editorValue || editorValue is DBNull || (editorValue is string && ((string)editorValue).Trim().Length == 0))
					return false;

				value = Convert.ToInt32(editorValue, System.Globalization.CultureInfo.InvariantCulture);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (InvalidCastException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
		}

		/// <summary>
		/// Writes the colour into the editors that are in edit mode (the sliders always are), except the one whose
		/// value set it.
		/// </summary>
		private void SynchronizeEditors()
		{
			if (this.synchronizingEditors)
				return;

			this.synchronizingEditors = true;

			try
			{
				SynchronizeEditor(this.hueTrackBarEditor, this.hueTrackBarEditorOwner);
				SynchronizeEditor(this.alphaTrackBarEditor, this.alphaTrackBarEditorOwner);

				foreach (KeyValuePair<ColorComponent, EditorWithMask> pair in this.colorComponentEditors)
				{
					if (pair.Value.IsInEditMode && pair.Value.Focused)
						continue;

					SynchronizeEditor(pair.Value, this.colorComponentEditorOwners[pair.Key]);
				}

				if (null != this.hexColorEditor && !(this.hexColorEditor.IsInEditMode && this.hexColorEditor.Focused))
					SynchronizeEditor(this.hexColorEditor, this.hexColorEditorOwner);
			}
			finally
			{
				this.synchronizingEditors = false;
			}
		}

		private static void SynchronizeEditor(EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner)
		{
			if (null == editor || null == owner || !editor.IsInEditMode)
				return;

			object value = owner.GetValue(null);

			// A track bar takes whole numbers only (the alpha owner answers a byte).
			if (editor is TrackBarEditor && null != value)
				value = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);

			if (!object.Equals(value, editor.Value))
				editor.Value = value;
		}

		#endregion // Editors

		#region Element actions

		/// <summary>A colour well was clicked: its colour becomes the selected one.</summary>
		internal void ColorWellElementClicked(ColorWellUIElement colorWellUIElement)
		{
			this.SetColor(colorWellUIElement.Color, true, true);
		}

		/// <summary>A colour well was selected (by a click or the arrow keys): its colour becomes the selected one.</summary>
		internal void SelectColorWell(ColorWellUIElement colorWellUIElement)
		{
			this.SetColor(colorWellUIElement.Color, true, true);
		}

		internal void ColorWellElementDoubleClicked(ColorWellUIElement colorWellUIElement)
		{
			Point coords = colorWellUIElement.Coords;
			this.FireEvent(ColorPaletteEventIds.ColorWellDoubleClick, new ColorWellEventArgs(colorWellUIElement.Color, coords.X, coords.Y));
		}

		/// <summary>A preview box was clicked: with SecondarySelect the secondary colour becomes the selected one.</summary>
		internal void ColorBoxPreviewElementClicked(ColorPreviewBoxUIElement colorPreviewBoxUIElement)
		{
			ColorPreviewBoxClickEventArgs e = new ColorPreviewBoxClickEventArgs(colorPreviewBoxUIElement.Color, colorPreviewBoxUIElement.IsPrimary);
			this.FireEvent(ColorPaletteEventIds.ColorPreviewBoxClick, e);

			if (e.ColorPreviewBoxClickAction == ColorPreviewBoxClickAction.SecondarySelect)
				this.SwapPrimaryAndSecondaryColors();
		}

		internal void ColorPreviewBoxElementDoubleClicked(ColorPreviewBoxUIElement colorPreviewBoxUIElement)
		{
			this.FireEvent(ColorPaletteEventIds.ColorPreviewBoxDoubleClick, new ColorPreviewBoxEventArgs(colorPreviewBoxUIElement.Color, colorPreviewBoxUIElement.IsPrimary));
		}

		/// <summary>The add button of the custom colours adds the selected colour to them.</summary>
		internal void AddCustomColorButtonElementClicked()
		{
			this.PaletteInfo.AddCustomColor(this.color);
		}

		/// <summary>Shows the menu of the colour models at <paramref name="point"/> (client coordinates).</summary>
		internal void ShowOptionContextMenu(Point point)
		{
			if (null == this.optionsContextMenu)
				this.optionsContextMenu = new OptionsContextMenu(this);

			this.optionsContextMenu.Show(this, point);
		}

		internal bool IsDraggingColorWell
		{
			get { return null != this.dragManager && this.dragManager.IsDragging; }
		}

		/// <summary>Starts dragging a colour well's colour to the custom colours.</summary>
		internal void DragStartColorWell(ColorWellUIElement colorWellUIElement)
		{
			if (!this.ShowCustomColorsResolved || this.IsDraggingColorWell)
				return;

			if (null == this.dragManager)
				this.dragManager = new ColorWellDragManager(this);

			this.dragManager.DragStart(colorWellUIElement);
		}

		internal void DragMoveColorWell()
		{
			if (this.IsDraggingColorWell)
				this.dragManager.DragMove();
		}

		internal void DragEndColorWell()
		{
			if (this.IsDraggingColorWell)
				this.dragManager.DragEnd();
		}

		#endregion // Element actions

		#region Element and layout

		/// <summary>The sizes of the palette's parts.</summary>
		internal ColorPaletteMetrics Metrics
		{
			get
			{
				if (null == this.metrics)
					this.metrics = new ColorPaletteMetrics(this);

				return this.metrics;
			}
		}

		/// <summary>The control's main element.</summary>
		[Browsable(false)]
		public UltraColorPaletteUIElement UIElement
		{
			get
			{
				if (null == this.controlElement)
					this.controlElement = new UltraColorPaletteUIElement(this, this);

				return this.controlElement;
			}
		}

		/// <summary>The control's main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The size of a new palette.</summary>
		protected override Size DefaultSize
		{
			get { return new Size(400, 260); }
		}

		/// <summary>The size the palette's parts need.</summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return this.Metrics.TotalRequiredSize;
		}

		private void DirtyElements()
		{
			if (null != this.metrics)
				this.metrics.Dirty();

			if (null != this.controlElement)
				this.controlElement.DirtyChildElements(true);

			this.Invalidate();
		}

		/// <summary>Re-lays the parts out for the new font.</summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.DirtyElements();
		}

		#endregion // Element and layout

		#region Keyboard

		/// <summary>The arrow keys move the selection in the grid and the continuous field; Tab moves between the parts.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return true;
				case Keys.Tab:
					return (keyData & (Keys.Control | Keys.Alt)) == 0;
			}

			return base.IsInputKey(keyData);
		}

		/// <summary>Hands the key to the part that has the focus, then to the main element (Tab).</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Handled)
				return;

			UIElement focused = this.UIElement.ElementWithFocus;

			if (focused is GridPaletteUIElementBase)
				((GridPaletteUIElementBase)focused).RaiseKeyDown(e);
			else if (focused is ContinuousPaletteUIElement)
				((ContinuousPaletteUIElement)focused).RaiseKeyDown(e);

			if (!e.Handled)
				this.UIElement.ProcessKeyDown(e);
		}

		#endregion // Keyboard

		#region Dispose

		/// <summary>Releases the elements, the editors and the images.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.OnPaletteInfoAttach(null, this.paletteInfo);

				if (null != this.dragManager)
					this.dragManager.Dispose();

				if (null != this.controlElement)
				{
					this.controlElement.Dispose();
					this.controlElement = null;
				}

				if (null != this.hueTrackBarEditor)
					this.hueTrackBarEditor.Dispose();

				if (null != this.alphaTrackBarEditor)
					this.alphaTrackBarEditor.Dispose();

				if (null != this.hueTrackBarEditorOwner)
					this.hueTrackBarEditorOwner.Dispose();

				if (null != this.alphaTrackBarEditorOwner)
					this.alphaTrackBarEditorOwner.Dispose();

				if (null != this.hexColorEditor)
					this.hexColorEditor.Dispose();

				foreach (EditorWithMask editor in this.colorComponentEditors.Values)
					editor.Dispose();

				if (null != this.optionsContextMenu)
					this.optionsContextMenu.Dispose();

				foreach (Image image in this.images.Values)
					image.Dispose();

				if (null != this.checkerboardBrushLarge)
					this.checkerboardBrushLarge.Dispose();

				if (null != this.checkerboardBrushSmall)
					this.checkerboardBrushSmall.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion // Dispose
	}
}
