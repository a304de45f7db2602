using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;


namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Summary description for Chunk.
	/// </summary>
	internal class Chunk : AppStylingControlBase
	{
		private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer1;
		private Infragistics.Win.Misc.UltraDropDownButton ultraDropDownButton1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The hosted control. The chunk sizes itself to it and shows it either inline or in the
		/// drop-down popup.
		/// </summary>
		System.Windows.Forms.Control control = null;
		// minWidth may be wider than the sum of button's width and the control's width, in 
		// the collapsed state, depending upon the header alignment.  Keep track of it here
		// and take it into account when sizing the Chunk.
		int minWidth = 0;

		#region NAS 8.1 - Expanded/Collapsed support

		// Cache the expanded state of the Chunk.
		bool expanded = true;

		#endregion // NAS 8.1 - Expanded/Collapsed support
		
		#region NAS 8.2 - Dynamic Chunk Shuffling
		bool hidden = false;
		#endregion // NAS 8.2 - Dynamic Chunk Shuffling

		#region Local variables

        // ChunkSizeVersion increments every time we do something that think we might
		// want to force a chunk size calculation later.  It answers the question, "Has 
		// anything happened lately that might suggest I should recalculate my size at
		// my earliest convenience?"  We use it this way because a change to Expanded or
		// Control might not actually affect our size (could be "shuffled" off due to
		// ShowFullLineOnly) and might not change the size at that time but could later,
		// for example if the max size of the application window is changed by user 
		// interaction.  The only time we want to skip it is the first time through.  Cf.
		// the comment above method <m>IsChunkSizeDirty</m>.
		int chunkSizeVersion = int.MinValue;  
		/// <summary>
		/// Both version counters start at the same value, so the first UpdateSize in InitializeUI
		/// finds nothing dirty and returns.
		/// </summary>
		int lastChunkSizeVersion = int.MinValue;  

		// To remember whether we're supposed to be visible.
		bool controlVisible = true;

		// Some things only affect the min width of the chunk.
		bool minWidthDirty = true;
		#endregion // Local variables

		#region Constructor/Destructor
		public Chunk()
		{
            this.InitializeComponent();
            this.InitializeUI();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion // Constructor/Destructor


		#region Component Designer generated code
		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Chunk));
            this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.ultraDropDownButton1 = new Infragistics.Win.Misc.UltraDropDownButton();
            this.ultraPopupControlContainer1 = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
            this.ultraExpandableGroupBox1.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExpandableGroupBox1
            // 
            appearance1.BorderColor = System.Drawing.Color.FromArgb(197, 199, 203);
            this.ultraExpandableGroupBox1.Appearance = appearance1;
            this.ultraExpandableGroupBox1.BackColorInternal = System.Drawing.Color.FromArgb(197, 199, 203);
            this.ultraExpandableGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.ultraExpandableGroupBox1.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
            appearance2.BackColor = System.Drawing.Color.FromArgb(234, 235, 236);
            appearance2.BorderColor = System.Drawing.Color.Silver;
            this.ultraExpandableGroupBox1.ContentAreaAppearance = appearance2;
            this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(304, 216);
            this.ultraExpandableGroupBox1.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.Name = "Trebuchet MS";
            appearance3.FontData.SizeInPoints = 9F;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance3.ImageBackground")));
            appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ultraExpandableGroupBox1.HeaderAppearance = appearance3;
            this.ultraExpandableGroupBox1.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.None;
            this.ultraExpandableGroupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.BottomOnBorder;
            this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
            this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(304, 216);
            this.ultraExpandableGroupBox1.TabIndex = 0;
            this.ultraExpandableGroupBox1.Text = "Chunk";
            this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            this.ultraExpandableGroupBox1.WrapText = false;
            this.ultraExpandableGroupBox1.ExpandedStateChanged += new System.EventHandler(this.ultraExpandableGroupBox1_ExpandedStateChanged);
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ultraDropDownButton1);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 2);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(300, 194);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // ultraDropDownButton1
            // 
            this.ultraDropDownButton1.Location = new System.Drawing.Point(56, 56);
            this.ultraDropDownButton1.Name = "ultraDropDownButton1";
            this.ultraDropDownButton1.Size = new System.Drawing.Size(168, 48);
            this.ultraDropDownButton1.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
            this.ultraDropDownButton1.TabIndex = 0;
            this.ultraDropDownButton1.Text = "ultraDropDownButton1";
            // 
            // ultraPopupControlContainer1
            // 
            this.ultraPopupControlContainer1.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.ultraPopupControlContainer1.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            // 
            // Chunk
            // 
            this.BackColor = System.Drawing.Color.FromArgb(234, 235, 236);
            this.Controls.Add(this.ultraExpandableGroupBox1);
            this.Name = "Chunk";
            this.Size = new System.Drawing.Size(320, 232);
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
            this.ultraExpandableGroupBox1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion // InitializeComponent
		#endregion

		#region InitializeUI
		/// <summary>
		/// The drop-down button opens the popup container. It only appears while the chunk is
		/// collapsed, so the hosted control stays reachable then.
		/// </summary>
		private void InitializeUI()
		{
			this.ultraDropDownButton1.PopupItem = this.ultraPopupControlContainer1;
			this.ultraExpandableGroupBox1.Dock = DockStyle.Fill;
			this.ultraDropDownButton1.Visible = false;
			this.ultraDropDownButton1.Dock = DockStyle.Fill;
			this.UpdateSize();
		}
		#endregion InitializeUI

		#region Properties (public properties)

		#region Control
		public Control Control
		{
			get { return this.control; }

			set
			{
				// When a control is replaced, the old one is moved back onto the parent form, if
				// one is found, so it stays parented. It is never disposed here.
				if (this.control == value) return;
                if (this.control != null)
                {
                    this.ultraExpandableGroupBoxPanel1.Controls.Remove(this.control);
                    Form frm = FindForm();
                    if (frm != null)
                    {
                        frm.Controls.Add(this.control);
                    }
                }
                this.control = value;
                if (this.control != null)
                {
                    // The control is placed at the panel origin. This matches the sizing, which
                    // adds only the header extent to the control's own size.
                    this.control.Location = new Point(0, 0);
                    this.ultraExpandableGroupBoxPanel1.Controls.Add(this.control);
                    // The same control is also set as the popup content, so collapsing reveals it
                    // through the drop-down button.
                    this.ultraPopupControlContainer1.PopupControl = this.control;
                    if (this.IsHandleCreated)
                        this.control.Visible = this.controlVisible;
                }
				this.BumpChunkSizeVersion();
				UpdateSize();
			}
		}
		#endregion // Control

		#region Expanded
		internal bool Expanded
		{
			get { return this.expanded; }
			set
			{
				if (expanded == value) return;
				expanded = value;
                // Collapsing hides the control at once. Expanding waits until UpdateSize shows it
                // again.
                if (!expanded && control != null)
                {
                    ControlVisible = false;
                }
				this.BumpChunkSizeVersion();
				UpdateSize();
			}
		}
		#endregion // Expanded

		#region NAS 8.2 - Dynamic Chunk Shuffling
		/// <summary>
		/// Determines whether the chunk is hidden. Only outside code can set this, and setting it brings with it more work than just flipping a bit.
		/// </summary>
		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				if (this.Hidden == value)
					return;

                this.hidden = value;

                // Before a handle exists, only the flag is stored. OnHandleCreated applies it
                // later.
                if (this.IsHandleCreated)
                    this.Visible = !value;

                this.OnHiddenChanged();
			}
		}
		#endregion // NAS 8.2 - Dynamic Chunk Shuffling

		#region Text
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return this.ultraExpandableGroupBox1.Text; }
			set
			{
				if (this.ultraExpandableGroupBox1.Text == value) return;

				this.ultraExpandableGroupBox1.Text = value;
				this.ultraDropDownButton1.Text = value;

				this.minWidthDirty = true;
				this.BumpChunkSizeVersion();
				this.UpdateSize();
			}
		}
		#endregion // Text
		
		#endregion // Properties (public properties)

		#region Properties (non-public, internal-use properties)

		#region ControlVisible
		private bool ControlVisible
		{
			get { return this.controlVisible; }
			set
			{
                if (this.controlVisible == value)
                    return;
                this.controlVisible = value;
                // Until a handle exists, the value is only remembered. OnHandleCreated pushes it
                // to the control.
                if (this.IsHandleCreated)
                {
                    // This setter is only reached with a non-null control, because every caller
                    // checks for it first.
                    this.control.Visible = value;
                }
			}
		}
		#endregion // ControlVisible

		#region HeaderExtent

		/// <summary>
		/// The room the header takes along the sizing axis. With a left header, that is the full
		/// group box width. With a bottom header, it is the group box height minus the panel
		/// height, for example 216 − 194 = 22. Any other position counts as 0.
		/// </summary>
		private int HeaderExtent
		{
			get
			{
				switch (this.ultraExpandableGroupBox1.HeaderPosition)
				{
					case GroupBoxHeaderPosition.LeftOnBorder:
						return this.ultraExpandableGroupBox1.Width;

					case GroupBoxHeaderPosition.BottomOnBorder:
						return this.ultraExpandableGroupBox1.Height - ultraExpandableGroupBoxPanel1.Height;
				}

				return 0;
			}
		}
		#endregion // HeaderExtent

		#region IsChunkSizeDirty
		/// <summary>
		/// Returns true if it thinks that its sizing state might be out of date.
		/// </summary>
		/// <remarks>
		/// <para>Note that when it says "dirty", it doesn't mean that it actually IS dirty, 
		/// only that at some point it might need to recalculate its size.</para>
		/// </remarks>
		private bool IsChunkSizeDirty
		{
			get
			{
                return (this.chunkSizeVersion == this.lastChunkSizeVersion)   // Has anything happened lately?
                    ? false                                                        // No, no, no.
                    : true;                                                        // Yes, yeah, yes.
			}
		}
		#endregion // IsChunkSizeDirty

		#region MinWidth
		/// <summary>
		/// Minimum width.  Recalculates if necessary.
		/// </summary>
		private int MinWidth
		{
			get 
			{
				if (this.minWidthDirty)
				{
					// Force the minWidth to be calculated.
					this.CalculateMinWidth();
				}
				return this.minWidth;
			}
		}
		#endregion // MinWidth

		#endregion // Properties (non-public, internal-use properties)

		#region Methods (non-public, internal-use methods)

		#region BumpChunkSizeVersion
		/// <summary>
		/// Signals that the chunk's width or height might have changed.  
		/// </summary>
		private void BumpChunkSizeVersion()
		{
			// The version wraps explicitly from int.MaxValue to int.MinValue, which avoids an
			// overflow exception. A value exactly one full wrap away could, in theory, look clean.
			if (this.chunkSizeVersion < int.MaxValue)
			{
				this.chunkSizeVersion = unchecked(this.chunkSizeVersion + 1);
			}
			else
			{
				this.chunkSizeVersion = int.MinValue;
			}
		}
		#endregion // BumpChunkSizeVersion

		#region CalculateMinWidth
		private void CalculateMinWidth()
		{
			Infragistics.Win.Misc.UltraGroupBoxUIElement element = this.ultraExpandableGroupBox1.UIElement;

			// No UI element exists yet, so the old minWidth is kept. The dirty flag also stays
			// set, so the next read tries again.
			if (element == null)
				return;

			// Child elements must be up to date before the preferred header width can be measured.
			element.VerifyChildElements();

			this.minWidth = element.GetPreferredHorizontalHeaderWidth();
		}
		#endregion // CalculateMinWidth

		#region --UpdateSize
		internal void UpdateSize()
		{
			// Resizing only happens after a bump since the last update. A bump that did not change
			// the size is still recorded here.
			if (!IsChunkSizeDirty) 
				return;

            if (this.expanded)
            {
                this.Size = this.GetPreferredSizeExpanded();
                this.ultraDropDownButton1.Visible = false;
                if (control != null)
                {
                    ControlVisible = true;
                }
            }
            else
            {
                this.Size = this.GetPreferredSizeCollapsed();
                if (control != null)
                {
                    ControlVisible = false;
                }
                this.ultraDropDownButton1.Visible = true;
            }
			// The version is recorded only after the size and visibility have been applied.
			this.lastChunkSizeVersion = this.chunkSizeVersion;
		}
		#endregion // UpdateSize

		#endregion // Methods (non-public, internal-use methods)

		#region Methods (public methods)

		#region Size getters (GetPreferredSize??? methods)
		/// <summary>
		/// Returns the preferred size of the expanded Chunk.
		/// </summary>
		public Size GetPreferredSizeExpanded()
		{
			// With no control, the expanded size is just the header extent with zero width.
			return new Size(this.control == null ? 0 : control.Width,

				(this.control == null ? 0 : this.control.Height)
				+ HeaderExtent);
		}

		/// <summary>
		/// Returns the preferred size of the collapsed Chunk.
		/// </summary>
		public Size GetPreferredSizeCollapsed()
		{
			// The collapsed width is the header's preferred width, not the control's width. The
			// height still includes the control's height.
			return new Size(this.MinWidth,

				(this.control == null ? 0 : control.Height)
				+ HeaderExtent);
		}

		/// <summary>
		/// Returns the preferred size of the Chunk, depending upon the expanded/collapsed state.
		/// </summary>
		public Size GetPreferredSize()
		{
			return Expanded ? GetPreferredSizeExpanded() : GetPreferredSizeCollapsed();
		}
		#endregion // Size getters (GetPreferredSize??? methods)

		#endregion // Methods (public methods)

		
		#region Methods (internal-use methods)

		#region OnHiddenChanged
        /// <summary>
        /// Occurs when the Hidden property has been changed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected virtual void OnHiddenChanged()
        {
            if (null != this.HiddenChanged)
                this.HiddenChanged(this, new EventArgs());
        }

        internal event EventHandler HiddenChanged;
		#endregion // OnHiddenChanged

		#endregion // Methods (internal-use methods)

		protected override void OnHandleCreated(EventArgs e)
		{
			// Applies the Hidden and ControlVisible values that were stored before the handle
			// existed.
			this.Visible = !this.Hidden;
			if (this.control != null)
				this.control.Visible = this.controlVisible;
			base.OnHandleCreated(e);
		}

		private void ultraExpandableGroupBox1_ExpandedStateChanged( object sender, EventArgs e )
		{
			UltraExpandableGroupBox gb = sender as UltraExpandableGroupBox;

			// The header moves to the left when collapsed and to the bottom when expanded. That
			// changes which branch HeaderExtent uses.
			if ( gb.Expanded )
			{
				gb.HeaderPosition = GroupBoxHeaderPosition.BottomOnBorder;
				gb.ExpansionIndicator = GroupBoxExpansionIndicator.Near;
			}
			else
			{
				gb.HeaderPosition = GroupBoxHeaderPosition.LeftOnBorder;
				gb.ExpansionIndicator = GroupBoxExpansionIndicator.Far;
			}

			// Follows the group box's new width straight away, outside the version-based sizing.
			this.Width = ultraExpandableGroupBox1.Width;
		}
	}
}
