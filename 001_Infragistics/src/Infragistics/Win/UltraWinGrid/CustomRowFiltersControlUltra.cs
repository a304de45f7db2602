/*
 * Replaces the standard Windows Forms buttons and background panel of the custom row filters
 * dialog with Infragistics UltraButton and UltraGroupBox controls, so that app styling settings
 * reach them. The constructor runs the swap once, right after the base has built its controls. The
 * base then reaches the new buttons through the overridden OKButton, CancelButton, AddButton and
 * DeleteButton properties. Style settings go to the five replacement controls before the base
 * applies them. Each time the control becomes visible at run time, the add and delete images are
 * reassigned and the controls are rearranged.
 */
namespace Infragistics.Win.UltraWinGrid
{
    using System;
    using System.Windows.Forms;
    using Infragistics.Win.Misc;

    internal class CustomRowFiltersControlUltra : CustomRowFiltersControl
    {
        private UltraButton okUltraButton;
        private UltraButton cancelUltraButton;
        private UltraButton addUltraButton;
        private UltraButton deleteUltraButton;
        private UltraGroupBox ultraBackgroundPanel;

        public CustomRowFiltersControlUltra(UltraGridBase owningGrid)
            : base(owningGrid)
        {
            // This must run after the base constructor, because it reads the bounds, text and tab
            // order of the inbox buttons the base created, then removes and disposes them.
            ReplaceInboxControls();
        }

        protected override Control AddButton { get { return addUltraButton; } }

        /// <summary>
        /// The chained assignment gives the same library name to all five replacement controls
        /// before the base applies it to its own controls; the two style methods below follow the
        /// same pattern.
        /// </summary>
        protected override void AssignStyleLibraryName(string libraryName)
        {
            okUltraButton.StyleLibraryName =
                cancelUltraButton.StyleLibraryName =
                addUltraButton.StyleLibraryName =
                deleteUltraButton.StyleLibraryName =
                ultraBackgroundPanel.StyleLibraryName = libraryName;
            base.AssignStyleLibraryName(libraryName);
        }

        protected override void AssignStyleSetName(string styleSetName)
        {
            okUltraButton.StyleSetName =
                cancelUltraButton.StyleSetName =
                addUltraButton.StyleSetName =
                deleteUltraButton.StyleSetName =
                ultraBackgroundPanel.StyleSetName = styleSetName;
            base.AssignStyleSetName(styleSetName);
        }

        protected override void AssignUseAppStyling(bool useAppStyling)
        {
            okUltraButton.UseAppStyling =
                cancelUltraButton.UseAppStyling =
                addUltraButton.UseAppStyling =
                deleteUltraButton.UseAppStyling =
                ultraBackgroundPanel.UseAppStyling = useAppStyling;
            base.AssignUseAppStyling(useAppStyling);
        }

        internal override Control CancelButton { get { return cancelUltraButton; } }

        protected override Control DeleteButton { get { return deleteUltraButton; } }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first, then DisposeMiscControls releases the add and delete
            // buttons and the background panel.
            base.Dispose(disposing);
            if (disposing)
                this.DisposeMiscControls();
        }

        internal override Control OKButton { get { return okUltraButton; } }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Nothing is done in design mode or when the control is being hidden. On each show,
            // the images are read again from ImageAddButton and ImageDeleteButton, so their
            // current values are used.
            if (this.DesignMode || !Visible)
                return;

            // The null checks matter because DisposeMiscControls sets these fields to null.
            if (addUltraButton != null)
                addUltraButton.Appearance.Image = ImageAddButton;

            if (deleteUltraButton != null)
                deleteUltraButton.Appearance.Image = ImageDeleteButton;

