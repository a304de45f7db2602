using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;


namespace Infragistics.Win.UltraImageEditor
{
    /// <summary>
    /// Specifies how a ColorSelector control might appear.
    /// </summary>
    [DefaultProperty("SelectedForeColor")]
    [DefaultEvent("Click")]
    [ToolboxItem(false)]
    public class ColorSelector : Control
    {
        #region Private Constants

        private const int DEFAULT_COLOR_BOX_WIDTH = 16;

        #endregion // Private Constants	
    
        #region Private Members

        private UltraScrollBar ultraScrollBar1;

        private List<Color> palette;
        private CustomColorCollection userDefinedColors;
        private int colorBoxWidth;
        private int currentRow;
        private System.ComponentModel.IContainer components;
        private Cursor colorSelectorCursor;
        private ToolTip toolTip1;
        private Timer mouseLatencyTimer;

        private Color selectedForeColor;
        private Color selectedBackColor;
        private bool showToolTips;
        private Infragistics.Shared.ColorsCollectionBase customPalette;
        private bool includeKnownColors;
        private bool updatingUserDefinedColors;
        private bool autoSize;
        private bool acceptsFocus;
        private MouseButtons lastMouseDownButton;

        private ColorSelectorMode colorSelectorMode;
        private int activeColorIndex;

        // Visibility data
        private ColorSelectorMetrics metrics;
		
		private bool useAppStyling;
		#endregion // Private Members

		#region Events

		/// <summary>
		/// Occurs when a new color is selected in the ColorSelector object.
		/// </summary>
		public event ColorSelectedEventHandler ColorSelected;

		/// <summary>
		/// Occurs when a color box is clicked.
		/// </summary>
		public event EventHandler ColorClicked;

		#endregion // Events

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ColorSelector class.
		/// </summary>
		public ColorSelector()
        {
            this.colorBoxWidth = ColorSelector.DEFAULT_COLOR_BOX_WIDTH;
            this.selectedForeColor = Color.Black;
            this.selectedBackColor = Color.White;
            this.showToolTips = true;
            this.includeKnownColors = true;
            this.autoSize = true;
            this.acceptsFocus = true;
            this.activeColorIndex = -1;
			
			this.useAppStyling = true;

            this.InitializeComponent();
            Paint += new PaintEventHandler(this.pnlColors_Paint);
            MouseDown += new MouseEventHandler(this.pnlColors_MouseDown);
            MouseMove += new MouseEventHandler(this.pnlColors_MouseMove);
            MouseLeave += new EventHandler(this.pnlColors_MouseLeave);
            KeyDown += new KeyEventHandler(this.colorSelector_KeyDown);

            Type type = typeof(UltraControlBase);
            // The cursor resource is loaded from the assembly that defines UltraControlBase, not
            // from this control's own assembly.
            System.IO.Stream stream = type.Module.Assembly.GetManifestResourceStream(type, @"UltraImageEditor.Cursors.ColorSelector.cur");
            colorSelectorCursor = new System.Windows.Forms.Cursor(stream);
            stream.Close();
            
            // The palette must exist before RefreshPalette, which returns early when it is null.
            this.palette = new List<Color>(256);
            this.RefreshPalette();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.UserMouse | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.ultraScrollBar1.Appearance.Cursor = Cursors.Arrow;
        }
        #endregion // Constructor	

        #region Dispose

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing">True to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.colorSelectorCursor != null)
                {
                    this.colorSelectorCursor.Dispose();
                    this.colorSelectorCursor = null;
                }

                if (this.toolTip1 != null)
                    this.toolTip1.Dispose();

                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion // Dispose

        #region Properties

        #region Public

        #region SelectedForeColor
        /// <summary>
        /// Gets or sets the SelectedForeColor property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color SelectedForeColor
        {
            get
            {
                return this.selectedForeColor;
            }
            set
            {
                if (value == this.selectedForeColor)
                    return;

                // In single-select mode an empty color is allowed and clears the selection; in
                // multi mode it is rejected.
                if (value.IsEmpty && this.IsSingleSelectMode == false)
                    throw new ArgumentException();

                this.selectedForeColor = value;

                if (this.IsSingleSelectMode)
                {
                    // The active box follows the new color, or becomes -1 when the color is not in
                    // the palette.
                    int index = GetIndexFromColor(this.selectedForeColor);
                    this.activeColorIndex = index;

                    if (this.activeColorIndex >= 0 && this.activeColorIndex < this.palette.Count)
                        ScrollColorIntoView(this.activeColorIndex);

                    RefreshDisplay();
                }
                if (this.ColorSelected != null)
                    this.ColorSelected(this, new ColorSelectedEventArgs(value, ImageEditColorType.ForeColor));
            }
        }
        #endregion // SelectedForeColor

        #region SelectedBackColor
        /// <summary>
        /// Gets or sets the SelectedBackColor property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color SelectedBackColor
        {
            get
            {
                return this.selectedBackColor;
            }
            set
            {
                if (value == this.selectedBackColor)
                    return;

                if (value.IsEmpty)
                    throw new ArgumentException();

                this.selectedBackColor = value;
                if (this.ColorSelected != null)
                    this.ColorSelected(this, new ColorSelectedEventArgs(value, ImageEditColorType.BackColor));
            }

        }
        #endregion // SelectedBackColor

        #region ColorBoxWidth
        /// <summary>
        /// Gets or sets the width of a color box before it wraps onto the next line.
        /// </summary>
        [DefaultValue(DEFAULT_COLOR_BOX_WIDTH)]
        public int ColorBoxWidth
        {
            get
            {
                return this.colorBoxWidth;
            }
            set
            {
                if (value == this.colorBoxWidth)
                    return;

                if (value < 4)
                    throw new ArgumentOutOfRangeException("value", value, "The 'ColorBoxWidth' must be at least 4.");
                this.colorBoxWidth = value;
                if (this.Created && this.AutoSize)
                    this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, System.Windows.Forms.BoundsSpecified.Size);
                if (this.IsHandleCreated)
                    this.Invalidate(true);
                this.RecalculateScrollInfo();
            }
        }
        #endregion // ColorBoxWidth

