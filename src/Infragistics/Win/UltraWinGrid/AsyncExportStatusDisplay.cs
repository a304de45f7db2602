/*
 * Shows a semi-transparent overlay that reports the progress of an asynchronous grid export and
 * lets the user cancel it. An export operation passes its phase and row count in through
 * UpdateStatus. The Status and RowCount setters mark the view as stale, and VerifyUI then rewrites
 * the status text and switches between a progress panel with an animated indicator and a
 * completion panel with a checkmark image. Assigning Grid registers or unregisters the control
 * with AsynchronousExportManager and copies the grid's completion image and cancel setting. The
 * cancel button looks up the grid's running operation and cancels it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraActivityIndicator;

namespace Infragistics.Win.UltraWinGrid
{
    internal class AsyncExportStatusDisplay : Control
    {
        #region DisplayMode enumeration
        /// <summary>
        /// Uninitialized is the field's default value, so the first assignment of Normal or
        /// Complete always gets past the equality check in CurrentDisplayMode and applies panel
        /// visibility.
        /// </summary>
        enum DisplayMode
        {
            Uninitialized,
            Normal,
            Complete
        }
        #endregion

        #region Member Variables
        private AsyncExportStatusDisplay.DisplayMode currentDisplayMode;
        private Image exportCompleteImage;
        /// <summary>
        /// Cached copy of the default checkmark recolored for the completion label; it is rebuilt
        /// whenever the resolved fore color differs from lastResolvedCompleteImageForeColor.
        /// </summary>
        private Image exportCompleteImageResolved;
        private Color lastResolvedCompleteImageForeColor = Color.Empty;
        private UltraGrid grid;
        private int rowCount;
        private AsyncExportOperation.AsyncExportPhase? status;
        private string exportDocumentType;
        /// <summary>
        /// Image set directly or copied from the grid layout; when non-null it is shown as-is and
        /// the recolored default is not used.
        /// </summary>
        private Image asyncExportCompleteImage;
        /// <summary>
        /// Starts true so the first VerifyUI call always runs UpdateUI.
        /// </summary>
        private bool needsUpdate = true;
        private IContainer components;
        private UltraActivityIndicator.UltraActivityIndicator ultraActivityIndicator1;
        private UltraButton btnCancel;
        private UltraLabel lblStatus;
        private UltraPanel upProgress;
        private UltraPanel upProgressComplete;
        private UltraLabel lblStatusComplete;
        #endregion Member Variables

        #region Constructor

        internal AsyncExportStatusDisplay()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Alpha 128 of 255 on black gives a half-opaque dark wash over whatever lies behind
            // the control; SupportsTransparentBackColor has to be enabled first or WinForms
            // rejects a back color with alpha below 255.
            this.BackColor = Color.FromArgb(128, 0, 0, 0);
        }

        #endregion //Constructor

        #region DefaultExportCompleteImage

        private Image DefaultExportCompleteImage
        {
            get
            {
                // Loaded lazily on first use and kept for the control's lifetime; every recolored
                // copy is drawn from this one image.
                if (this.exportCompleteImage == null)
                {
                    this.exportCompleteImage = UltraGridLayout.GetImageFromResourse("Images.AsyncExportCompletedCheckMark.png");
                }

                return this.exportCompleteImage;
            }
        }

        #endregion //DefaultExportCompleteImage

        #region CurrentDisplayMode

        private AsyncExportStatusDisplay.DisplayMode CurrentDisplayMode
        {
            get { return this.currentDisplayMode; }
            set
            {
                // Repeated calls with the same mode, which UpdateUI makes on every progress tick,
                // do nothing, so the animation is not restarted.
                if (this.currentDisplayMode == value)
                {
                    return;
                }

                this.currentDisplayMode = value;

                switch (this.currentDisplayMode)
                {
                    case DisplayMode.Normal:
                        this.upProgress.Visible = true;
                        this.upProgressComplete.Visible = false;
                        this.ultraActivityIndicator1.AnimationEnabled = true;
                        break;
                    case DisplayMode.Complete:
                        this.ultraActivityIndicator1.AnimationEnabled = false;
                        // LayoutChildControls positions only upProgress, so the completion panel
                        // copies its bounds here to appear in exactly the same place.
                        this.upProgressComplete.SetBounds(this.upProgress.Left, this.upProgress.Top, this.upProgress.Width, this.upProgress.Height);
                        this.upProgressComplete.Visible = true;
                        this.upProgress.Visible = false;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion //CurrentDisplayMode

        #region ExportCompleteImageResolved
        private Image ExportCompleteImageResolved
        {
            get
            {
                if (this.asyncExportCompleteImage != null)
                {
                    return this.asyncExportCompleteImage;
                }

                Color completeImageForeColor = this.GetResolvedCompleteImageForeColor();
                // Colors are compared by ARGB value, so a fore color that resolves to the same
                // concrete color as before keeps the cached bitmap.
                if (!AsyncExportStatusDisplay.IsSameColor(completeImageForeColor, this.lastResolvedCompleteImageForeColor))
                {
                    this.exportCompleteImageResolved = null;
                    this.lastResolvedCompleteImageForeColor = completeImageForeColor;
                }

                if (this.exportCompleteImageResolved == null)
                {
                    Image exportCompleteImage = this.DefaultExportCompleteImage;
                    // The default image is copied so that recoloring never alters the shared
                    // source image.
                    Bitmap newExportCompleteImage = new Bitmap(exportCompleteImage);
                    using (Graphics graphics = Graphics.FromImage(newExportCompleteImage))
                    {
                        using (System.Drawing.Imaging.ImageAttributes imageAttr = new System.Drawing.Imaging.ImageAttributes())
                        {
                            System.Drawing.Imaging.ColorMap[] map = new System.Drawing.Imaging.ColorMap[1];
                            map[0] = new System.Drawing.Imaging.ColorMap();
                            // Only pixels that are exactly opaque black are remapped; for example,
                            // with a label fore color resolving to white, a black checkmark is
                            // drawn white, and antialiased gray edge pixels keep their color.
                            map[0].OldColor = Color.Black;
                            map[0].NewColor = completeImageForeColor;
                            imageAttr.SetRemapTable(map);

                            Rectangle destRect = new Rectangle(0, 0, exportCompleteImage.Width, exportCompleteImage.Height);
                            graphics.DrawImage(exportCompleteImage, destRect, 0, 0,
                                               exportCompleteImage.Width, exportCompleteImage.Height, GraphicsUnit.Pixel,
                                               imageAttr);
                        }
                    }

                    this.exportCompleteImageResolved = newExportCompleteImage;
                }

                return this.exportCompleteImageResolved;
            }
        }
        #endregion //ExportCompleteImageResolved

        #region ExportDocumentType

        internal string ExportDocumentType
        {
            get { return this.exportDocumentType; }
            set { this.exportDocumentType = value; }
        }

        #endregion //ExportDocumentType

        #region RowCount

        internal int RowCount
        {
            get { return this.rowCount; }
            set
            {
                if (this.rowCount == value)
                {
                    return;
                }

                this.rowCount = value;
                // Only marks the view stale; the label text changes the next time VerifyUI runs.
                this.needsUpdate = true;
            }
        }

        #endregion //RowCount

        #region Status

        internal AsyncExportOperation.AsyncExportPhase? Status
        {
            get { return this.status; }
            set
            {
                if (this.status == value)
                {
                    return;
                }

                this.status = value;
                this.needsUpdate = true;

                // StatusChanged fires only for a real change, after the new value is stored, so
                // handlers reading Status see the new phase.
                this.OnStatusChanged(EventArgs.Empty);
            }
        }

        #endregion //Status

        #region AsyncExportCompleteImage
        /// <summary>
        /// Returns or sets the Image to display in the AsyncExportStatusDisplay when the 
        /// status is complete. This value will override any
        /// other value already set, including the value of the 
        /// Grid.DisplayLayout.AsyncExportCompleteImage property.
        /// </summary>
        public Image AsyncExportCompleteImage
        {
            get
            {
                return this.asyncExportCompleteImage;
            }
            set
            {
                if (value != this.asyncExportCompleteImage)
                {
                    if (this.asyncExportCompleteImage == value)
                    {
                        return;
                    }
                    
                    // Pushes the new image to the completion label right away; setting null makes
                    // the label fall back to the recolored default checkmark.
                    this.asyncExportCompleteImage = value;
                    this.UpdateCompletedImage();
                }
            }
        }
        #endregion //AsyncExportCompleteImage

        #region Grid

        public UltraGrid Grid
        {
            get { return this.grid; }
            set
            {
                if (this.grid == value)
                {
                    return;
                }

                // If we have already been associated with a grid, remove the reference to the AsyncExportStatusDisplay from the
                // AsynchronousExportManager. If it's a new grid association, add the reference back.
                UltraGrid oldGrid = this.grid;
                this.grid = value;
                // Registration follows the transition: set to null removes the control, none to a
                // grid adds it, and a switch from one grid to another leaves the existing
                // registration in place.
                if (this.grid == null)
                {
                    AsynchronousExportManager.RemoveExportStatusControl(this);
                }
                else if (oldGrid == null)
                {
                    AsynchronousExportManager.AddExportStatusControl(this);
                }

                if (this.grid != null)
                {
                    // Copies the grid's settings only at assignment time; later direct sets of
                    // AsyncExportCompleteImage or ShowCancelButton override them until Grid is
                    // assigned again.
                    this.AsyncExportCompleteImage = this.grid.DisplayLayout.AsyncExportCompleteImage;
                    this.ShowCancelButton = this.grid.DisplayLayout.AllowCancelAsyncExport;
                }
            }
        }

        #endregion //Grid

        #region ShowCancelButton
        
        /// <summary>
        /// Gets/sets whether the export cancel button is shown on the AsyncExportStatusDisplay.
        /// If this value is set, it will override any other value set on the object, including 
        /// the Grid.DisplayLayout.AllowCancelAsyncExport property.
        /// </summary>
        public bool ShowCancelButton
        {
            get
            {
                // WinForms reports Visible as false while any ancestor is hidden, so this getter
                // can read false even after true was set.
                return this.btnCancel.Visible;
            }
            set
            {
                this.btnCancel.Visible = value;
            }
        }
        #endregion //ShowCancelButton

        #region GetResolvedCompleteImageForeColor

        private Color GetResolvedCompleteImageForeColor()
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requests = AppearancePropFlags.ForeColor;
            // ResolveAppearance clears the request bits it satisfies, so a ForeColor bit still set
            // afterward means nothing supplied a fore color and ControlText is used.
            lblStatusComplete.ResolveAppearance(ref appData, ref requests);
            Color resolvedForeColor = (requests & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor
                                          ? SystemColors.ControlText
                                          : appData.ForeColor;

            // The same conversion IsSameColor applies, so the cached color and later resolved
            // colors are compared on the same footing.
            resolvedForeColor = Utilities.GetNonSystemColor(resolvedForeColor);
            return resolvedForeColor;
        }
        #endregion //GetResolvedCompleteImageForeColor

        #region IsSameColor

        private static bool IsSameColor(Color color1, Color color2)
        {
            color1 = Utilities.GetNonSystemColor(color1);
            color2 = Utilities.GetNonSystemColor(color2);

            // Color's own equality also compares name and known-color state, so Color.Black and
            // FromArgb(255, 0, 0, 0) would differ; comparing ToArgb values treats them as equal.
            return color1.ToArgb() == color2.ToArgb();
        }

        #endregion //IsSameColor

        #region LayoutChildControls

        /// <summary>
        /// Called only from OnParentChanged, so later resizes rely on the anchors rather than on
        /// this method. Without DPI scaling and with a 401x331 control, a 14-pixel label and a
        /// 23-pixel button, the panel is 301 wide and 37 + 20 + 37 = 94 high, placed at (50, 118),
        /// with a content width of 277.
        /// </summary>
        private void LayoutChildControls()
        {
            // Get the size of the margins to be placed at the top and bottom of the control
            Size marginSize = DpiUtilities.ConvertToScaledDpi(this.grid, new Size(12, 14));

            // The animation panel may contain a few child elements, such as an image, a status label, and a cancel button.
            // We need to determine the amount of vertical space each of those elements will take up so that we can centralize
            // the panel in its parent.
            int spaceBetweenControls = DpiUtilities.ConvertToScaledDpi(this.grid, 6);
            int horizontalMargin = DpiUtilities.ConvertToScaledDpi(this.grid, 50);
            int animationBarHeight = DpiUtilities.ConvertToScaledDpi(this.grid, 17);

            // The panel keeps a 50-pixel scaled gap on the left and right of the control.
            int panelWidth = this.Width - horizontalMargin * 2;
            // The starting height is the top margin, the indicator bar and one gap; the label and
            // button rows are added below.
            int panelHeight = marginSize.Height + animationBarHeight + spaceBetweenControls;

            Size statusLabelPreferredSize = this.lblStatus.PreferredSize;
            panelHeight += statusLabelPreferredSize.Height + spaceBetweenControls;

            Size cancelButtonPreferredSize = this.btnCancel.PreferredSize;
            panelHeight += cancelButtonPreferredSize.Height + marginSize.Height;

            // The vertical position uses integer division, so an odd leftover puts the extra pixel
            // below the panel.
            this.upProgress.SetBounds(horizontalMargin, (this.Height - panelHeight) / 2, panelWidth, panelHeight);

            // Activity indicator control
            int contentAreaWidth = panelWidth - marginSize.Width * 2;

            // Anchors are pinned to Top and Left while explicit bounds are applied so that
            // anchoring cannot shift them, and then restored so the original anchors take effect
            // from the new position.
            AnchorStyles anchorStyles = this.StoreAnchor(this.ultraActivityIndicator1);
            this.ultraActivityIndicator1.SetBounds(marginSize.Width, marginSize.Height, contentAreaWidth, animationBarHeight, BoundsSpecified.All);
            this.RestoreAnchor(this.ultraActivityIndicator1, anchorStyles);

            // Status label
            anchorStyles = this.StoreAnchor(this.lblStatus);
            this.lblStatus.SetBounds(marginSize.Width, this.ultraActivityIndicator1.Bounds.Bottom + spaceBetweenControls, contentAreaWidth, this.lblStatus.PreferredSize.Height);
            this.RestoreAnchor(this.lblStatus, anchorStyles);

            // Cancel button
            anchorStyles = this.StoreAnchor(this.btnCancel);
            // Places the cancel button in the panel's bottom-right corner, inset by the margin, at
            // its preferred size; for example, with a 90x23 button in a 301x94 panel it lands at
            // (199, 57).
            this.btnCancel.SetBounds(panelWidth - (this.btnCancel.PreferredSize.Width + marginSize.Width), panelHeight - (this.btnCancel.PreferredSize.Height + marginSize.Height), this.btnCancel.PreferredSize.Width, this.btnCancel.PreferredSize.Height);
            this.RestoreAnchor(this.btnCancel, anchorStyles);
        }

        #endregion //LayoutChildControls

        #region LocalizeStrings

        /// <summary>
        /// Localizes internal strings.
        /// </summary>
        private void LocalizeStrings()
        {
            this.btnCancel.Text = Shared.SR.GetString("Async_Export_Status_Cancel_Button");
        }
        #endregion LocalizeStrings

        #region UpdateUI

        private void UpdateUI()
        {
            AsyncExportOperation.AsyncExportPhase? currentState = this.Status;

            // Before any phase has been reported there is nothing to show, so the designer text
            // stays in place.
            if (currentState == null)
            {
                return;
            }

            switch (currentState)
            {
                case AsyncExportOperation.AsyncExportPhase.Pending:
                    this.lblStatus.Text = Shared.SR.GetString("Async_Export_Status_Waiting");
                    this.CurrentDisplayMode = DisplayMode.Normal;
                    break;
                case AsyncExportOperation.AsyncExportPhase.PrepareForExport:
                case AsyncExportOperation.AsyncExportPhase.AutoSizeColumns:
                    this.lblStatus.Text = Shared.SR.GetString("Async_Export_Status_Preparing", this.ExportDocumentType);
                    this.CurrentDisplayMode = DisplayMode.Normal;
                    break;
                case AsyncExportOperation.AsyncExportPhase.BeginExport:
                case AsyncExportOperation.AsyncExportPhase.ProcessRows:
                case AsyncExportOperation.AsyncExportPhase.EndExport:
                    // Any count other than exactly one, including zero, uses the plural string.
                    if (this.RowCount != 1)
                    {
                        this.lblStatus.Text = Shared.SR.GetString("Async_Export_Status_InProgress_Plural", this.ExportDocumentType, this.RowCount);
                    }
                    else
                    {
                        this.lblStatus.Text = Shared.SR.GetString("Async_Export_Status_InProgress_Singular", this.ExportDocumentType, this.RowCount);
                    }

                    this.CurrentDisplayMode = DisplayMode.Normal;
                    break;
                case AsyncExportOperation.AsyncExportPhase.Completed:
                // A cancelled export is shown with the same completion panel and text as a
                // finished one.
                case AsyncExportOperation.AsyncExportPhase.Cancelled:
                    if (this.RowCount != 1)
                    {
                        this.lblStatusComplete.Text = Shared.SR.GetString("Async_Export_Status_Complete_Plural", this.RowCount);
                    }
                    else
                    {
                        this.lblStatusComplete.Text = Shared.SR.GetString("Async_Export_Status_Complete_Singular", this.RowCount);
                    }

                    this.CurrentDisplayMode = DisplayMode.Complete;
                    break;
                // Phases not listed leave the current text and mode unchanged.
                default:
                    break;
            }
        }

        #endregion //UpdateUI

        #region VerifyUI

        private void VerifyUI()
        {
            // needsUpdate is set by the RowCount and Status setters; this check stops UpdateUI
            // from running until one of them has set it.
            if (!this.needsUpdate)
            {
                return;
            }

            this.UpdateUI();
        }

        #endregion // VerifyUI

        #region OnParentChanged

        protected override void OnParentChanged(EventArgs e)
        {
            // When the parent changes, we want to center the control on the parent,
            // so perform the initial layout when the control is attached to a parent
            base.OnParentChanged(e);

            if (this.Parent == null)
            {
                return;
            }

            this.LayoutChildControls();
        }

        #endregion //OnParentChanged

        #region OnVisibleChanged

        protected override void OnVisibleChanged(EventArgs e)
        {
            // The completion image is refreshed before the base handler raises VisibleChanged, so
            // a fore color that changed while the control was hidden gets a recolored checkmark.
            this.UpdateCompletedImage();

            base.OnVisibleChanged(e);

            // Cancel text is localized on every visibility change, replacing the designer's
            // literal text.
            this.LocalizeStrings();
        }

        #endregion //OnVisibleChanged

        #region RestoreAnchor

        private void RestoreAnchor(Control control, AnchorStyles anchorStyles)
        {
            control.Anchor = anchorStyles;
        }
        #endregion //RestoreAnchor

        #region StoreAnchor

        private AnchorStyles StoreAnchor(Control control)
        {
            AnchorStyles anchorStyles = control.Anchor;
            // Returns the previous anchors so the caller can hand them back to RestoreAnchor once
            // the bounds are set.
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            return anchorStyles;
        }
        #endregion //StoreAnchor

        #region UpdateCompletedImage
        private void UpdateCompletedImage()
        {
            Image image = this.ExportCompleteImageResolved;
            this.lblStatusComplete.Appearance.Image = image;
            // The label's image size tracks the image actually shown, whether it is a custom image
            // or the recolored default.
            this.lblStatusComplete.ImageSize = image.Size;
        }

        #endregion //UpdateCompletedImage

        #region StatusChanged

        public event EventHandler StatusChanged;

        /// <summary>
        /// Virtual method for raising the StatusChanged event.
        /// </summary>
        protected virtual void OnStatusChanged(EventArgs e)
        {
            if (this.StatusChanged != null)
            {
                this.StatusChanged(this, e);
            }
        }

        #endregion // StatusChanged

        #region UpdateStatus

        internal void UpdateStatus(AsyncExportOperation asyncExportOperation)
        {
            // Status is assigned before RowCount, so StatusChanged handlers still see the previous
            // row count.
            this.Status = asyncExportOperation.CurrentAsyncExportPhase;
            this.RowCount = asyncExportOperation.RowCount;

            // VerifyUI runs after both values are stored, so the text is built from a consistent
            // phase and count.
            this.VerifyUI();
        }

        #endregion

        #region Event Handlers

        private void btnCancel_Click(object sender, EventArgs e)
        {
            AsyncExportOperation exportOperation = AsynchronousExportManager.FindExportOperation(this.Grid);
            // Does nothing if the manager has no operation for this grid, for example after it has
            // already finished.
            if (exportOperation != null)
            {
                exportOperation.Cancel();
            }
        }

        private void lblStatusComplete_SizeChanged(object sender, EventArgs e)
        {
            // The label auto-sizes and has no anchors, so it is re-centered in its panel on every
            // size change; a 120x40 label in a 301x94 panel moves to (90, 27).
            this.lblStatusComplete.Location = new Point((this.upProgressComplete.Width - this.lblStatusComplete.Width) / 2, (this.upProgressComplete.Height - this.lblStatusComplete.Height) / 2);
        }

        #endregion //Event Handlers

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The base Dispose disposes the child controls; only the components container is
            // handled here.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion //Dispose

        #region InitializeComponent

        /// <summary>
        /// Builds the child controls with fixed designer sizes and positions; LayoutChildControls
        /// and CurrentDisplayMode later replace the panels' bounds, and the completion panel starts
        /// hidden until the Complete mode is set.
        /// </summary>
        private void InitializeComponent()
        {
            Appearance upProgressAppearance = new Appearance();
            Appearance upProgressCompleteAppearance = new Appearance();
            Appearance lblStatusCompleteAppearance = new Appearance();
            this.ultraActivityIndicator1 = new UltraActivityIndicator.UltraActivityIndicator();
            this.btnCancel = new UltraButton();
            this.lblStatus = new UltraLabel();
            this.upProgress = new UltraPanel();
            this.upProgressComplete = new UltraPanel();
            this.lblStatusComplete = new UltraLabel();
            this.upProgress.ClientArea.SuspendLayout();
            this.upProgress.SuspendLayout();
            this.upProgressComplete.ClientArea.SuspendLayout();
            this.upProgressComplete.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraActivityIndicator1
            // 
            this.ultraActivityIndicator1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ultraActivityIndicator1.CausesValidation = true;
            this.ultraActivityIndicator1.Location = new Point(12, 14);
            this.ultraActivityIndicator1.Name = "ultraActivityIndicator1";
            this.ultraActivityIndicator1.Size = new Size(275, 17);
            this.ultraActivityIndicator1.TabIndex = 0;
            this.ultraActivityIndicator1.TabStop = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new Point(198, 63);
            this.btnCancel.AutoSize = true;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatus.Location = new Point(13, 37);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(179, 49);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "lblStatus";
            this.lblStatus.AutoSize = true;
            // 
            // upProgress
            // 
            this.upProgress.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            upProgressAppearance.BackColor = SystemColors.Control;
            this.upProgress.Appearance = upProgressAppearance;
            this.upProgress.ClientArea.Controls.Add(this.ultraActivityIndicator1);
            this.upProgress.ClientArea.Controls.Add(this.btnCancel);
            this.upProgress.ClientArea.Controls.Add(this.lblStatus);
            this.upProgress.Location = new Point(51, 117);
            this.upProgress.Name = "upProgress";
            this.upProgress.Size = new Size(299, 97);
            this.upProgress.TabIndex = 3;
            // 
            // upProgressComplete
            // 
            this.upProgressComplete.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            upProgressCompleteAppearance.BackColor = SystemColors.Control;
            this.upProgressComplete.Appearance = upProgressCompleteAppearance;
            this.upProgressComplete.ClientArea.Controls.Add(this.lblStatusComplete);
            this.upProgressComplete.Location = new Point(51, 14);
            this.upProgressComplete.Name = "upProgressComplete";
            this.upProgressComplete.Size = new Size(299, 85);
            this.upProgressComplete.TabIndex = 4;
            this.upProgressComplete.Visible = false;
            // 
            // lblStatusComplete
            // 
            this.lblStatusComplete.Anchor = AnchorStyles.None;
            lblStatusCompleteAppearance.TextVAlignAsString = "Middle";
            this.lblStatusComplete.Appearance = lblStatusCompleteAppearance;
            this.lblStatusComplete.AutoSize = true;
            this.lblStatusComplete.Location = new Point(96, 36);
            this.lblStatusComplete.Name = "lblStatusComplete";
            this.lblStatusComplete.Size = new Size(96, 14);
            this.lblStatusComplete.TabIndex = 2;
            this.lblStatusComplete.Text = "lblStatusComplete";
            this.lblStatusComplete.SizeChanged += new EventHandler(this.lblStatusComplete_SizeChanged);
            // 
            // AsyncExportStatusDisplay
            // 
            this.Controls.Add(this.upProgressComplete);
            this.Controls.Add(this.upProgress);
            this.Name = "AsyncExportStatusDisplay";
            this.Size = new Size(401, 331);
            this.upProgress.ClientArea.ResumeLayout(false);
            this.upProgress.ResumeLayout(false);
            this.upProgressComplete.ClientArea.ResumeLayout(false);
            this.upProgressComplete.ClientArea.PerformLayout();
            this.upProgressComplete.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion //InitializeComponent
    }
}