            this.ArrangeControls();
        }

        /// <summary>
        /// The replacement keeps the inbox button's position, tab order, caption, accessible name,
        /// dialog result and anchoring. Name and Click handlers are not copied, so the caller sets
        /// them.
        /// </summary>
        private UltraButton CopyButton(Button inboxButton)
        {
            var ultraButton = new UltraButton();
            ultraButton.Bounds = inboxButton.Bounds;
            ultraButton.TabIndex = inboxButton.TabIndex;
            ultraButton.Text = inboxButton.Text;
            ultraButton.AccessibleName = inboxButton.AccessibleName;
            ultraButton.DialogResult = inboxButton.DialogResult;
            ultraButton.Anchor = inboxButton.Anchor;
            return ultraButton;
        }

        /// <summary>
        /// The image is cleared only when HasAppearance is true. Each field is set to null after
        /// disposal, so a repeated call skips it.
        /// </summary>
        private void DisposeMiscControls()
        {
            if (addUltraButton != null)
            {
                if (addUltraButton.HasAppearance)
                    addUltraButton.Appearance.Image = null;

                addUltraButton.Dispose();
                addUltraButton = null;
            }
            if (deleteUltraButton != null)
            {
                if (deleteUltraButton.HasAppearance)
                    deleteUltraButton.Appearance.Image = null;

                deleteUltraButton.Dispose();
                deleteUltraButton = null;
            }
            if (ultraBackgroundPanel != null)
            {
                ultraBackgroundPanel.Dispose();
                ultraBackgroundPanel = null;
            }
        }

        private void ReplaceInboxControls()
        {
            ultraBackgroundPanel = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)ultraBackgroundPanel).BeginInit();
            // Layout stays suspended on the new panel, this control and controlsPanel for the
            // whole swap, and is resumed at the end without forcing a layout pass.
            ultraBackgroundPanel.SuspendLayout();
            this.SuspendLayout();
            this.controlsPanel.SuspendLayout();
            // Moving controlsPanel into the group box means the buttons added to controlsPanel
            // below end up inside the styled panel.
            this.controlsPanel.Parent = ultraBackgroundPanel;
            okUltraButton = this.CopyButton(this.okButton);
            okUltraButton.Name = "okUltraButton";
            // Each replacement is wired to the same handler as the inbox button it copies, so the
            // base's click logic does not change.
            okUltraButton.Click += new EventHandler(okButton_Click);
            cancelUltraButton = this.CopyButton(this.cancelButton);
            cancelUltraButton.Name = "cancelUltraButton";
            cancelUltraButton.Click += new EventHandler(cancelButton_Click);
            addUltraButton = this.CopyButton(this.addConditionButton);
            addUltraButton.Name = "addUltraButton";
            addUltraButton.Click += new EventHandler(addConditionButton_Click);
            deleteUltraButton = this.CopyButton(this.deleteButton);
            deleteUltraButton.Name = "deleteUltraButton";
            deleteUltraButton.Click += new EventHandler(deleteButton_Click);
            this.controlsPanel.Controls.AddRange(
                new Control[] { okUltraButton, cancelUltraButton, addUltraButton, deleteUltraButton });
            ultraBackgroundPanel.BorderStyle = GroupBoxBorderStyle.None;
            // Dock and Bounds are copied from backgroundPanel here, before that panel is disposed
            // and its field set to null below.
            ultraBackgroundPanel.Dock = this.backgroundPanel.Dock;
            ultraBackgroundPanel.Bounds = this.backgroundPanel.Bounds;
            ultraBackgroundPanel.Name = "ultraBackgroundPanel";
            // Each inbox control is removed from Controls before it is disposed, and its field is
            // then set to null.
            this.Controls.Remove(this.backgroundPanel);
            this.Controls.Remove(this.okButton);
            this.Controls.Remove(this.cancelButton);
            this.Controls.Remove(this.addConditionButton);
            this.Controls.Remove(this.deleteButton);
            this.backgroundPanel.Dispose();
            this.okButton.Dispose();
            this.cancelButton.Dispose();
            this.addConditionButton.Dispose();
            this.deleteButton.Dispose();
            this.backgroundPanel = null;
            this.okButton = null;
            this.cancelButton = null;
            this.addConditionButton = null;
            this.deleteButton = null;
            // The group box is added only after the inbox panel has been removed, and EndInit and
            // the layout resumes follow once it is in place.
            this.Controls.Add(ultraBackgroundPanel);
            ((System.ComponentModel.ISupportInitialize)ultraBackgroundPanel).EndInit();
            ultraBackgroundPanel.ResumeLayout(false);
            this.controlsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