        #region ShowToolTips
        /// <summary>
        /// Gets or sets a value indicating whether or not the control will show tool tips that represent the current color selected.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowToolTips
        {
            get
            {
                return this.showToolTips;
            }
            set
            {   
                if (value == this.showToolTips)
                    return;

                this.showToolTips = value;
                if (!value && this.mouseLatencyTimer != null)
                    this.mouseLatencyTimer.Enabled = false;
            }
        }
        #endregion // ShowToolTips

        #region ColorPalette
        /// <summary>
        /// Gets or sets a set of Color objects that represent a custom palette.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public Infragistics.Shared.ColorsCollectionBase ColorPalette
        {
            get
            {
                return this.customPalette;
            }
            set
            {
                if (this.customPalette == value)
                    return;

                // The handler is moved from the old collection to the new one so that edits to a
                // collection no longer assigned do not refresh this control.
                if (this.customPalette is CustomColorCollection)
                    ((CustomColorCollection)(object)this.customPalette).CollectionChanged -= new EventHandler(this.OnCustomColorPaletteChanged);

                this.customPalette = value;

                if (value is CustomColorCollection)
                    ((CustomColorCollection)(object)value).CollectionChanged += new EventHandler(this.OnCustomColorPaletteChanged);

                this.RefreshPalette();
            }
        }
        #endregion // ColorPalette

        #region IncludeKnownColors

        /// <summary>
        /// Specifies whether the .NET Framework color constants will be added to the end of the normal palette.
        /// </summary>
        /// <remarks>
        /// <p class="body">This is a boolean.  The default Value is true. The .NET Framework color constants include: YellowGreen, Gainsboro, Red, White, Tomato, OliveDrab, Aqua, etc.  If this is set to false, then these colors will not be included in the ColorSelector's palette.</p>
        /// </remarks>
        [DefaultValue(true)]
        public bool IncludeKnownColors
        {
            get
            {
                return this.includeKnownColors;
            }
            set
            {
                if (this.includeKnownColors == value)
                    return;

                this.includeKnownColors = value;
                this.RefreshPalette();
            }
        }

        #endregion // IncludeKnownColors	
    
        #region UserDefinedColors
        /// <summary>
        /// Gets the settings object that is used to manage user-defined colors for the ColorSelector control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CustomColorCollection UserDefinedColors
        {
            get
            {
                if (this.userDefinedColors == null)
                {
                    this.userDefinedColors = new CustomColorCollection();
                    this.userDefinedColors.CollectionChanged += new EventHandler(this.OnUserDefinedColorsChanged);
                }

                return this.userDefinedColors;
            }
        }

        /// <summary>
        /// Determines if the UserDefinedColors has changed 
        /// </summary>
        protected bool ShouldSerializeUserDefinedColors()
        {
            return (this.userDefinedColors != null && this.userDefinedColors.Count > 0);
        }
        #endregion // UserDefinedColors

        #region ResetUserDefinedColors

        /// <summary>
        /// Resets the UserDefinedColors property to Empty.
        /// </summary>
        public void ResetUserDefinedColors()
        {
            if (this.userDefinedColors != null)
                this.userDefinedColors.Clear();
        }

    	#endregion // ResetUserDefinedColors

		#region AutoSize
        /// <summary>
        /// Adjusts the size of the control automatically so that the number of colors across is maximized.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get
            {
                return this.autoSize;
            }
            set
            {
                if (this.autoSize == value)
                    return;

                this.autoSize = value;

                if (value && this.Created)
                    this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, System.Windows.Forms.BoundsSpecified.Size);

                this.OnAutoSizeChanged(EventArgs.Empty);
            }
        }
        #endregion // AutoSize	
   
        #region AcceptsFocus

        /// <summary>
        /// Determines whether the ColorSelector can receive focus.
        /// </summary>
        [DefaultValue(true)]
        public bool AcceptsFocus
        {
            get
            {
                return this.acceptsFocus;
            }
            set
            {
                if (this.acceptsFocus == value)
                    return;

                this.acceptsFocus = value;
                // Selectable controls whether the control can take focus; UpdateStyles applies the
                // change to a control that already has a handle.
                this.SetStyle(ControlStyles.Selectable, value);

                if (this.IsHandleCreated)
                    this.UpdateStyles();
            }
        }

        #endregion // AcceptsFocus	
        
        #region GetPreferredSize

        /// <summary>
        /// Returns the preferred size of bounding size of the control.
        /// </summary>
        /// <param name="proposedSize">The size that LayoutManager proposes.</param>
        /// <returns></returns>
        public Size GetPreferredSize(Size proposedSize)
        {
            int width = proposedSize.Width;
            int height = proposedSize.Height;

            int sbWidth = 0;
            if (this.ultraScrollBar1 != null)
            {
				Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook = (this.ultraScrollBar1.HasScrollBarInfo) ? this.ultraScrollBar1.ScrollBarInfo.GetScrollBarLookIfAllocated() : null;
				sbWidth = Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(this, scrollBarLook, this.ultraScrollBar1.ComponentRole);
			}
			else
				sbWidth = ScaledSystemInformation.GetVerticalScrollBarWidth(this);
            // Number of whole boxes that fit beside the scroll bar, at least one so the later
            // divisions never divide by zero.
            int colorsAcross = Math.Max(1, ((width - sbWidth)/this.colorBoxWidth));
            
            // Falls back to 16 colors when no palette exists yet, since this runs during
            // construction before the palette is built.
            int paletteCount = (null != this.palette) ? this.palette.Count : ColorSelector.DEFAULT_COLOR_BOX_WIDTH;
            int colorCount = paletteCount;

            int ss1 = colorsAcross * this.colorBoxWidth + sbWidth;
            int ss2 = Math.Min(colorsAcross + 1, colorCount) * this.colorBoxWidth + sbWidth;

            // Snaps width to whole columns: stay at the current count unless the width is more
            // than half a box past it, then grow by one column, but never wider than the palette.
            // The extra pixel allows for the border drawn on the right edge.
            if (width <= ss1 + (this.colorBoxWidth/2))
                width = ss1 + 1;
            else
            {
                width = ss2 + 1;
                ++colorsAcross;
            }

            int rowsDown = height/this.colorBoxWidth;
            int rowCount = colorCount/colorsAcross;
            if ((colorCount%colorsAcross) > 0)
                ++rowCount;

            int hr1 = Math.Max(1, rowsDown) * this.colorBoxWidth;
            int hr2 = hr1 + this.colorBoxWidth;

            // Height snaps the same way to a whole number of rows, at least one; the row count
            // computed above does not affect the result.
            if (height < hr1 + (this.colorBoxWidth/2))
                height = hr1 + 1;
            else
                height = hr2 + 1;

            return new Size(width, height);
        }
        #endregion // GetPreferredSize	

        #region OnResize
        /// <summary>
        /// Called when the control is resized.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnResize(EventArgs e)
        {
            this.RecalculateScrollInfo();

            if (this.IsHandleCreated)
                this.Invalidate();

            base.OnResize(e);
        }
        #endregion // OnResize
        
        #region MouseWheel
        /// <summary>
        /// Called to process the mouse wheel.
        /// </summary>
        /// <param name="e">Mouse wheel arguments.</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (this.ultraScrollBar1 != null)
            {
                Rectangle bounds = this.ClientRectangle;

                if (bounds.Contains(e.X, e.Y))
                {
                    if (e.Delta > 0 && this.ultraScrollBar1.Value > this.ultraScrollBar1.Minimum)
                        this.ultraScrollBar1.Value--;

                    else if (e.Delta < 0 && this.ultraScrollBar1.Value < this.ultraScrollBar1.MaximumDragValue)
                        this.ultraScrollBar1.Value++;
                }
            }

            base.OnMouseWheel(e);
        }
        #endregion // MouseWheel

        #region DefaultSize
        /// <summary>
        /// Returns the size that a control will be autosized to (when enabled, on creation).
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
				int sbWidth = 0;
				if (this.ultraScrollBar1 != null)
				{
					Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook = (this.ultraScrollBar1.HasScrollBarInfo) ? this.ultraScrollBar1.ScrollBarInfo.GetScrollBarLookIfAllocated() : null;
					sbWidth = Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(this, scrollBarLook, this.ultraScrollBar1.ComponentRole);
				}
				else
					sbWidth = ScaledSystemInformation.GetVerticalScrollBarWidth(this);
                return new Size(128 + sbWidth, 192);
            }
        }
        #endregion // DefaultSize
        
        #region Cursor
        /// <summary>
        /// Gets or sets the cursor that will appear when the cursor is inside the controls boundaries.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                // The custom cursor is used only at run time in multi-select mode while enabled.
                if (this.Enabled && this.colorSelectorCursor != null && (this.DesignMode == false) && (false == this.IsSingleSelectMode))
                    return this.colorSelectorCursor;

                return base.Cursor;
            }
            set
            {
                base.Cursor = value;
            }
        }
        #endregion // Cursor
      
        #region SetBoundsCore

        /// <summary>
        /// Called during the layout process to ensure certain properties (such as width and height) are enforced.
        /// </summary>
        /// <param name="x">The Left location of the control in pixels.</param>
        /// <param name="y">The Top location of the control in pixels.</param>
        /// <param name="width">The width of the control in pixels.</param>
        /// <param name="height">The height of the control in pixels.</param>
        /// <param name="specified">To see which aspects of the bounds, X, Y, Height, or Width the layout manager is trying to set.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
        {
            // Only size changes are adjusted, and only after creation, so designer and layout
            // sizes snap to whole boxes while moves pass through unchanged.
            if (this.AutoSize && this.Created && (specified & System.Windows.Forms.BoundsSpecified.Size) != 0)
            {
                // calculate the required height
                Size preferredSize = this.GetPreferredSize(new Size(width, height));
                
                width = preferredSize.Width;
                height = preferredSize.Height;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion // SetBoundsCore

        #region OnDoubleClick
        /// <summary>
        /// Called to process a DoubleClick event.
        /// </summary>
        /// <param name="e">The argument for the doubleclick event.</param>
        protected override void OnDoubleClick(EventArgs e)
        {

			// Double clicks with other buttons do nothing; the left button edits the fore color
			// and the right button the back color.
			if (this.lastMouseDownButton != MouseButtons.Left && this.lastMouseDownButton != MouseButtons.Right)
				return;

			this.ShowColorChooserDialog(this.lastMouseDownButton == MouseButtons.Left);
			
            base.OnDoubleClick(e);
	    }
        #endregion // OnDoubleClick

        #region OnMouseDown
        /// <summary>
        /// Called to process MouseDown events.
        /// </summary>
        /// <param name="e">The arguments for the mouse down event.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.lastMouseDownButton = e.Button;
            base.OnMouseDown(e);
        }
        #endregion // OnMouseDown

		#region ColorSelectorMode

		/// <summary>
		/// Describes the color select mode property of this color selector.  <see cref="ColorSelectorMode"/> enumeration for more information.
		/// </summary>
		[DefaultValue(Infragistics.Win.ColorSelectorMode.Multi)]
		public ColorSelectorMode ColorSelectorMode
		{
			get
			{
				return this.colorSelectorMode;
			}
			set
			{
				this.colorSelectorMode = value;
				this.RefreshDisplay();
			}
		}

		#endregion // ColorSelectorMode

		#region UseAppStyling

		/// <summary>
		/// Gets or sets a value indicating whether the component should use AppStyling. The default value is true.
		/// </summary>
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set
			{
				this.useAppStyling = value;
			}
		}

		#endregion // UseAppStyling

		#region ContainsColor

		/// <summary>
		/// Determines whether the specified color is located in the color selector.
		/// </summary>
		/// <param name="color">The specified color.</param>
		/// <returns>A boolean indicating whether the color is found in the color selector.</returns>
		public bool ContainsColor(System.Drawing.Color color)
		{
			return this.GetIndexFromColor(color) != -1;
		}

		#endregion // ContainsColor

		#region ActiveColorIndex

		private int ActiveColorIndex
		{
			get
			{
				return this.activeColorIndex;
			}
			set
			{
				if (this.activeColorIndex == value)
					return;

				//  -1 = empty
				if (value < -1 || value >= this.palette.Count)
					value = -1;

				this.activeColorIndex = value;

				// Setting SelectedForeColor also raises ColorSelected. Its own lookup finds this
				// same index first, so it does not re-enter this setter.
				this.SelectedForeColor = this.GetColorFromIndex(this.ActiveColorIndex);
				this.ScrollColorIntoView(this.activeColorIndex);
				this.RefreshDisplay();
			}
		}

		#endregion // ActiveColorIndex

		#region IsSingleSelectMode

		private bool IsSingleSelectMode
		{
			get { return this.ColorSelectorMode == ColorSelectorMode.Single; }
		}

		#endregion // IsSingleSelectMode

        #region Metrics

        private ColorSelectorMetrics Metrics
        {
            get
            {
                if(this.metrics == null)
                    this.metrics = new ColorSelectorMetrics(this);

                return this.metrics;
            }
        }

        #endregion // Metrics

		#endregion // Public

		#endregion // Properties

		#region Methods

		#region Public

		#region GetIndexFromPoint
		/// <summary>
        /// Returns the palette index that corresponds to an x,y location on the screen.
        /// </summary>
        /// <param name="x">An X Coordinate for the location on the screen.</param>
        /// <param name="y">A Y Coordinate for the location on the screen.</param>
        public int GetIndexFromPoint(int x, int y)
        {
            return this.GetIndexFromPoint(new Point(x, y));
        }
        #endregion // GetIndexFromPoint

        #region GetColorFromPoint
        /// <summary>
        /// Returns the color at the specified Location.
        /// </summary>
        /// <param name="x">The x-coordinate of the ColorSelector.</param>
        /// <param name="y">The y-coordinate of the ColorSelector.</param>
        /// <returns>The Color at the location.</returns>
        public Color GetColorFromPoint(int x, int y)
        {	
            return this.GetColorFromPoint(new Point(x,y));
        }
        #endregion // GetColorFromPoint
       
        #region GetColorFromPoint

        /// <summary>
        /// Returns the color at the specified Location.
        /// </summary>
        /// <param name="point">The point from which the color will be returned.</param>
        /// <returns></returns>
        public Color GetColorFromPoint(Point point)
        {	
            int index = this.GetIndexFromPoint(point);
            return this.GetColorFromIndex(index);
        }
        #endregion // GetColorFromPoint

        #region AddColorToPalette
        /// <summary>
        /// Adds the specified color to the end of the palette.
        /// </summary>
        public void AddColorToPalette(Color color)
        {
            CustomColorCollection customColors = this.UserDefinedColors;

            for (int i = 0; i < customColors.Count; ++i)
            {
                Color c = customColors[i];

                // Duplicates are detected by ARGB value only, so a named color and an equal
                // numeric color count as the same.
                if (c.ToArgb() == color.ToArgb())
                    return;
            }

            // The flag stops OnUserDefinedColorsChanged from rebuilding the whole palette; the
            // single color is appended directly below.
            this.updatingUserDefinedColors = true;
            try
            {
                customColors.Add(color);
            }
            finally
            {
                this.updatingUserDefinedColors = false;
            }

            this.palette.Add(color);

            this.Invalidate();
            this.RecalculateScrollInfo();
        }

        #endregion // AddCustomColor

        #region ShowColorChooserDialog
        /// <summary>
        /// Displays a modal dialog box that allows a user to select a color.
        /// </summary>
        /// <param name="useForeColor">A Boolean, true to work wtih the foreground, false to work with the background.</param>
        public void ShowColorChooserDialog(bool useForeColor)
        {
            this.ShowColorChooserDialog(useForeColor, Color.Empty);
        }

        /// <summary>
        /// Dispalys a modal dialog box that allows a user to select a color.
        /// </summary>
        /// <param name="useForeColor">Specifies whether the color should apply to the fore color is true, and the back color if false.</param>
        /// <param name="initialColor">The initial color that will be selected when the dialog is first shown.  If this is not provided then the most proper color is selected.</param>
        public void ShowColorChooserDialog(bool useForeColor, Color initialColor)
        {
            ColorChooser dlg = new ColorChooser();

			StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(dlg, this.UseAppStyling, null, true);

            if (this.IsSingleSelectMode)
                dlg.Owner = this.FindForm();

            if (initialColor.IsEmpty)
            {
                if (useForeColor)
                    initialColor = this.SelectedForeColor;
                else
                    initialColor = this.SelectedBackColor;
            }

            dlg.Color = initialColor;

            DialogResult result;

            if (this.IsSingleSelectMode)
                result = dlg.ShowDialog(this);
            else
                result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The chosen color is added to the palette before it is selected, so in
                // single-select mode the selection can find its box.
                this.AddColorToPalette(dlg.Color);
                if (useForeColor)
                {
                    this.SelectedForeColor = dlg.Color;
                }
                else
                {
                    this.SelectedBackColor = dlg.Color;
                }

                this.Invalidate();

                this.FireColorClicked();
            }
        }

        #endregion // ShowColorChooserDialog
		
        #region FireColorClicked
        /// <summary>
        /// Performs needed notification for clicked colors.
        /// </summary>
        private void FireColorClicked()
        {
            if (this.ColorClicked != null)
            {
                // Fire the event
                EventArgs args = new EventArgs();

                this.ColorClicked(this, args);
            }
        }

        #endregion // FireColorClicked

        #region IsSameColor

        /// <summary>
        /// Determines if colors are the same.
        /// </summary>
        /// <param name="color1">First color.</param>
        /// <param name="color2">Second color.</param>
        /// <returns></returns>
        /// <remarks>
        /// <para class="body">
        /// For example, two system colors are not comparable. One reason is that a system color changes when the theem
        /// is changed so what was red earlier might be blue on a different machine and hence two system colors 
        /// are not comparable with each other even if they are the same system color. This method is typically used
        /// to compare arbitrary colors that could include system colors or any other kind of colors.
        /// </para>
        /// </remarks>
        public static bool IsSameColor(Color color1, Color color2)
        {
            // Equals compares color identity as well as ARGB, so a named color and the same ARGB
            // built from numbers are not equal here and fall through to the checks below.
            if ( color1.Equals( color2 ) )
                return true;

            // If one or both colors are system colors, return false
            //
            if ( color1.IsSystemColor || color2.IsSystemColor )
                return false;

            // If one or both colors are not known colors, return false
            //
            if ( false == color1.IsKnownColor && false == color2.IsKnownColor )
                return false;

            // Reached only when at least one color is a non-system known color; the pair then
            // matches on ARGB value alone.
            return color1.ToArgb() == color2.ToArgb();
        }

        #endregion // IsSameColor 
		
		#endregion // Public

		#region Private

        #region OnCreateControl
        /// <summary>
        /// Called after the control handle has been created.
        /// </summary>
        protected override void OnCreateControl()
        {
            // Set the bounds before calling the base so that we don't get flicker in certain conditions
            if (this.AutoSize)
                this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, System.Windows.Forms.BoundsSpecified.Size);

            base.OnCreateControl ();
        }
        #endregion // OnCreateControl

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ultraScrollBar1 = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
            this.mouseLatencyTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraScrollBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraScrollBar1
            // 
            this.ultraScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.ultraScrollBar1.Location = new System.Drawing.Point(133, 0);
            this.ultraScrollBar1.Name = "ultraScrollBar1";
            this.ultraScrollBar1.NonAutoSize = new System.Drawing.Size(17, 320);
            this.ultraScrollBar1.ScrollBarInfo.Enabled = true;
            this.ultraScrollBar1.ScrollBarInfo.LargeChange = 1;
            this.ultraScrollBar1.ScrollBarInfo.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.ultraScrollBar1.Size = new System.Drawing.Size(17, 220);
            this.ultraScrollBar1.TabIndex = 0;
            this.ultraScrollBar1.ValueChanged += new System.EventHandler(this.ultraScrollBar1_ValueChanged);
            // 
            // mouseLatencyTimer
            // 
            this.mouseLatencyTimer.Interval = 250;
            this.mouseLatencyTimer.Tick += new System.EventHandler(this.mouseLatencyTimer_Tick);
            // 
            // ColorSelector
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.ultraScrollBar1});
            this.Name = "ColorSelector";
            this.Size = new System.Drawing.Size(150, 220);
            ((System.ComponentModel.ISupportInitialize)(this.ultraScrollBar1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion // InitializeComponent

        #region InitializeDefaultPalette
        private void InitializeDefaultPalette(bool includeKnownColors)
        {
            if (this.palette != null)
            {
                this.palette.Clear();

                if (this.ColorPalette == null)
                {
                    // The base will be hsv with value = 255.
                    Color[] scBase = new Color[33];

                    // First add shades of grey
                    this.palette.Add(Color.FromArgb(255, 255, 255));
                    this.palette.Add(Color.FromArgb(219, 219, 219));
                    this.palette.Add(Color.FromArgb(182, 182, 182));
                    this.palette.Add(Color.FromArgb(146, 146, 146));
                    this.palette.Add(Color.FromArgb(109, 109, 109));
                    this.palette.Add(Color.FromArgb(73, 73, 73));
                    this.palette.Add(Color.FromArgb(36, 36, 36));
                    this.palette.Add(Color.FromArgb(0, 0, 0));

                    // This results in numbers 0-255
                    // always a multiple of 256 divided by scBase
                    // so 256 / scBase is 7.75 (example)
                    float i = 256.0f / scBase.Length;
                    for (int j = 0; j < scBase.Length; j++)
                    {
                        // With 33 hues the step is 256/33, about 7.76, so hue indices run 0, 7,
                        // 15, ... 248 after truncation; the hue range used by ColorHandler is
                        // assumed to be 0-255.
                        scBase[j] = ColorHandler.HSVtoColor((int)(j * i), 255, 255);
                    }

                    foreach (Color c in scBase)
                    {
                        // Rebuilding from R, G and B drops any alpha and known-color identity, so
                        // every generated box is a plain opaque color.
                        Color c4 = Color.FromArgb(c.R, c.G, c.B);
                        ColorHandler.RGB rgb = new ColorHandler.RGB(c4.R, c4.G, c4.B);
                        ColorHandler.HSV hsv = ColorHandler.RGBtoHSV(rgb);

                        for (int j = 7; j >= 0; j--)
                        {
                            this.palette.Add(c4);
                            // Each base hue gets eight boxes: the full-value hue first, then
                            // values 224, 192 and so on down to 0, so a column of shades ends in
                            // black.
                            hsv.value = 32 * j;
                            c4 = ColorHandler.HSVtoColor(hsv);
                        }
                    }
                }
                else
                {
                    // Add the custom colors
                    foreach (Color c in this.ColorPalette)
                    {
                        this.palette.Add(c);
                    }
                }
                // Add IE Custom Colors
                if (includeKnownColors)
                {
                    Array colors = Enum.GetValues(typeof(KnownColor));
                    // The loop stops one short of the last KnownColor value, so the final enum
                    // member is never added to the palette.
                    for (int i = 0; i < colors.GetLength(0) - 1; i++)
                    {
                        KnownColor color = (KnownColor)colors.GetValue(i);
                        this.palette.Add(Color.FromKnownColor(color));
                    }
                }
            }
        }
        #endregion // InitializeDefaultPalette

        #region UpdatePaletteWithUserDefinedColors
        private void UpdatePaletteWithUserDefinedColors()
        {
            if (this.userDefinedColors != null && this.userDefinedColors.Count > 0)
            {
				int count = this.userDefinedColors.Count;
                for (int i = 0; i < count; ++i)
                    this.palette.Add(this.userDefinedColors[i]);
            }
        }

        private void RefreshPalette()
        {
            bool includeKnownColors = this.includeKnownColors;
            this.InitializeDefaultPalette(includeKnownColors);
            this.UpdatePaletteWithUserDefinedColors();

            this.Invalidate();
            this.RecalculateScrollInfo();
        }

        #endregion // RefreshPalette

        #region RecalculateScrollInfo

        private void RecalculateScrollInfo()
        {
            if (this.palette != null && this.ultraScrollBar1 != null)
            {
                int totalColorBoxes = this.palette.Count;

                // Height is the same is the width in this situation.
                int sbWidth = 0;
                if (this.ultraScrollBar1 != null)
                {
					Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook = (this.ultraScrollBar1.HasScrollBarInfo) ? this.ultraScrollBar1.ScrollBarInfo.GetScrollBarLookIfAllocated() : null;
					sbWidth = Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(this, scrollBarLook, this.ultraScrollBar1.ComponentRole);
				}
				else
					sbWidth = ScaledSystemInformation.GetVerticalScrollBarWidth(this);
                int boxesWideInViewableArea = (this.Width - sbWidth) / colorBoxWidth;
                // Example: 300 colors with 8 boxes across need ceil(300/8) = 38 rows. A width
                // narrower than one box makes boxesWideInViewableArea zero and the division
                // produces infinity, not an exception, because it is done in float.
                int requiredRowsInViewableArea = (int)Math.Ceiling((float)totalColorBoxes / boxesWideInViewableArea);
                int boxesHighInViewableArea = this.Height / this.colorBoxWidth;

                if (boxesHighInViewableArea >= requiredRowsInViewableArea)
                {
                    // disable the slider
                    this.ultraScrollBar1.Minimum = 0;
                    // A zero range with the bar disabled means no scrolling; currentRow then
                    // follows the value reset below.
                    this.ultraScrollBar1.Maximum = 0;
                    this.ultraScrollBar1.Enabled = false;
                }
                else
                {
                    // enable the slider
                    this.ultraScrollBar1.Enabled = true;
                    // The scroll value counts rows, not pixels; its maximum is the number of rows
                    // that do not fit, so at the maximum the last row sits at the bottom.
                    this.ultraScrollBar1.Initialize(0, requiredRowsInViewableArea - boxesHighInViewableArea, 1, boxesHighInViewableArea);
                }
            }
            else if (this.ultraScrollBar1 != null)
            {
                this.ultraScrollBar1.Minimum = 0;
                this.ultraScrollBar1.Maximum = 0;
                this.ultraScrollBar1.Enabled = false;
            }

            // currentRow is resynced here because Initialize may clamp the value without the paint
            // offset being updated otherwise.
            if (this.ultraScrollBar1 != null)
                this.currentRow = this.ultraScrollBar1.Value;
        }
        #endregion // RecalculateScrollInfo

        #region GetIndexFromPoint
        private int GetIndexFromPoint(Point p)
        {
            int boxesWide = this.Width;

            int sbWidth = this.ultraScrollBar1 != null ? this.ultraScrollBar1.Width : 0;

            boxesWide = (boxesWide - sbWidth)/this.colorBoxWidth;

            // calculate the index that was clicked for the palette
            int boxIndex = this.currentRow*boxesWide;
            boxIndex += p.Y/this.colorBoxWidth*boxesWide;
            boxIndex += p.X/this.colorBoxWidth;

            // A point to the right of the last full column still adds its column offset, so it can
            // land on the first box of the next row; only out-of-range indices return -1.
            if (boxIndex < 0 || boxIndex >= this.palette.Count)
                return - 1;
            
            return boxIndex;
        }
        #endregion // GetIndexFromPoint

        #region GetColorFromIndex
        private Color GetColorFromIndex(int index)
        {
            if (index < 0 || index >= this.palette.Count)
                return Color.Empty;

            return this.palette[index];
        }
        #endregion // GetColorFromIndex

        #region GetIndexFromColor
        private int GetIndexFromColor(Color color)
        {
            // The active index is checked first so that when a color occurs more than once the box
            // the user is on stays selected instead of jumping to another copy.
            Color c = this.GetColorFromIndex(this.activeColorIndex);

            if (IsSameColor(c, color))
                return this.activeColorIndex;

            int index = -1;

            // The search runs from the end, so among duplicates the last occurrence wins, which
            // favors user-added colors appended after the base palette.
            for (int i = this.palette.Count - 1; i >= 0; i--)
            {
                c = this.palette[i];

                if (IsSameColor(c, color))
                {
                    index = i;
                    break;	
                }
            }

            return index;
        }

        #endregion // GetIndexFromColor	

        #region RefreshDisplay

        private void RefreshDisplay()
        {
            if (this.IsHandleCreated)
            {
                this.Invalidate();
                // Refresh paints right away instead of waiting for the next paint message, so
                // keyboard moves show at once.
                this.Refresh();
            }
        }

        #endregion // RefreshDisplay

        #region Navigate

        private void Navigate(Keys key)
        {
            if (!this.IsSingleSelectMode)
                return;

            int deltaIndex = 0;

            int colorsAcross = this.Metrics.ColorsAcross;
            int count = this.palette.Count;

            // With no active color, backward keys jump to the last color and forward keys to the
            // first, so the first keypress always selects something.
            if (this.activeColorIndex == -1)
            {
                switch (key)
                {
                    case Keys.Prior:
                    case Keys.Left:
                    case Keys.Up:
                        this.ActiveColorIndex = count - 1;
                        return;
                    case Keys.Next:
                    case Keys.Right:
                    case Keys.Down:
                        this.ActiveColorIndex = 0;
                        return;
                }
            }

            switch (key)
            {
                case Keys.Prior: // Page Up
                    // Page Up moves by one scroll page of rows, which is LargeChange rows (1 by
                    // default, set in InitializeComponent). If that passes the top, the same
                    // column in the first row is chosen instead.
                    int newIndex = this.activeColorIndex - this.ultraScrollBar1.LargeChange*colorsAcross;
                    if (newIndex < 0)
                    {
                        int offset = this.activeColorIndex%colorsAcross;
                        newIndex = this.Metrics.FirstRowStartIndex + offset;
                    }
                    deltaIndex = newIndex - this.activeColorIndex;
                    break;
                case Keys.Next:// Page Down
                    // Page Down keeps the column; past the end it lands in the same column of the
                    // last row.
                    newIndex = this.activeColorIndex + this.ultraScrollBar1.LargeChange*colorsAcross;
                    if (newIndex >= count)
                    {
                        int offset = this.activeColorIndex%colorsAcross;
                        newIndex = this.Metrics.LastRowStartIndex + offset;
                    }
                    // When the last row is short, that column may not exist there, so step back
                    // one row. Example: 20 colors, 8 across, last row starts at 16 with 4 boxes;
                    // column 6 gives 22, which falls back to 14.
                    if (newIndex >= count)
                        newIndex -= colorsAcross;
                    deltaIndex = newIndex - this.activeColorIndex;
                    break;
                case Keys.End:
                    this.ActiveColorIndex = count - 1;
                    return;
                case Keys.Home:
                    ActiveColorIndex = 0;
                    return;
                case Keys.Left:
                    deltaIndex = -1;
                    break;
                case Keys.Up:
                    // Up and Down do nothing at the top or bottom edge, while Left and Right wrap
                    // across rows and are clamped at the ends.
                    deltaIndex = -colorsAcross;
                    if (this.activeColorIndex + deltaIndex < 0)
                        deltaIndex = 0;
                    break;
                case Keys.Right:
                    deltaIndex = 1;
                    break;
                case Keys.Down:
                    deltaIndex = colorsAcross;
                    if (this.activeColorIndex + deltaIndex >= count)
                        deltaIndex = 0;
                    break;
            }
            if (deltaIndex != 0)
            {
                // The clamp keeps Left on index 0 and Right on the last index from leaving the
                // palette.
                int val = this.activeColorIndex + deltaIndex;
                if (val < 0)
                    val = 0;
                else if(val > count - 1)
                    val = count - 1;

                this.ActiveColorIndex = val;
            }
        }
        #endregion // Navigate

        #region KeyScroll
        private void KeyScroll(Keys key)
        {
            switch (key)
            {
                case Keys.Prior: // Page Up
                    this.ultraScrollBar1.PerformAction(ScrollBarAction.LargeDecrement);
                    break;
                case Keys.Next: // Page Down
                    this.ultraScrollBar1.PerformAction(ScrollBarAction.LargeIncrement);
                    break;
                case Keys.End:
                    this.ultraScrollBar1.PerformAction(ScrollBarAction.Last);
                    break;
                case Keys.Home:
                    this.ultraScrollBar1.PerformAction(ScrollBarAction.First);
                    break;
                case Keys.Left:
                case Keys.Right:
                    break;
                case Keys.Up:
                    this.ultraScrollBar1.PerformAction(ScrollBarAction.SmallDecrement);
                    break;
                case Keys.Down:
                    this.ultraScrollBar1.PerformAction(ScrollBarAction.SmallIncrement);
                    break;
            }
        }
        #endregion // KeyScroll

		#region ScrollColorIntoView
        private void ScrollColorIntoView(int index)
        {
            int scrollAmount = 0;
            int indexOffset = 0;
            // Above the view: the negative offset is divided and, when it has a remainder, rounded
            // one more row up, because C# division truncates toward zero. Example: 8 across, start
            // 40, index 29 gives offset -11, which scrolls -2 rows.
            if (index < this.Metrics.StartIndex)
            {
                indexOffset = index - this.Metrics.StartIndex;
                scrollAmount = indexOffset/this.Metrics.ColorsAcross;

                if ((indexOffset%this.Metrics.ColorsAcross) < 0)
                    --scrollAmount;
            }
            else if (index > this.Metrics.LastFullyVisibleIndex)
                scrollAmount = ((index - this.Metrics.LastFullyVisibleIndex)/this.Metrics.ColorsAcross) + 1;

            if (scrollAmount == 0)
                return;

            // The scroll bar clamps the value to its range; ultraScrollBar1_ValueChanged then
            // updates currentRow and repaints.
            this.ultraScrollBar1.Value += scrollAmount;
        }

		#endregion // ScrollColorIntoView

        #endregion // Private

		#endregion // Methods

		#region Event handlers

		#region ultraScrollBar1_ValueChanged

        private void ultraScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (this.toolTip1 != null)
                this.toolTip1.Hide();

            // set the current row
            this.currentRow = this.ultraScrollBar1.Value;

            // repaint the display
            this.Invalidate();
        }

		#endregion // ultraScrollBar1_ValueChanged

		#region pnlColors_MouseDown

        private void pnlColors_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.toolTip1 != null)
                this.toolTip1.ToolTipText = String.Empty;

            if (!this.IsSingleSelectMode)
            {
                // determine if the user wants to change the fore or back color
                if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                {
                    // determine the color that was clicked on
                    Color c = this.GetColorFromPoint(e.X, e.Y);

                    if (c == Color.Empty)
                        return;

                    if (e.Button == MouseButtons.Left)
                        this.SelectedForeColor = c;
                    else
                        this.SelectedBackColor = c;

                    this.FireColorClicked();
                }
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    int index = this.GetIndexFromPoint(e.X, e.Y);

                    if (index != -1)
                    {
                        this.ActiveColorIndex = index;

                        this.FireColorClicked();
                    }
                }
            }
        }

		#endregion // pnlColors_MouseDown

		#region mouseLatencyTimer_Tick

        private void mouseLatencyTimer_Tick(object sender, EventArgs e)
        {
            // get the location and current color
            Point c = Cursor.Position;
            c = this.PointToClient(c);
            Color color = this.GetColorFromPoint(c);

            if (!color.IsEmpty)
            {
                Array values = Enum.GetValues(typeof(KnownColor));
                string name = null;

                if (values != null)
                {
                    for (int i = 0; i < values.GetLength(0); i++)
                    {
                        Color knownColor = Color.FromKnownColor((KnownColor)values.GetValue(i));
                        // Compare the components including alpha so that colors with transparency match correctly.
                        if (knownColor.IsSystemColor == false && 
                            knownColor.R == color.R && 
                            knownColor.G == color.G && 
                            knownColor.B == color.B &&
                            knownColor.A == color.A)
                        {
                            name = knownColor.Name;
                            break;
                        }
                    }
                }

                string argb = String.Format("({0}, {1}, {2})", color.R, color.G, color.B);

                if (name == null)
                {
                    name = argb;
                }
                else
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder(name.Length + argb.Length);
                    sb.Append(name);
                    sb.Append(" ");
                    sb.Append(argb);
                    name = sb.ToString();
                }

                if (this.toolTip1 == null)
                    this.toolTip1 = new ToolTip(this);

                this.toolTip1.ToolTipText = name;
                this.toolTip1.InitialDelay = 0;
                this.toolTip1.Show();
                // The timer stops after one tooltip; the next mouse move starts it again.
                this.mouseLatencyTimer.Enabled = false;
            }
        }

		#endregion // mouseLatencyTimer_Tick

		#region pnlColors_MouseMove

        private void pnlColors_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.showToolTips)
            {
                // Turning the timer off and on again restarts its 250 ms interval, so the tooltip
                // appears only after the pointer stays still.
                this.mouseLatencyTimer.Enabled = false;
                this.mouseLatencyTimer.Enabled = true;
            }
        }

		#endregion // pnlColors_MouseMove

		#region pnlColors_MouseLeave

        private void pnlColors_MouseLeave(object sender, EventArgs e)
        {
            this.mouseLatencyTimer.Enabled = false;
            if (this.toolTip1 != null)
                this.toolTip1.Hide();
        }

		#endregion // pnlColors_MouseLeave

		#region OnCustomColorPaletteChanged

        private void OnCustomColorPaletteChanged(object sender, EventArgs e)
        {
            this.RefreshPalette();
        }

		#endregion // OnCustomColorPaletteChanged

		#region OnUserDefinedColorsChanged

        private void OnUserDefinedColorsChanged(object sender, EventArgs e)
        {
            // Skips the rebuild while AddColorToPalette is appending the color itself.
            if (true != this.updatingUserDefinedColors)
                this.RefreshPalette();
        }

		#endregion // OnUserDefinedColorsChanged

        #region Paint

        private void pnlColors_Paint(object sender, PaintEventArgs e)
		{
			if (this.palette == null)
				return;

			Graphics g = e.Graphics;

			int colorsAcross = this.Metrics.ColorsAcross;

			int startIndex = this.Metrics.StartIndex;

            int endIndex = this.Metrics.EndIndex;
			
			int index = startIndex;
            int row = 0;

            // Draw the border on the color boxes as a separate pen.

            Pen borderPen = new Pen(SystemColors.ControlDark);
			bool breakOut = false;
			int column = 0;

			// Rows are drawn from the top of the client area starting at StartIndex; the scroll
			// position is applied through the index, not through a drawing offset.
			for (; index <= endIndex && !breakOut; row++)
			{
				for (column = 0; column < colorsAcross; column++)
				{
					if (index >= this.palette.Count)
					{
						breakOut = true;
						break;
					}

					Rectangle box = new Rectangle(column * this.colorBoxWidth, row * this.colorBoxWidth, this.colorBoxWidth, this.colorBoxWidth);
					g.DrawRectangle(borderPen, box);

					// Shrink the box inside the border.
					box.Offset(1, 1);
					box.Width -= 1;
					box.Height -= 1;

					Brush brush = new SolidBrush(this.palette[index]);
					g.FillRectangle(brush, box);
					brush.Dispose();

                    // The active box gets a focus rectangle drawn against its own color so it
                    // stays visible on both light and dark boxes.
                    if (this.IsSingleSelectMode && index == this.ActiveColorIndex)
                    {
                        box.Inflate(-2, -2);
                        ControlPaint.DrawFocusRectangle(g, box, Color.Empty, this.palette[index]);
                    }
					index++;
				}
			}
            borderPen.Dispose();
		}

        #endregion // Paint

        #region colorSelector_KeyDown

        private void colorSelector_KeyDown (object sender, KeyEventArgs e)
        {
            // With Ctrl held, keys scroll the view without changing the selection; without Ctrl
            // they move the active color, which happens only in single-select mode.
            if (e.Control)
                this.KeyScroll(e.KeyCode);
            else
                this.Navigate(e.KeyCode);
        }

        #endregion // colorSelector_KeyDown

        #region IsInputKey

        /// <summary>
        /// Determines whether the specified key is a regular input key or a special key that requires preprocessing.
        /// </summary>
        /// <param name="key">One of the <see cref="T:System.Windows.Forms.Keys"></see> values.</param>
        /// <returns>
        /// true if the specified key is a regular input key; otherwise, false.
        /// </returns>
        protected override bool IsInputKey(Keys key)
        {
            // Navigation keys are claimed as input only in single-select mode, so in multi mode
            // they keep their dialog meaning, such as moving focus.
            if (this.IsSingleSelectMode)
            {
                switch(key)
                {
                    case Keys.Down:
                    case Keys.Up:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Next:
                    case Keys.Prior:
                    case Keys.Home:
                    case Keys.End:
                    case Keys.Return:
                        return true;
                }
            }
            
            return base.IsInputKey (key);
        }

        #endregion // IsInputKey

		#endregion // Event handlers

		#region ColorSelectorMetrics Class
        private class ColorSelectorMetrics
        {        
            private ColorSelector colorSelector;

            public ColorSelectorMetrics(ColorSelector colorSelector)
            {
                this.colorSelector = colorSelector;
            }

            public int AvailableWidth
            {
                get
                {
                    int width = this.colorSelector.Width;

                    // The width of the scroll bar is subtracted only while it is a child control;
                    // other width code uses the resolved scroll bar width, so the two can differ.
                    int sbWidth = this.colorSelector.Contains(this.colorSelector.ultraScrollBar1) 
                        ? this.colorSelector.ultraScrollBar1.Width 
                        : 0;
                    return width - sbWidth;
                }
            }

            public int ColorsAcross
            {
                get
                {
                    return this.AvailableWidth / this.colorSelector.colorBoxWidth;
                }
            }
            
            public int StartIndex
            {
                get
                {
					return this.colorSelector.currentRow * this.ColorsAcross;
                }
            }

            public int EndIndex
            {
                get
                {
                    // Height minus one is used so that an exact multiple of box height does not
                    // count an extra partial row; a partial row at the bottom is still painted.
                    int viewRows = (this.colorSelector.Height - 1) / this.colorSelector.colorBoxWidth;
                    int remainder = (this.colorSelector.Height - 1) % this.colorSelector.colorBoxWidth;

                    if (remainder > 0)
                        viewRows++;

                    // This may point past the end of the palette; the paint loop stops at
                    // palette.Count.
                    return this.StartIndex + viewRows * this.ColorsAcross;
                }
            }
            
            public int LastFullyVisibleIndex
            {
                get
                {
                    int viewRows = (this.colorSelector.Height - 1)/ this.colorSelector.colorBoxWidth;
                    int index = this.StartIndex + viewRows*this.ColorsAcross - 1;

                    if (index >= this.colorSelector.palette.Count)
                        index = this.colorSelector.palette.Count - 1;

                    return index;
                }
            }

            private int LastRowColorBoxCount
            {
                get
                {
                    // The last row holds the remainder, or a full row when the count divides
                    // evenly. Example: 20 colors, 8 across gives 4; 16 colors gives 8.
                    int remainder = this.colorSelector.palette.Count % this.ColorsAcross;
                    if (remainder != 0)
                        return remainder;

                    return Math.Min(this.colorSelector.palette.Count, this.ColorsAcross);
                }
            }

            public int FirstRowStartIndex
            {
                get
                {
                    return 0;
                }
            }

            public int LastRowStartIndex
            {
                get
                {
                    return this.colorSelector.palette.Count - this.LastRowColorBoxCount;
                }
            }
        }

		#endregion // ColorSelectorMetrics Class

    }
}
